/// <summary>
/// The rows of CSV/CSVMagicWeaponEnhance, keyed by their first column (id).
/// </summary>
public class CSVMagicWeaponEnhance : CSVTable<CSVMagicWeaponEnhance, CSVMagicWeaponEnhance.Item>
{
	public class Item
	{
		public int nCostBlood;
		public int[] arrCommon;
		public int[] arrKnife;
		public int[] arrSword;
		public int[] arrSpear;
		public int[] arrBow;
		public int[] arrFdFan;
	}
}
