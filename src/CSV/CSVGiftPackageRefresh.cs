/// <summary>
/// The rows of CSV/CSVGiftPackageRefresh, keyed by their first column (id).
/// </summary>
public class CSVGiftPackageRefresh : CSVTable<CSVGiftPackageRefresh, CSVGiftPackageRefresh.Item>
{
	public class Item
	{
	}
}
