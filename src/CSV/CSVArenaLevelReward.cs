/// <summary>
/// The rows of CSV/CSVArenaLevelReward, keyed by their first column (id).
/// </summary>
public class CSVArenaLevelReward : CSVTable<CSVArenaLevelReward, CSVArenaLevelReward.Item>
{
	public class Item
	{
		public int id;
		public int nRewardLevel;
		public int nStoneTotalNum;
		public string strDailyReward;
	}
}
