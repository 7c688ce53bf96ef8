/// <summary>
/// The rows of CSV/CSVAdventure, keyed by their first column (id).
/// </summary>
public class CSVAdventure : CSVTable<CSVAdventure, CSVAdventure.Item>
{
	public class Item
	{
		public int nSizeID;
		public string strTitle;
		public int[] arrRewardType;
		public int[] arrRewardParam;
		public int[] arrRewardValue;
		public int nSize;
		public string strText;
	}
}
