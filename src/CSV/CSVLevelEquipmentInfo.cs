/// <summary>
/// The rows of CSV/CSVLevelEquipmentInfo, keyed by their first column (id).
/// </summary>
public class CSVLevelEquipmentInfo : CSVTable<CSVLevelEquipmentInfo, CSVLevelEquipmentInfo.Item>
{
	public class Item
	{
		public int nLevelID;
		public float fPosX;
		public float fPosY;
		public int nEquipmentEffectID;
	}
}
