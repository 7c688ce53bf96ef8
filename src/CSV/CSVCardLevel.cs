/// <summary>
/// The rows of CSV/CSVCardLevel, keyed by their first column (id).
/// </summary>
public class CSVCardLevel : CSVTable<CSVCardLevel, CSVCardLevel.Item>
{
	public class Item
	{
		public int id;
		public int nTotalCardSoul;
		public int nFSTotalCardSoul;
		public int nTotalBloodJade;
		public int nNeedCardSoul;
	}
}
