/// <summary>
/// The rows of CSV/CSVResProductTaskReward, keyed by their first column (id).
/// </summary>
public class CSVResProductTaskReward : CSVTable<CSVResProductTaskReward, CSVResProductTaskReward.Item>
{
	public class Item
	{
		public int nRewardCond1;
		public string strReward1;
		public int nRewardCond2;
		public string strReward2;
		public int nRewardCond3;
		public string strReward3;
		public int nRewardCond4;
		public string strReward4;
		public int nRewardCond5;
		public string strReward5;
	}
}
