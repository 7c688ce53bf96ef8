/// <summary>
/// The rows of CSV/CSVShopMoney, keyed by their first column (id).
/// </summary>
public class CSVShopMoney : CSVTable<CSVShopMoney, CSVShopMoney.Item>
{
	public class Item
	{
		public int id;
		public int nPlatformType;
		public int nPlatformMoneyValue;
		public int nOperaterID;
		public string sGoodsName;
		public int iIsLunaCard;
		public string sCenterIcon;
		public int nMoneyValue;
		public int nExtraMoney;
		public string sPriceIcon;
		public string sExtraIcon;
		public float fActualPrice;
	}
}
