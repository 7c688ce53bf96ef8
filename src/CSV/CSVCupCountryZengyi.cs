/// <summary>
/// The rows of CSV/CSVCupCountryZengyi, keyed by their first column (id).
/// </summary>
public class CSVCupCountryZengyi : CSVTable<CSVCupCountryZengyi, CSVCupCountryZengyi.Item>
{
	public class Item
	{
		public int costTie;
		public int costMu;
		public int bSpecial;
		public int nAddRate;
	}
}
