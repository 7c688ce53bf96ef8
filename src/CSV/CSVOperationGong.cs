/// <summary>
/// The rows of CSV/CSVOperationGong, keyed by their first column (id).
/// </summary>
public class CSVOperationGong : CSVTable<CSVOperationGong, CSVOperationGong.Item>
{
	public class Item
	{
	}
}
