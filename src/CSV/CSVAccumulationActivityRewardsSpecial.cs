/// <summary>
/// The rows of CSV/CSVAccumulationActivityRewardsSpecial, keyed by their first column (id).
/// </summary>
public class CSVAccumulationActivityRewardsSpecial : CSVTable<CSVAccumulationActivityRewardsSpecial, CSVAccumulationActivityRewardsSpecial.Item>
{
	public class Item
	{
		public int iActivityId;
		public string strDesc;
		public int iRewardType;
		public string strReward1Param1;
		public string strReward1Param2;
		public string strReward1Param3;
	}
}
