/// <summary>
/// The rows of CSV/CSVActivityRichCardProbability, keyed by their first column (id).
/// </summary>
public class CSVActivityRichCardProbability : CSVTable<CSVActivityRichCardProbability, CSVActivityRichCardProbability.Item>
{
	public class Item
	{
	}
}
