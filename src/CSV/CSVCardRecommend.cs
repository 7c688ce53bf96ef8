/// <summary>
/// The rows of CSV/CSVCardRecommend, keyed by their first column (id).
/// </summary>
public class CSVCardRecommend : CSVTable<CSVCardRecommend, CSVCardRecommend.Item>
{
	public class Item
	{
		public int nCardId;
		public int nRecommendId1;
		public int nRecommendId2;
		public int nRecommendId3;
	}
}
