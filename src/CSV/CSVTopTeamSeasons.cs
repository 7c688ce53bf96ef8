/// <summary>
/// The rows of CSV/CSVTopTeamSeasons, keyed by their first column (id).
/// </summary>
public class CSVTopTeamSeasons : CSVTable<CSVTopTeamSeasons, CSVTopTeamSeasons.Item>
{
	public class Item
	{
	}
}
