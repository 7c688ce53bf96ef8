/// <summary>
/// The rows of CSV/CSVMagicWeaponMaterial, keyed by their first column (id).
/// </summary>
public class CSVMagicWeaponMaterial : CSVTable<CSVMagicWeaponMaterial, CSVMagicWeaponMaterial.Item>
{
	public class Item
	{
		public int id;
		public string strName;
		public string strIcon;
	}
}
