/// <summary>
/// The rows of CSV/CSVGuildWarClientText, keyed by their first column (id).
/// </summary>
public class CSVGuildWarClientText : CSVTable<CSVGuildWarClientText, CSVGuildWarClientText.Item>
{
	public class Item
	{
		public int nType;
		public int nParam;
		public string strStartTime;
		public string strEndTime;
		public string strText;
	}
}
