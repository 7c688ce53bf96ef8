/// <summary>
/// The rows of CSV/CSVGiftPackageCondition, keyed by their first column (id).
/// </summary>
public class CSVGiftPackageCondition : CSVTable<CSVGiftPackageCondition, CSVGiftPackageCondition.Item>
{
	public class Item
	{
	}
}
