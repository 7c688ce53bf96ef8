/// <summary>
/// The rows of CSV/CSVResources, keyed by their first column (id).
/// </summary>
public class CSVResources : CSVTable<CSVResources, CSVResources.Item>
{
	public class Item
	{
		public string strTitle;
		public string strDesc;
		public string strBorder;
		public string strIconHoliday;
		public string strIconBig;
		public string strIconSmall;
	}
}
