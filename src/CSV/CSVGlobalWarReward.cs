/// <summary>
/// The rows of CSV/CSVGlobalWarReward, keyed by their first column (id).
/// </summary>
public class CSVGlobalWarReward : CSVTable<CSVGlobalWarReward, CSVGlobalWarReward.Item>
{
	public class Item
	{
		public int nExtraReward;
	}
}
