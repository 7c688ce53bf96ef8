/// <summary>
/// The rows of CSV/CSVAdventureBigConfig, keyed by their first column (id).
/// </summary>
public class CSVAdventureBigConfig : CSVTable<CSVAdventureBigConfig, CSVAdventureBigConfig.Item>
{
	public class Item
	{
		public int nBeginID;
		public int nEndID;
	}
}
