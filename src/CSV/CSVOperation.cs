/// <summary>
/// The rows of CSV/CSVOperation, keyed by their first column (id).
/// </summary>
public class CSVOperation : CSVTable<CSVOperation, CSVOperation.Item>
{
	public class Item
	{
	}
}
