/// <summary>
/// The rows of CSV/CSVAreaPath, keyed by their first column (id).
/// </summary>
public class CSVAreaPath : CSVTable<CSVAreaPath, CSVAreaPath.Item>
{
	public class Item
	{
	}
}
