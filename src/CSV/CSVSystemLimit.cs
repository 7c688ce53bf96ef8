/// <summary>
/// The rows of CSV/CSVSystemLimit, keyed by their first column (id).
/// </summary>
public class CSVSystemLimit : CSVTable<CSVSystemLimit, CSVSystemLimit.Item>
{
	public class Item
	{
		public int bOpen;
		public int zhanliLimit;
		public int taskLimit;
		public int[] guanQiaLimit;
		public string strOpenDesc;
	}
}
