/// <summary>
/// The rows of CSV/CSVOutsideAward, keyed by their first column (id).
/// </summary>
public class CSVOutsideAward : CSVTable<CSVOutsideAward, CSVOutsideAward.Item>
{
	public class Item
	{
		public string strDesc;
	}
}
