/// <summary>
/// The rows of CSV/CSVGuildWar, keyed by their first column (id).
/// </summary>
public class CSVGuildWar : CSVTable<CSVGuildWar, CSVGuildWar.Item>
{
	public class Item
	{
	}
}
