/// <summary>
/// The rows of CSV/CSVLoading, keyed by their first column (id).
/// </summary>
public class CSVLoading : CSVTable<CSVLoading, CSVLoading.Item>
{
	public class Item
	{
		public string strDesc;
		public int nCardId1;
	}
}
