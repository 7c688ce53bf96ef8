/// <summary>
/// The rows of CSV/CSVEquipmentGolem, keyed by their first column (id).
/// </summary>
public class CSVEquipmentGolem : CSVTable<CSVEquipmentGolem, CSVEquipmentGolem.Item>
{
	public class Item
	{
		public string strModel;
		public string strDesc;
	}
}
