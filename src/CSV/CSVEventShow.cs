/// <summary>
/// The rows of CSV/CSVEventShow, keyed by their first column (id).
/// </summary>
public class CSVEventShow : CSVTable<CSVEventShow, CSVEventShow.Item>
{
	public class Item
	{
		public string strPicName;
		public string strNpcName;
		public string strDesc;
		public int nShowIDs;
		public string strOption1;
		public string strOption2;
		public string strOption3;
	}
}
