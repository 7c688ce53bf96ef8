/// <summary>
/// The rows of CSV/CSVAccreditMap, keyed by their first column (id).
/// </summary>
public class CSVAccreditMap : CSVTable<CSVAccreditMap, CSVAccreditMap.Item>
{
	public class Item
	{
		public string strName;
		public int nFightingMin;
	}
}
