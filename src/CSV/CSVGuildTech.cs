/// <summary>
/// The rows of CSV/CSVGuildTech, keyed by their first column (id).
/// </summary>
public class CSVGuildTech : CSVTable<CSVGuildTech, CSVGuildTech.Item>
{
	public class Item
	{
		public int nPlunderPercentCount;
		public int nResourcePercentCount;
	}
}
