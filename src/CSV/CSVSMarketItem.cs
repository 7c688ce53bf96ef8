/// <summary>
/// The rows of CSV/CSVSMarketItem, keyed by their first column (id).
/// </summary>
public class CSVSMarketItem : CSVTable<CSVSMarketItem, CSVSMarketItem.Item>
{
	public class Item
	{
		public int id;
		public string nItemType;
		public int nItemClass;
		public int nItemCount;
		public int nPriceCount;
		public int nPriceClass;
		public int nPriceType;
		public int nNeedZhanli;
		public string strDesc;
	}
}
