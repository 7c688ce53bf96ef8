/// <summary>
/// The rows of CSV/CSVLotteryRateNew, keyed by their first column (id).
/// </summary>
public class CSVLotteryRateNew : CSVTable<CSVLotteryRateNew, CSVLotteryRateNew.Item>
{
	public class Item
	{
		public int nGroupID_1;
		public int nGroupID_2;
		public int nGroupID_3;
		public int nGroupID_4;
		public int nGroupID_5;
		public int nGroupID_6;
		public int nGroupID_7;
		public int nGroupID_8;
		public int nGroupID_9;
		public int nGroupID_10;
	}
}
