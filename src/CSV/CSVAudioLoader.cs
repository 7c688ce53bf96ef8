/// <summary>
/// The rows of CSV/CSVAudioLoader, keyed by their first column (id).
/// </summary>
public class CSVAudioLoader : CSVTable<CSVAudioLoader, CSVAudioLoader.Item>
{
	public class Item
	{
	}
}
