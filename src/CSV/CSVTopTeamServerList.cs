/// <summary>
/// The rows of CSV/CSVTopTeamServerList, keyed by their first column (id).
/// </summary>
public class CSVTopTeamServerList : CSVTable<CSVTopTeamServerList, CSVTopTeamServerList.Item>
{
	public class Item
	{
		public string strName;
	}
}
