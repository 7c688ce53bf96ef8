/// <summary>
/// The rows of CSV/CSVTrainingBookRefreshCost, keyed by their first column (id).
/// </summary>
public class CSVTrainingBookRefreshCost : CSVTable<CSVTrainingBookRefreshCost, CSVTrainingBookRefreshCost.Item>
{
	public class Item
	{
	}
}
