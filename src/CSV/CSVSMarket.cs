/// <summary>
/// The rows of CSV/CSVSMarket, keyed by their first column (id).
/// </summary>
public class CSVSMarket : CSVTable<CSVSMarket, CSVSMarket.Item>
{
	public class Item
	{
		public int id;
		public int[] nDropBag;
		public int[] attRefreshClass;
		public int[] attPriceCount;
		public int nShowClass;
		public int nShowType;
		public string strName;
		public string strBackground;
		public string strActivityIcon;
		public int nShowItemList;
	}
}
