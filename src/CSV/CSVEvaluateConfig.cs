/// <summary>
/// The rows of CSV/CSVEvaluateConfig, keyed by their first column (id).
/// </summary>
public class CSVEvaluateConfig : CSVTable<CSVEvaluateConfig, CSVEvaluateConfig.Item>
{
	public class Item
	{
		public string strZhanliLimit;
	}
}
