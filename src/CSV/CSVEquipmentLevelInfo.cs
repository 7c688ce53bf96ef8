/// <summary>
/// The rows of CSV/CSVEquipmentLevelInfo, keyed by their first column (id).
/// </summary>
public class CSVEquipmentLevelInfo : CSVTable<CSVEquipmentLevelInfo, CSVEquipmentLevelInfo.Item>
{
	public class Item
	{
		public int nType;
		public int nSubType;
		public string strTypeName;
		public string strSubTypeName;
		public int nAreaIndex;
		public int nPreId;
	}
}
