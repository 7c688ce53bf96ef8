/// <summary>
/// The rows of CSV/CSVRepeatBattleBusiness, keyed by their first column (id).
/// </summary>
public class CSVRepeatBattleBusiness : CSVTable<CSVRepeatBattleBusiness, CSVRepeatBattleBusiness.Item>
{
	public class Item
	{
		public int nNeedMoney;
		public int nGetCount;
	}
}
