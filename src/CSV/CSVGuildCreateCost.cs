/// <summary>
/// The rows of CSV/CSVGuildCreateCost, keyed by their first column (id).
/// </summary>
public class CSVGuildCreateCost : CSVTable<CSVGuildCreateCost, CSVGuildCreateCost.Item>
{
	public class Item
	{
	}
}
