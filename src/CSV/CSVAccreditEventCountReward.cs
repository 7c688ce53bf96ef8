/// <summary>
/// The rows of CSV/CSVAccreditEventCountReward, keyed by their first column (id).
/// </summary>
public class CSVAccreditEventCountReward : CSVTable<CSVAccreditEventCountReward, CSVAccreditEventCountReward.Item>
{
	public class Item
	{
		public int nCount;
	}
}
