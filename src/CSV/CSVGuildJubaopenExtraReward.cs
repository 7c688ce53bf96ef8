/// <summary>
/// The rows of CSV/CSVGuildJubaopenExtraReward, keyed by their first column (id).
/// </summary>
public class CSVGuildJubaopenExtraReward : CSVTable<CSVGuildJubaopenExtraReward, CSVGuildJubaopenExtraReward.Item>
{
	public class Item
	{
	}
}
