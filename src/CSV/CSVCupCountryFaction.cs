/// <summary>
/// The rows of CSV/CSVCupCountryFaction, keyed by their first column (id).
/// </summary>
public class CSVCupCountryFaction : CSVTable<CSVCupCountryFaction, CSVCupCountryFaction.Item>
{
	public class Item
	{
		public string strName;
		public int[] nTextColor;
		public int[] nColor;
	}
}
