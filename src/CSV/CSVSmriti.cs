/// <summary>
/// The rows of CSV/CSVSmriti, keyed by their first column (id).
/// </summary>
public class CSVSmriti : CSVTable<CSVSmriti, CSVSmriti.Item>
{
	public class Item
	{
		public int nWeaponNeedDiamond;
		public int nQuality;
		public int nAdvLevel;
		public int nNeedDiamond;
		public int nSuperNeedDiamond;
		public int nJueXingNeedDiamond;
	}
}
