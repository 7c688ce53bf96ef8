/// <summary>
/// The rows of CSV/CSVPassiveSkill, keyed by their first column (id).
/// </summary>
public class CSVPassiveSkill : CSVTable<CSVPassiveSkill, CSVPassiveSkill.Item>
{
	/// <summary>
	/// One row as plain public fields, with no parsing or checks of its own.
	/// </summary>
	public class Item
	{
		public int id;
		public int nType;
		public int nLevel;
		public int nPassive;
		public string strName;
		public string strIconName;
		public string strDesc;
		public string strFx;
		public float fResistDebuff;
		public int nAddZhanli;
		public float fTroopBuffs;
		public int nDirection;
		public int nPostion;
		/// <summary>
		/// Stays one raw string here; any parsing into parts is left to the code that reads it.
		/// </summary>
		public string strParams;
		public int nTeam;
		public int nCondition;
		/// <summary>
		/// Both round counts are ints, so they take whole numbers only.
		/// </summary>
		public int nRenewRound;
		public int nKeepRound;
		public int nTarget;
		/// <summary>
		/// From here to the end every field is a float, so these columns may hold fractions such as
		/// 0.25.
		/// </summary>
		public float fPKChanceUp;
		public int nPKKilled;
		public float fDamageToSexUp;
		public float fMagicDamageUp;
		public float fMagicResist;
		public float fPhysicalUp;
		public float fPhysicalResist;
		public float fPhysicalDefence;
		public float fQiangResist;
		public float fQiResist;
		public float fGongResist;
		public float fSpeed;
		public float fCritChance;
		public float fShieldChance;
		public float fHujia;
		public float fPojia;
		public float fKangxing;
		public float fPofa;
		public float fTiebi;
		public float fChuantou;
	}
}
