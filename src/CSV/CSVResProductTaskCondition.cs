/// <summary>
/// The rows of CSV/CSVResProductTaskCondition, keyed by their first column (id).
/// </summary>
public class CSVResProductTaskCondition : CSVTable<CSVResProductTaskCondition, CSVResProductTaskCondition.Item>
{
	public class Item
	{
		public int nType;
		public string strValue;
	}
}
