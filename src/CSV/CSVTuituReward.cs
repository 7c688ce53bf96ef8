/// <summary>
/// The rows of CSV/CSVTuituReward, keyed by their first column (id).
/// </summary>
public class CSVTuituReward : CSVTable<CSVTuituReward, CSVTuituReward.Item>
{
	public class Item
	{
		public int id;
		public int nLimit;
		public int nType;
		public int nCount;
		public int nMapId;
	}
}
