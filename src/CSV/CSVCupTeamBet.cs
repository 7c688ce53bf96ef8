/// <summary>
/// The rows of CSV/CSVCupTeamBet, keyed by their first column (id).
/// </summary>
public class CSVCupTeamBet : CSVTable<CSVCupTeamBet, CSVCupTeamBet.Item>
{
	public class Item
	{
		public int nBetValue;
	}
}
