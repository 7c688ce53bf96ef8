/// <summary>
/// The rows of CSV/CSVOperationQi, keyed by their first column (id).
/// </summary>
public class CSVOperationQi : CSVTable<CSVOperationQi, CSVOperationQi.Item>
{
	public class Item
	{
	}
}
