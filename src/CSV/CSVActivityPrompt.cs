/// <summary>
/// The rows of CSV/CSVActivityPrompt, keyed by their first column (id).
/// </summary>
public class CSVActivityPrompt : CSVTable<CSVActivityPrompt, CSVActivityPrompt.Item>
{
	public class Item
	{
	}
}
