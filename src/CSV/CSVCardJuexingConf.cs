/// <summary>
/// The rows of CSV/CSVCardJuexingConf, keyed by their first column (id).
/// </summary>
public class CSVCardJuexingConf : CSVTable<CSVCardJuexingConf, CSVCardJuexingConf.Item>
{
	public class Item
	{
	}
}
