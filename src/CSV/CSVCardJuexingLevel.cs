/// <summary>
/// The rows of CSV/CSVCardJuexingLevel, keyed by their first column (id).
/// </summary>
public class CSVCardJuexingLevel : CSVTable<CSVCardJuexingLevel, CSVCardJuexingLevel.Item>
{
	public class Item
	{
		public int id;
		public int nNeedExp;
		public int needLight;
	}
}
