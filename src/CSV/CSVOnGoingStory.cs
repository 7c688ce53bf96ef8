/// <summary>
/// The rows of CSV/CSVOnGoingStory, keyed by their first column (id).
/// </summary>
public class CSVOnGoingStory : CSVTable<CSVOnGoingStory, CSVOnGoingStory.Item>
{
	public class Item
	{
		public string sTitle;
		public string sContent;
	}
}
