/// <summary>
/// The rows of CSV/CSVGlobalBuy, keyed by their first column (id).
/// </summary>
public class CSVGlobalBuy : CSVTable<CSVGlobalBuy, CSVGlobalBuy.Item>
{
	public class Item
	{
		public int nCost;
	}
}
