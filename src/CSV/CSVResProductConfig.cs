/// <summary>
/// The rows of CSV/CSVResProductConfig, keyed by their first column (id).
/// </summary>
public class CSVResProductConfig : CSVTable<CSVResProductConfig, CSVResProductConfig.Item>
{
	public class Item
	{
		public int nDefenceSuccessRewardCount;
	}
}
