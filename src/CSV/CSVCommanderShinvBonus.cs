/// <summary>
/// The rows of CSV/CSVCommanderShinvBonus, keyed by their first column (id).
/// </summary>
public class CSVCommanderShinvBonus : CSVTable<CSVCommanderShinvBonus, CSVCommanderShinvBonus.Item>
{
	public class Item
	{
	}
}
