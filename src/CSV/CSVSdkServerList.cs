/// <summary>
/// The rows of CSV/CSVSdkServerList, keyed by their first column (id).
/// </summary>
public class CSVSdkServerList : CSVTable<CSVSdkServerList, CSVSdkServerList.Item>
{
	public class Item
	{
		public int sdkServerID;
	}
}
