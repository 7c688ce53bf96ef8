/// <summary>
/// The rows of CSV/CSVGlobalWar, keyed by their first column (id).
/// </summary>
public class CSVGlobalWar : CSVTable<CSVGlobalWar, CSVGlobalWar.Item>
{
	public class Item
	{
		public int nPlayerCountPerRoom;
	}
}
