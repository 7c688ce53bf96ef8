/// <summary>
/// The rows of CSV/CSVCupTeam, keyed by their first column (id).
/// </summary>
public class CSVCupTeam : CSVTable<CSVCupTeam, CSVCupTeam.Item>
{
	public class Item
	{
	}
}
