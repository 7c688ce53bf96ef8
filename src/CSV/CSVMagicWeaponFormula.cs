/// <summary>
/// The rows of CSV/CSVMagicWeaponFormula, keyed by their first column (id).
/// </summary>
public class CSVMagicWeaponFormula : CSVTable<CSVMagicWeaponFormula, CSVMagicWeaponFormula.Item>
{
	public class Item
	{
		public int id;
		public int nType;
		public int nQuality;
		public int nLevel;
		public int nSubType;
		public int[] arrTargets = new int[Max_arrTargetsIndex + 1];
		public float[] arrBaseEnhance = new float[Max_arrTargetsIndex + 1];
		public int[] arrPassiveIDs = new int[Max_arrTargetsIndex + 1];
		public int[] arrPassiveLevs = new int[Max_arrTargetsIndex + 1];
		public string strSprite;
		public int nTarCsvID;
		public string strDesc11;
		public string strName;
		public int nMaterialType;
		public int nMaterialValue;
		public int nCostSoul;
	}

	/// <summary>
	/// Last index of the target arrays (five targets a formula); the bonus, passive and level
	/// arrays are read by the same index.
	/// </summary>
	public const int Max_arrTargetsIndex = 4;
}
