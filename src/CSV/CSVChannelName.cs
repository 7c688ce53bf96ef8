/// <summary>
/// The rows of CSV/CSVChannelName, keyed by their first column (id).
/// </summary>
public class CSVChannelName : CSVTable<CSVChannelName, CSVChannelName.Item>
{
	public class Item
	{
		public string sName;
	}
}
