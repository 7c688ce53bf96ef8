/// <summary>
/// The rows of CSV/CSVActivityPromptRich, keyed by their first column (id).
/// </summary>
public class CSVActivityPromptRich : CSVTable<CSVActivityPromptRich, CSVActivityPromptRich.Item>
{
	public class Item
	{
	}
}
