/// <summary>
/// The rows of CSV/CSVShopCard, keyed by their first column (id).
/// </summary>
public class CSVShopCard : CSVTable<CSVShopCard, CSVShopCard.Item>
{
	public class Item
	{
	}
}
