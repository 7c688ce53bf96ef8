/// <summary>
/// The rows of CSV/CSVCardStyleBonus, keyed by their first column (id).
/// </summary>
public class CSVCardStyleBonus : CSVTable<CSVCardStyleBonus, CSVCardStyleBonus.Item>
{
	public class Item
	{
		public string strStyleName;
		public int nWuliBonus;
		public int nZhiliBonus;
		public int nBingliBonus;
	}
}
