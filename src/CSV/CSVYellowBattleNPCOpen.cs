/// <summary>
/// The rows of CSV/CSVYellowBattleNPCOpen, keyed by their first column (id).
/// </summary>
public class CSVYellowBattleNPCOpen : CSVTable<CSVYellowBattleNPCOpen, CSVYellowBattleNPCOpen.Item>
{
	public class Item
	{
		public string strName;
		public string strDesc;
		public string strZhanli;
	}
}
