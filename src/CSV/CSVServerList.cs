/// <summary>
/// The rows of CSV/CSVServerList, keyed by their first column (id).
/// </summary>
public class CSVServerList : CSVTable<CSVServerList, CSVServerList.Item>
{
	public class Item
	{
		public int nCupTeamGroupID;
		public string strName;
	}
}
