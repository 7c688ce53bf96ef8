/// <summary>
/// The rows of CSV/CSVJianghunAccumulate, keyed by their first column (id).
/// </summary>
public class CSVJianghunAccumulate : CSVTable<CSVJianghunAccumulate, CSVJianghunAccumulate.Item>
{
	public class Item
	{
		public int nType;
		public int nNormalizedValue;
		public int nHun;
	}
}
