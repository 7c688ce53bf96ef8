/// <summary>
/// The rows of CSV/CSVMagicWeaponLevel, keyed by their first column (id).
/// </summary>
public class CSVMagicWeaponLevel : CSVTable<CSVMagicWeaponLevel, CSVMagicWeaponLevel.Item>
{
	public class Item
	{
		public int id;
		public int nPassiveSkillExp;
		public int nAttrExp;
	}
}
