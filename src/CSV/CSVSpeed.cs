/// <summary>
/// The rows of CSV/CSVSpeed, keyed by their first column (id).
/// </summary>
public class CSVSpeed : CSVTable<CSVSpeed, CSVSpeed.Item>
{
	public class Item
	{
	}
}
