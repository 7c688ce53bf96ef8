/// <summary>
/// The rows of CSV/CSVStone, keyed by their first column (id).
/// </summary>
public class CSVStone : CSVTable<CSVStone, CSVStone.Item>
{
	public class Item
	{
		public int nUseStone;
		public int nNeedCardSoul;
		public string strName;
		public int nWuli;
		public int nZhili;
		public int nBingli;
		public int nType;
		public int nLevel;
		public int nUpgradeTimes;
	}
}
