/// <summary>
/// The rows of CSV/CSVTrainingBookInfo, keyed by their first column (id).
/// </summary>
public class CSVTrainingBookInfo : CSVTable<CSVTrainingBookInfo, CSVTrainingBookInfo.Item>
{
	public class Item
	{
		public int id;
		public string strIcon;
		public int nLevel;
		public string strBroder;
		public int nWuli;
		public int nZhili;
		public int nBing;
		public int nType;
		public string strName;
		public string strDesc;
	}

	/// <summary>
	/// The text key of the book's name. False when no row has this id.
	/// </summary>
	public bool GetName(int id, out string strName)
	{
		strName = string.Empty;
		return ReadItem(id, kItem => kItem.strName, ref strName);
	}
}
