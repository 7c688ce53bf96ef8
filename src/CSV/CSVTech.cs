/// <summary>
/// The rows of CSV/CSVTech, keyed by their first column (id).
/// </summary>
public class CSVTech : CSVTable<CSVTech, CSVTech.Item>
{
	public class Item
	{
		public string strTechImg;
		public string strTechName;
		public string strDesc;
		public int nLevel1ID;
		public int nLevel2ID;
		public int nLevel3ID;
		public int nLevel4ID;
	}
}
