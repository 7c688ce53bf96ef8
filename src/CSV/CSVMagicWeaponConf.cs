/// <summary>
/// The rows of CSV/CSVMagicWeaponConf, keyed by their first column (id).
/// </summary>
public class CSVMagicWeaponConf : CSVTable<CSVMagicWeaponConf, CSVMagicWeaponConf.Item>
{
	public class Item
	{
		public float fDecomposeExpRate;
		public float fDecompseBloodRate;
		public float fVip0Diamond2Exp;
		public int[] nQualityExp = new int[Max_nQualityExpIndex + 1];
		public int[] nQualityCostSoul = new int[Max_nQualityExpIndex + 1];
		public float fUpgradeCostDiamond;
	}

	/// <summary>
	/// Last index of the quality arrays: qualities 1 to 5 index them directly.
	/// </summary>
	public const int Max_nQualityExpIndex = 5;
}
