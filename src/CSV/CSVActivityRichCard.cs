/// <summary>
/// The rows of CSV/CSVActivityRichCard, keyed by their first column (id).
/// </summary>
public class CSVActivityRichCard : CSVTable<CSVActivityRichCard, CSVActivityRichCard.Item>
{
	public class Item
	{
		public float fExtra;
	}
}
