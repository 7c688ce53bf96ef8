/// <summary>
/// The rows of CSV/CSVCommonResSource, keyed by their first column (id).
/// </summary>
public class CSVCommonResSource : CSVTable<CSVCommonResSource, CSVCommonResSource.Item>
{
	public class Item
	{
		public string strGainUITitle;
		public string strGainUIIcon;
		public string strGainUIDesc;
		public int nGainSys;
		public int[] nGainUI;
	}
}
