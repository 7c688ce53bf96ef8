/// <summary>
/// The rows of CSV/CSVTopList, keyed by their first column (id).
/// </summary>
public class CSVTopList : CSVTable<CSVTopList, CSVTopList.Item>
{
	public class Item
	{
		public int id;
		public string strCol1;
		public string strCol2;
		public string strCol3;
		public string strCol4;
		public string strRewardImg;
		public string strChampionTitle;
		public string strName;
		public int[] arrRewardMails;
	}
}
