/// <summary>
/// The rows of CSV/CSVRegions, keyed by their first column (id).
/// </summary>
public class CSVRegions : CSVTable<CSVRegions, CSVRegions.Item>
{
	public class Item
	{
	}
}
