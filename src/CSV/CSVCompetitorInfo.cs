/// <summary>
/// The rows of CSV/CSVCompetitorInfo, keyed by their first column (id).
/// </summary>
public class CSVCompetitorInfo : CSVTable<CSVCompetitorInfo, CSVCompetitorInfo.Item>
{
	public class Item
	{
		public string strStartTime;
		public string strEndTime;
		public string strPrimaryTime;
		public string strAdvancedTime;
	}
}
