/// <summary>
/// The rows of CSV/CSVSensitiveWord, keyed by their first column (id).
/// </summary>
public class CSVSensitiveWord : CSVTable<CSVSensitiveWord, CSVSensitiveWord.Item>
{
	public class Item
	{
		public string strTitle;
	}
}
