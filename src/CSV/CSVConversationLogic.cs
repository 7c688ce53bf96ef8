/// <summary>
/// The rows of CSV/CSVConversationLogic, keyed by their first column (id).
/// </summary>
public class CSVConversationLogic : CSVTable<CSVConversationLogic, CSVConversationLogic.Item>
{
	public class Item
	{
		public int id;
		public int nGroupID;
	}
}
