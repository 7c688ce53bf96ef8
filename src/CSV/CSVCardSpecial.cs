/// <summary>
/// The rows of CSV/CSVCardSpecial, keyed by their first column (id).
/// </summary>
public class CSVCardSpecial : CSVTable<CSVCardSpecial, CSVCardSpecial.Item>
{
	public class Item
	{
		public int nSrcCardID;
		public string strFX;
	}
}
