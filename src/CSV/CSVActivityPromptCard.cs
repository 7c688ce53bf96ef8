/// <summary>
/// The rows of CSV/CSVActivityPromptCard, keyed by their first column (id).
/// </summary>
public class CSVActivityPromptCard : CSVTable<CSVActivityPromptCard, CSVActivityPromptCard.Item>
{
	public class Item
	{
	}
}
