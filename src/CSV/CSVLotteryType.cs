/// <summary>
/// The rows of CSV/CSVLotteryType, keyed by their first column (id).
/// </summary>
public class CSVLotteryType : CSVTable<CSVLotteryType, CSVLotteryType.Item>
{
	public class Item
	{
		public int nResCount;
		public int nExtraResCount;
	}
}
