/// <summary>
/// The rows of CSV/CSVLotteryCard, keyed by their first column (id).
/// </summary>
public class CSVLotteryCard : CSVTable<CSVLotteryCard, CSVLotteryCard.Item>
{
	public class Item
	{
	}
}
