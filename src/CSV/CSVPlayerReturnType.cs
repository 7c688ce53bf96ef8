/// <summary>
/// The rows of CSV/CSVPlayerReturnType, keyed by their first column (id).
/// </summary>
public class CSVPlayerReturnType : CSVTable<CSVPlayerReturnType, CSVPlayerReturnType.Item>
{
	public class Item
	{
		public int[] nCallerLoginRewardMail;
		public int nRechargeStep;
	}
}
