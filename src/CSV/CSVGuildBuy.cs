/// <summary>
/// The rows of CSV/CSVGuildBuy, keyed by their first column (id).
/// </summary>
public class CSVGuildBuy : CSVTable<CSVGuildBuy, CSVGuildBuy.Item>
{
	public class Item
	{
		public int nCost;
	}
}
