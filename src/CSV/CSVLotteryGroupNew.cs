/// <summary>
/// The rows of CSV/CSVLotteryGroupNew, keyed by their first column (id).
/// </summary>
public class CSVLotteryGroupNew : CSVTable<CSVLotteryGroupNew, CSVLotteryGroupNew.Item>
{
	public class Item
	{
		public int nGroupType;
		public int nCardID;
	}
}
