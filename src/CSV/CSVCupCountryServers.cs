/// <summary>
/// The rows of CSV/CSVCupCountryServers, keyed by their first column (id).
/// </summary>
public class CSVCupCountryServers : CSVTable<CSVCupCountryServers, CSVCupCountryServers.Item>
{
	public class Item
	{
		public string nServerName;
	}
}
