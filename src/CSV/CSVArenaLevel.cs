/// <summary>
/// The rows of CSV/CSVArenaLevel, keyed by their first column (id).
/// </summary>
public class CSVArenaLevel : CSVTable<CSVArenaLevel, CSVArenaLevel.Item>
{
	public class Item
	{
		public int id;
		public int nAdvNeedPoint;
		public string strIcon;
		public int nType;
		public string strName;
		public int nSubType;
		public int nTotalBattleCount;
	}
}
