/// <summary>
/// The rows of CSV/CSVPlayerReturnQuest, keyed by their first column (id).
/// </summary>
public class CSVPlayerReturnQuest : CSVTable<CSVPlayerReturnQuest, CSVPlayerReturnQuest.Item>
{
	public class Item
	{
		public int nNeedCount;
		public string nTitle;
		public string nIcon;
		public string nReward1;
		public string nReward2;
		public string nReward3;
		public int nIsDaily;
	}
}
