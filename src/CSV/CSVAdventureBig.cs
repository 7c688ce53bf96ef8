/// <summary>
/// The rows of CSV/CSVAdventureBig, keyed by their first column (id).
/// </summary>
public class CSVAdventureBig : CSVTable<CSVAdventureBig, CSVAdventureBig.Item>
{
	public class Item
	{
		public string strPrologue;
		public string strEnd;
		public string[] arrMsgText;
		public string[] arrRewardDesc;
	}
}
