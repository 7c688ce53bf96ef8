/// <summary>
/// The rows of CSV/CSVArenaSeasonInfo, keyed by their first column (id).
/// </summary>
public class CSVArenaSeasonInfo : CSVTable<CSVArenaSeasonInfo, CSVArenaSeasonInfo.Item>
{
	public class Item
	{
	}
}
