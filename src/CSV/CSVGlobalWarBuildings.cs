/// <summary>
/// The rows of CSV/CSVGlobalWarBuildings, keyed by their first column (id).
/// </summary>
public class CSVGlobalWarBuildings : CSVTable<CSVGlobalWarBuildings, CSVGlobalWarBuildings.Item>
{
	public class Item
	{
		public int nMemCount;
		public int nScore;
		public string strName;
	}
}
