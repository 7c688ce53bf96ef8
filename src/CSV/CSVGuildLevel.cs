/// <summary>
/// The rows of CSV/CSVGuildLevel, keyed by their first column (id).
/// </summary>
public class CSVGuildLevel : CSVTable<CSVGuildLevel, CSVGuildLevel.Item>
{
	public class Item
	{
		public int nMemCount;
	}
}
