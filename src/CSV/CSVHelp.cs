/// <summary>
/// The rows of CSV/CSVHelp, keyed by their first column (id).
/// </summary>
public class CSVHelp : CSVTable<CSVHelp, CSVHelp.Item>
{
	public class Item
	{
		public string strTitle;
		public string strContent;
	}
}
