/// <summary>
/// The rows of CSV/CSVShop, keyed by their first column (id).
/// </summary>
public class CSVShop : CSVTable<CSVShop, CSVShop.Item>
{
	public class Item
	{
		public int id;
		public int nType;
		public int nPrice;
		public int nCount;
	}
}
