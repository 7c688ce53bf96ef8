/// <summary>
/// The rows of CSV/CSVCommanderSuicongBonus, keyed by their first column (id).
/// </summary>
public class CSVCommanderSuicongBonus : CSVTable<CSVCommanderSuicongBonus, CSVCommanderSuicongBonus.Item>
{
	public class Item
	{
	}
}
