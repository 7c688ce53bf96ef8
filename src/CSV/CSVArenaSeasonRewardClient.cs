/// <summary>
/// The rows of CSV/CSVArenaSeasonRewardClient, keyed by their first column (id).
/// </summary>
public class CSVArenaSeasonRewardClient : CSVTable<CSVArenaSeasonRewardClient, CSVArenaSeasonRewardClient.Item>
{
	public class Item
	{
		public int nSeasonNum;
		public string strSeasonTex;
		public int nArenaCount;
		public string strWinnerDetails;
		public string strLoserDetails;
		public string strStartTime;
		public string strEndTime;
	}
}
