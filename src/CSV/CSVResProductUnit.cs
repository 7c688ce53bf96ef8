/// <summary>
/// The rows of CSV/CSVResProductUnit, keyed by their first column (id).
/// </summary>
public class CSVResProductUnit : CSVTable<CSVResProductUnit, CSVResProductUnit.Item>
{
	public class Item
	{
		public string strName;
		public int nRate;
		public int nLevel;
		public int nIndex;
		public int nMoney;
		public int nCardSoul;
	}
}
