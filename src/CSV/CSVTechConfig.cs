/// <summary>
/// The rows of CSV/CSVTechConfig, keyed by their first column (id).
/// </summary>
public class CSVTechConfig : CSVTable<CSVTechConfig, CSVTechConfig.Item>
{
	public class Item
	{
		public string strName;
		public int SldLevel1;
		public int SldLevel2;
		public int SldLevel3;
		public int SldLevel4;
		public int SldLevel5;
	}
}
