/// <summary>
/// The rows of CSV/CSVServerPrompt, keyed by their first column (id).
/// </summary>
public class CSVServerPrompt : CSVTable<CSVServerPrompt, CSVServerPrompt.Item>
{
	public class Item
	{
		public string strDesc;
	}
}
