/// <summary>
/// The rows of CSV/CSVAdventureMedium, keyed by their first column (id).
/// </summary>
public class CSVAdventureMedium : CSVTable<CSVAdventureMedium, CSVAdventureMedium.Item>
{
	public class Item
	{
		public string strMsgText;
		public string strSprite;
	}
}
