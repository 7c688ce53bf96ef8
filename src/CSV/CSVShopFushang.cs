/// <summary>
/// The rows of CSV/CSVShopFushang, keyed by their first column (id).
/// </summary>
public class CSVShopFushang : CSVTable<CSVShopFushang, CSVShopFushang.Item>
{
	public class Item
	{
		public int nCount;
		public string strPrice;
		public string strMain;
	}
}
