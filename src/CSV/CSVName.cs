/// <summary>
/// The rows of CSV/CSVName, keyed by their first column (id).
/// </summary>
public class CSVName : CSVTable<CSVName, CSVName.Item>
{
	public class Item
	{
		public string strSurname;
		public string strManName;
		public string strFemaleName;
	}
}
