/// <summary>
/// The rows of CSV/CSVCupCountryQuest, keyed by their first column (id).
/// </summary>
public class CSVCupCountryQuest : CSVTable<CSVCupCountryQuest, CSVCupCountryQuest.Item>
{
	public class Item
	{
		public int nType;
		public string strCost1;
		public string strChoice1;
		public string strCost2;
		public string strChoice2;
		public string strCost3;
		public string strChoice3;
		public string strCost4;
		public string strChoice4;
		public string strCost5;
		public string strChoice5;
		public string strCost6;
		public string strChoice6;
		public string strTitle;
		public string strIcon;
	}
}
