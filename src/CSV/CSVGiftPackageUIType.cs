/// <summary>
/// The rows of CSV/CSVGiftPackageUIType, keyed by their first column (id).
/// </summary>
public class CSVGiftPackageUIType : CSVTable<CSVGiftPackageUIType, CSVGiftPackageUIType.Item>
{
	public class Item
	{
		public int id;
		public string smallImg;
		public int nQuailty;
		public string name;
		public string strCountdownDesc;
		public string bigImg;
		public int nItemType;
		public int showPrompt;
	}
}
