/// <summary>
/// The rows of CSV/CSVTechLevel, keyed by their first column (id).
/// </summary>
public class CSVTechLevel : CSVTable<CSVTechLevel, CSVTechLevel.Item>
{
	public class Item
	{
		public int nStar;
		public int nResMiliType;
		public float fResBonus;
		public float fWuliBonus;
		public float fZhiliBonus;
		public float fBingliBonus;
		public int nSpAtkType;
		public float fSpAtkBonus;
		public int nSpAtkRadiusType;
		public float fSpAtkRadiusBonus;
	}
}
