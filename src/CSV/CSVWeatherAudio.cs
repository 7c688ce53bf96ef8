/// <summary>
/// The rows of CSV/CSVWeatherAudio, keyed by their first column (id).
/// </summary>
public class CSVWeatherAudio : CSVTable<CSVWeatherAudio, CSVWeatherAudio.Item>
{
	public class Item
	{
		public int nType;
		public int nLevel;
		public string strAudio;
	}
}
