/// <summary>
/// The rows of CSV/CSVDispatchDialog, keyed by their first column (id).
/// </summary>
public class CSVDispatchDialog : CSVTable<CSVDispatchDialog, CSVDispatchDialog.Item>
{
	public class Item
	{
		public int nType;
		public string strContent;
	}
}
