/// <summary>
/// The rows of CSV/CSVGuildBattlePath, keyed by their first column (id).
/// </summary>
public class CSVGuildBattlePath : CSVTable<CSVGuildBattlePath, CSVGuildBattlePath.Item>
{
	public class Item
	{
	}
}
