/// <summary>
/// The rows of CSV/CSVTrainingBookGridType, keyed by their first column (id).
/// </summary>
public class CSVTrainingBookGridType : CSVTable<CSVTrainingBookGridType, CSVTrainingBookGridType.Item>
{
	public class Item
	{
		public int id;
		public string strBroderPath;
		public string strTypeName;
	}
}
