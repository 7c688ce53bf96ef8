/// <summary>
/// The rows of CSV/CSVTopTeamConf, keyed by their first column (id).
/// </summary>
public class CSVTopTeamConf : CSVTable<CSVTopTeamConf, CSVTopTeamConf.Item>
{
	public class Item
	{
	}
}
