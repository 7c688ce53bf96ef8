/// <summary>
/// The rows of CSV/CSVCupCountryQixie, keyed by their first column (id).
/// </summary>
public class CSVCupCountryQixie : CSVTable<CSVCupCountryQixie, CSVCupCountryQixie.Item>
{
	public class Item
	{
		public string strName;
	}

	/// <summary>
	/// The siege engine's name. False when no row has this id.
	/// </summary>
	public bool GetName(int id, out string strName)
	{
		strName = string.Empty;
		return ReadItem(id, kItem => kItem.strName, ref strName);
	}
}
