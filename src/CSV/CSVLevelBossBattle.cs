/// <summary>
/// The rows of CSV/CSVLevelBossBattle, keyed by their first column (id).
/// </summary>
public class CSVLevelBossBattle : CSVTable<CSVLevelBossBattle, CSVLevelBossBattle.Item>
{
	public class Item
	{
		public int nSubLevel5;
	}
}
