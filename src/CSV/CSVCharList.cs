/// <summary>
/// The rows of CSV/CSVCharList, keyed by their first column (id).
/// </summary>
public class CSVCharList : CSVTable<CSVCharList, CSVCharList.Item>
{
	public class Item
	{
		public string strAvatarPrefab;
	}
}
