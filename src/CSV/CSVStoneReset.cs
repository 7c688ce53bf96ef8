/// <summary>
/// The rows of CSV/CSVStoneReset, keyed by their first column (id).
/// </summary>
public class CSVStoneReset : CSVTable<CSVStoneReset, CSVStoneReset.Item>
{
	public class Item
	{
		public int nBlaze;
		public int nNeedDiamond;
	}
}
