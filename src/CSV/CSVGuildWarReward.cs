/// <summary>
/// The rows of CSV/CSVGuildWarReward, keyed by their first column (id).
/// </summary>
public class CSVGuildWarReward : CSVTable<CSVGuildWarReward, CSVGuildWarReward.Item>
{
	public class Item
	{
		public int nExtraReward;
	}
}
