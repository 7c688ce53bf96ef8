/// <summary>
/// The rows of CSV/CSVInviteConfig, keyed by their first column (id).
/// </summary>
public class CSVInviteConfig : CSVTable<CSVInviteConfig, CSVInviteConfig.Item>
{
	public class Item
	{
		public int nZhanliLevel;
		public int nNeedCount;
		public int nRewardParam3;
	}
}
