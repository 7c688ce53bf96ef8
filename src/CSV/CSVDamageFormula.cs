/// <summary>
/// The rows of CSV/CSVDamageFormula, keyed by their first column (id).
/// </summary>
public class CSVDamageFormula : CSVTable<CSVDamageFormula, CSVDamageFormula.Item>
{
	/// <summary>
	/// One formula row: id is its only int, and every other field is a float coefficient or radius.
	/// </summary>
	public class Item
	{
		public int id;
		public float fDefForceCoef;
		public float fHPTroopsCoef;
		/// <summary>
		/// Seven of the floats are radii: Hand2Hand, ArcherShoot, ArcherShootLong, Skill,
		/// Qiangjian, Sputter and SelfBomb.
		/// </summary>
		public float fHand2HandRadius;
		public float fArcherShootRadius;
		public float fArcherShootRadiusLong;
		public float fSkillRadius;
		public float fMoralIncrease;
		public float fQiangjianRadius;
		public float fIntelBaseLevelParam1;
		public float fIntelBaseLevelParam2;
		public float fIntelBaseLevelParam3;
		public float fIntelSkillRatio;
		public float fSputterRadius;
		public float fRealDamageCeof;
		public float fSelfBombRadius;
	}
}
