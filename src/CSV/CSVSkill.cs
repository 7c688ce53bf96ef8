/// <summary>
/// The rows of CSV/CSVSkill, keyed by their first column (id).
/// </summary>
public class CSVSkill : CSVTable<CSVSkill, CSVSkill.Item>
{
	/// <summary>
	/// One row of the skill table. CSVTable fills each public field from the header column of the
	/// same name, so a renamed field or column silently keeps its empty value.
	/// </summary>
	public class Item
	{
		/// <summary>
		/// Filled like any other field from a column named id. The row's key comes from the first
		/// column, whatever its name.
		/// </summary>
		public int id;
		public string strName;
		public float fNeedMoral;
		public string strDesc;
		public string strBrife;
		public int nLevel;
		public int nMainType;
		public int nEquipmentLimit1;
		public int nEquipmentLimit2;
		public int nMainTarget;
		public int nMainDisplayType;
		public int nDamageType;
		public int nMainRange;
		public int nMainLifeRound;
		public int nExType;
		public int nExCondition;
		public int nWeatherID;
		/// <summary>
		/// Read from a '|'-separated cell, so "3|7" gives two elements. An empty or missing cell
		/// leaves an empty array, not null.
		/// </summary>
		public int[] nArrEquipEffectID;
		public float fMainSpeed;
		public float fMainBaseCureValue;
		public float fMainBaseDamageValue1;
		public float fMainBaseDamageValue2;
		public float fMainForceEffect;
		public float fMainIntelligenceEffect;
		public string strMainFX;
		public int nSubType;
		public int nSubTarget;
		public int nSubDisplayType;
		public int nSubDamageType;
		public int nSubRange;
		public int nSubLifeRound;
		public int nSubExType;
		public int nExSubCondition;
		public int nSubWeatherID;
		public int[] nArrSubEquipEffectID;
		public float fSubSpeed;
		public float fSubBaseCureValue;
		public float fSubBaseDamageValue1;
		public float fSubBaseDamageValue2;
		public float fSubForceEffect;
		public float fSubIntelligenceEffect;
		public string strSubFX;
	}
}
