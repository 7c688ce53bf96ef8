/// <summary>
/// The rows of CSV/CSVGuildWarServerList, keyed by their first column (id).
/// </summary>
public class CSVGuildWarServerList : CSVTable<CSVGuildWarServerList, CSVGuildWarServerList.Item>
{
	public class Item
	{
		public string strName;
		public int nGuildWarGroupID;
	}
}
