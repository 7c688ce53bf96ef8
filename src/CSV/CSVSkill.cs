/// <summary>
/// The rows of CSV/CSVSkill, keyed by their first column (id).
/// </summary>
public class CSVSkill : CSVTable<CSVSkill, CSVSkill.Item>
{
	public class Item
	{
		public int id;
		public string strName;
		public float fNeedMoral;
		public string strBrife;
		public int nWeatherID;
		public int nSubWeatherID;
		public int[] nArrEquipEffectID;
		public int nExType;
		public int nExCondition;
		public int nMainTarget;
		public int nMainDisplayType;
		public int nDamageType;
		public int nMainType;
		public int nMainRange;
		public int nMainLifeRound;
		public float fMainSpeed;
		public float fMainBaseCureValue;
		public float fMainBaseDamageValue1;
		public float fMainBaseDamageValue2;
		public float fMainForceEffect;
		public float fMainIntelligenceEffect;
		public int[] nArrSubEquipEffectID;
		public int nSubExType;
		public int nExSubCondition;
		public int nSubTarget;
		public int nSubDisplayType;
		public int nSubDamageType;
		public int nSubType;
		public int nSubRange;
		public int nSubLifeRound;
		public float fSubSpeed;
		public float fSubBaseCureValue;
		public float fSubBaseDamageValue1;
		public float fSubBaseDamageValue2;
		public float fSubForceEffect;
		public float fSubIntelligenceEffect;
	}
}
