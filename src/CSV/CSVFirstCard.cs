/// <summary>
/// The rows of CSV/CSVFirstCard, keyed by their first column (id).
/// </summary>
public class CSVFirstCard : CSVTable<CSVFirstCard, CSVFirstCard.Item>
{
	public class Item
	{
	}
}
