/// <summary>
/// The rows of CSV/CSVOperationQiang, keyed by their first column (id).
/// </summary>
public class CSVOperationQiang : CSVTable<CSVOperationQiang, CSVOperationQiang.Item>
{
	public class Item
	{
	}
}
