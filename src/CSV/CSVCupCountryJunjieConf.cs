/// <summary>
/// The rows of CSV/CSVCupCountryJunjieConf, keyed by their first column (id).
/// </summary>
public class CSVCupCountryJunjieConf : CSVTable<CSVCupCountryJunjieConf, CSVCupCountryJunjieConf.Item>
{
	public class Item
	{
		public int id;
		public string strJunjie;
		public int nExpValue;
	}
}
