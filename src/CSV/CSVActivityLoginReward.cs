/// <summary>
/// The rows of CSV/CSVActivityLoginReward, keyed by their first column (id).
/// </summary>
public class CSVActivityLoginReward : CSVTable<CSVActivityLoginReward, CSVActivityLoginReward.Item>
{
	public class Item
	{
	}
}
