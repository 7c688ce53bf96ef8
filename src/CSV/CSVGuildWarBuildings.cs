/// <summary>
/// The rows of CSV/CSVGuildWarBuildings, keyed by their first column (id).
/// </summary>
public class CSVGuildWarBuildings : CSVTable<CSVGuildWarBuildings, CSVGuildWarBuildings.Item>
{
	public class Item
	{
		public int nMemCount;
		public string strName;
		public int nScore;
	}
}
