/// <summary>
/// The rows of CSV/CSVAccumulationActivityRewards, keyed by their first column (id).
/// </summary>
public class CSVAccumulationActivityRewards : CSVTable<CSVAccumulationActivityRewards, CSVAccumulationActivityRewards.Item>
{
	/// <summary>
	/// One row holds seven reward slots, then iActivityId, strDesc and iRewardType at the end.
	/// </summary>
	public class Item
	{
		/// <summary>
		/// Each slot N spans strRewardNParam1 to strRewardNParam3: Param1 is typed int and Param2
		/// and Param3 are strings, the same in all seven slots.
		/// </summary>
		public int strReward1Param1;
		public string strReward1Param2;
		public string strReward1Param3;
		public int strReward2Param1;
		public string strReward2Param2;
		public string strReward2Param3;
		public int strReward3Param1;
		public string strReward3Param2;
		public string strReward3Param3;
		public int strReward4Param1;
		public string strReward4Param2;
		public string strReward4Param3;
		public int strReward5Param1;
		public string strReward5Param2;
		public string strReward5Param3;
		public int strReward6Param1;
		public string strReward6Param2;
		public string strReward6Param3;
		public int strReward7Param1;
		public string strReward7Param2;
		public string strReward7Param3;
		/// <summary>
		/// The activity fields come after the slots here, while
		/// CSVAccumulationActivityRewardsSpecial puts them first and types its single Param1 as a
		/// string.
		/// </summary>
		public int iActivityId;
		public string strDesc;
		public int iRewardType;
	}
}
