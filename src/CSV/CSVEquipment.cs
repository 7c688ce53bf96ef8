/// <summary>
/// The rows of CSV/CSVEquipment, keyed by their first column (id).
/// </summary>
public class CSVEquipment : CSVTable<CSVEquipment, CSVEquipment.Item>
{
	public class Item
	{
		public int id;
		public int nLevelZhanli;
		public int nAttrType1;
		public int nAttrType2;
		public int nAttrType3;
		public int nAttrZhanli;
		public string strAttrParam1;
		public string strAttrParam2;
		public string strAttrParam3;
		public string strTotalDes;
		public int nEffectID;
		public string strName;
		public string strIcon;
		public string strScale;
		public int nLimitCount;
		public int nStar;
	}
}
