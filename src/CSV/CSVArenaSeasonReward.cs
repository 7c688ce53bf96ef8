/// <summary>
/// The rows of CSV/CSVArenaSeasonReward, keyed by their first column (id).
/// </summary>
public class CSVArenaSeasonReward : CSVTable<CSVArenaSeasonReward, CSVArenaSeasonReward.Item>
{
	public class Item
	{
	}
}
