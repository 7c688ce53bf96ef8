/// <summary>
/// The rows of CSV/CSVYellowBattleLevel, keyed by their first column (id).
/// </summary>
public class CSVYellowBattleLevel : CSVTable<CSVYellowBattleLevel, CSVYellowBattleLevel.Item>
{
	public class Item
	{
		public string strName;
	}
}
