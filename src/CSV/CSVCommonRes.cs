/// <summary>
/// The rows of CSV/CSVCommonRes, keyed by their first column (id).
/// </summary>
public class CSVCommonRes : CSVTable<CSVCommonRes, CSVCommonRes.Item>
{
	public class Item
	{
		public int id;
		public string strConSumeDesc;
		public int[] sourceIds;
		public int nTab;
		public int nCsvId;
		public int nIndex;
	}
}
