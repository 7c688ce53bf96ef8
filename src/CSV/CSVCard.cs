/// <summary>
/// The rows of CSV/CSVCard, keyed by their first column (id).
/// </summary>
public class CSVCard : CSVTable<CSVCard, CSVCard.Item>
{
	/// <summary>
	/// One card row: skill ids, stats, cooperation arrays, sprite, card art and voice fields.
	/// </summary>
	public class Item
	{
		public int id;
		public int nPassiveSkill1;
		public int nPassiveSkill2;
		public int nPassiveSkill3;
		public string strName;
		public int nNormalSkill;
		public int nRealSkill;
		public int nGhostSkill;
		public int nGodSkill;
		public int nQuality;
		public int nStyle;
		public int nMiliType;
		public string strDesc;
		public int nCountry;
		public int nUncommon;
		public int nTroopID;
		/// <summary>
		/// arrCoopID, arrCoopBonus and arrCoopName are three separate arrays, and nothing here
		/// keeps them the same length, so code that pairs entry i across them has to check all
		/// three bounds.
		/// </summary>
		public int[] arrCoopID;
		public float[] arrCoopBonus;
		public string[] arrCoopName;
		public int nFriendSkill;
		/// <summary>
		/// fForce, fIntelligence and fTroops are typed int despite their prefix, so they hold whole
		/// numbers only.
		/// </summary>
		public int fForce;
		public int fIntelligence;
		public int fTroops;
		public int nParentID;
		public string strSprite;
		public int nGender;
		public string strCard;
		public int[] arrWeaponType;
		public string strSkillVoice;
		public int nMaterialID;
		public int nParentLimStage;
		public int nParentLimLevel;
		public int nIndex;
		public int nDecIndex;
		public string strDeathVoice;
	}
}
