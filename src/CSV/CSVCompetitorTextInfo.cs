/// <summary>
/// The rows of CSV/CSVCompetitorTextInfo, keyed by their first column (id).
/// </summary>
public class CSVCompetitorTextInfo : CSVTable<CSVCompetitorTextInfo, CSVCompetitorTextInfo.Item>
{
	public class Item
	{
	}
}
