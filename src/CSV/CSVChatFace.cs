/// <summary>
/// The rows of CSV/CSVChatFace, keyed by their first column (id).
/// </summary>
public class CSVChatFace : CSVTable<CSVChatFace, CSVChatFace.Item>
{
	public class Item
	{
		public int id;
		public string strPath;
		public string StrIndex;
		public int iOffset;
	}
}
