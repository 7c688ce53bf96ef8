/// <summary>
/// The rows of CSV/CSVSMarketBag, keyed by their first column (id).
/// </summary>
public class CSVSMarketBag : CSVTable<CSVSMarketBag, CSVSMarketBag.Item>
{
	public class Item
	{
		public int nEntry;
		public int nItemID;
	}
}
