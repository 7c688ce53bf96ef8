/// <summary>
/// The rows of CSV/CSVJianghunAccumulate, keyed by their first column (id).
/// </summary>
public class CSVJianghunAccumulate : CSVTable<CSVJianghunAccumulate, CSVJianghunAccumulate.Item>
{
	public class Item
	{
	}
}
