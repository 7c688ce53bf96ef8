/// <summary>
/// The rows of CSV/CSVCardJuexingQuality, keyed by their first column (id).
/// </summary>
public class CSVCardJuexingQuality : CSVTable<CSVCardJuexingQuality, CSVCardJuexingQuality.Item>
{
	public class Item
	{
		public int nAddExp;
	}
}
