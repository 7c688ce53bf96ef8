/// <summary>
/// The rows of CSV/CSVStory, keyed by their first column (id).
/// </summary>
public class CSVStory : CSVTable<CSVStory, CSVStory.Item>
{
	public class Item
	{
		public string strConversation;
		public int nNextNPCID;
		public int nRewardType;
		public int nRewardValue;
		public int nTrigerType;
		public int nLocation;
		public int nSaveAnchor;
		public int nNextValue;
		public string strNPCTexName;
	}
}
