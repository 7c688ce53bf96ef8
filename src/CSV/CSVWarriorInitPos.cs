/// <summary>
/// The rows of CSV/CSVWarriorInitPos, keyed by their first column (id).
/// </summary>
public class CSVWarriorInitPos : CSVTable<CSVWarriorInitPos, CSVWarriorInitPos.Item>
{
	public class Item
	{
	}
}
