/// <summary>
/// The rows of CSV/CSVArenaLastLevel, keyed by their first column (id).
/// </summary>
public class CSVArenaLastLevel : CSVTable<CSVArenaLastLevel, CSVArenaLastLevel.Item>
{
	public class Item
	{
		public string strName;
	}
}
