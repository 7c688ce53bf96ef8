/// <summary>
/// The rows of CSV/CSVGiftPackage, keyed by their first column (id).
/// </summary>
public class CSVGiftPackage : CSVTable<CSVGiftPackage, CSVGiftPackage.Item>
{
	public class Item
	{
		public int id;
		public int nBuyCountLimit;
		public int nDisplayBuyCount;
		public int nUIType;
		public int bHide;
		public string strUITitle;
		public string strRewardType1;
		public string strRewardType2;
		public string strRewardType3;
		public string strRewardType4;
		public string strRewardType5;
		public string strRewardType6;
	}
}
