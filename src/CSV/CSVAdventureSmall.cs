/// <summary>
/// The rows of CSV/CSVAdventureSmall, keyed by their first column (id).
/// </summary>
public class CSVAdventureSmall : CSVTable<CSVAdventureSmall, CSVAdventureSmall.Item>
{
	public class Item
	{
		public string strSenderName;
		public string strMsgText;
		public string strSprite;
	}
}
