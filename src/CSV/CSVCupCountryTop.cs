/// <summary>
/// The rows of CSV/CSVCupCountryTop, keyed by their first column (id).
/// </summary>
public class CSVCupCountryTop : CSVTable<CSVCupCountryTop, CSVCupCountryTop.Item>
{
	public class Item
	{
	}
}
