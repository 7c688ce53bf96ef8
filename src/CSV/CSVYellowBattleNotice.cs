/// <summary>
/// The rows of CSV/CSVYellowBattleNotice, keyed by their first column (id).
/// </summary>
public class CSVYellowBattleNotice : CSVTable<CSVYellowBattleNotice, CSVYellowBattleNotice.Item>
{
	public class Item
	{
		public int nParam;
		public string strText;
	}
}
