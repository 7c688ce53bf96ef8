/// <summary>
/// The rows of CSV/CSVMagicWeapon, keyed by their first column (id).
/// </summary>
public class CSVMagicWeapon : CSVTable<CSVMagicWeapon, CSVMagicWeapon.Item>
{
	public class Item
	{
		public int nQuality;
		public int nType;
		public int nPassiveMaxLev;
		public int nAttrMaxLev;
		public string strSprite;
		public int nAttrLootID;
		public string strDesc;
		public string strName;
	}
}
