/// <summary>
/// The rows of CSV/CSVEquipmentGolem, keyed by their first column (id).
/// </summary>
public class CSVEquipmentGolem : CSVTable<CSVEquipmentGolem, CSVEquipmentGolem.Item>
{
	/// <summary>
	/// One row of the table; each field keeps its default (0, 0f or null) until it is set, so a
	/// column that is never filled reads as zero or null.
	/// </summary>
	public class Item
	{
		public string strModel;
		public string strDesc;
		public int nSide;
		public int nMiliType;
		public float fWuli;
		public float fZhili;
		public float fBingli;
		public float fAttackRange;
		public float fSpeed;
		public int nSkillID;
		public int nAbility;
		public int nLifeRound;
		public int nInheritBuff;
		public int nInheritWu;
		public int nInheritZhi;
		public int nInheritBing;
		/// <summary>
		/// The three passive slots are separate fields rather than an array, so code that goes over
		/// them has to name each field.
		/// </summary>
		public int nPassive1;
		public int nPassive2;
		public int nPassive3;
	}
}
