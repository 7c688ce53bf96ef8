/// <summary>
/// The rows of CSV/CSVCupCountryTeamBuff, keyed by their first column (id).
/// </summary>
public class CSVCupCountryTeamBuff : CSVTable<CSVCupCountryTeamBuff, CSVCupCountryTeamBuff.Item>
{
	public class Item
	{
		public int id;
		public string strTex;
		public float fColorR;
		public float fColorG;
		public float fColorB;
	}
}
