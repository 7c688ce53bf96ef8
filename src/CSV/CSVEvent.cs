/// <summary>
/// The rows of CSV/CSVEvent, keyed by their first column (id).
/// </summary>
public class CSVEvent : CSVTable<CSVEvent, CSVEvent.Item>
{
	public class Item
	{
		public int nShowID;
		public string strName;
		public int nBigFlag;
		public int nQuickFlag;
	}
}
