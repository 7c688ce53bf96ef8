/// <summary>
/// The rows of CSV/CSVVersion, keyed by their first column (id).
/// </summary>
public class CSVVersion : CSVTable<CSVVersion, CSVVersion.Item>
{
	public class Item
	{
		public string strID;
	}
}
