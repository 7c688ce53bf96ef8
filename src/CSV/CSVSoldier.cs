/// <summary>
/// The rows of CSV/CSVSoldier, keyed by their first column (id).
/// </summary>
public class CSVSoldier : CSVTable<CSVSoldier, CSVSoldier.Item>
{
	public class Item
	{
		public string strImgName;
		public string strName;
		public string strDesc;
		public float fWuliBonus;
		public float fZhiliBonus;
		public float fBingliBonus;
		public float fSpAtkBonus;
		public int nUnlockOperation;
		public int nNeedStar;
		public int nSpAtkType;
		public int nTech1ID;
		public int nTech2ID;
		public int nTech3ID;
		public int nTech4ID;
		public int nSpAtkRadiusType;
		public float fSpAtkRadiusBonus;
	}
}
