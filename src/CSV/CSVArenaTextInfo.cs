/// <summary>
/// The rows of CSV/CSVArenaTextInfo, keyed by their first column (id).
/// </summary>
public class CSVArenaTextInfo : CSVTable<CSVArenaTextInfo, CSVArenaTextInfo.Item>
{
	public class Item
	{
		public int nType;
		public string strText;
	}
}
