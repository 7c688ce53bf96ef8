/// <summary>
/// The rows of CSV/CSVMagicWeaponAttr, keyed by their first column (id).
/// </summary>
public class CSVMagicWeaponAttr : CSVTable<CSVMagicWeaponAttr, CSVMagicWeaponAttr.Item>
{
	public class Item
	{
		public string strBaseAttr;
	}
}
