/// <summary>
/// The rows of CSV/CSVResServerList, keyed by their first column (id).
/// </summary>
public class CSVResServerList : CSVTable<CSVResServerList, CSVResServerList.Item>
{
	public class Item
	{
	}
}
