/// <summary>
/// The rows of CSV/CSVActivityGoldCard, keyed by their first column (id).
/// </summary>
public class CSVActivityGoldCard : CSVTable<CSVActivityGoldCard, CSVActivityGoldCard.Item>
{
	public class Item
	{
	}
}
