/// <summary>
/// The rows of CSV/CSVCardAdvanceLevel, keyed by their first column (id).
/// </summary>
public class CSVCardAdvanceLevel : CSVTable<CSVCardAdvanceLevel, CSVCardAdvanceLevel.Item>
{
	public class Item
	{
		public int nQuality;
		public int nCardLevel;
		public int nStage;
		public int nCardSoul;
		public int nJade;
		public int nFinalLevel;
		public int nFinalAdvLevel;
	}
}
