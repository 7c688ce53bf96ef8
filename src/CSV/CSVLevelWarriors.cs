/// <summary>
/// The rows of CSV/CSVLevelWarriors, keyed by their first column (id).
/// </summary>
public class CSVLevelWarriors : CSVTable<CSVLevelWarriors, CSVLevelWarriors.Item>
{
	public class Item
	{
		public int id;
		public int nQuality;
		public string strName;
		public int nType;
		public int nLevel;
		public float fForce;
		public float fIntelligence;
		public float fTroops;
		public string strCard;
		public string strSprite;
		public string strSkillVoice;
		public string strDeathVoice;
		public int nSkillID;
	}
}
