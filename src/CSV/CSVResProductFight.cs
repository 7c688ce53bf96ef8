/// <summary>
/// The rows of CSV/CSVResProductFight, keyed by their first column (id).
/// </summary>
public class CSVResProductFight : CSVTable<CSVResProductFight, CSVResProductFight.Item>
{
	public class Item
	{
		public float fParam;
	}
}
