/// <summary>
/// The rows of CSV/CSVZhanliLevel, keyed by their first column (id).
/// </summary>
public class CSVZhanliLevel : CSVTable<CSVZhanliLevel, CSVZhanliLevel.Item>
{
	public class Item
	{
		public int id;
		public int nTroopLimit;
		public int nZhanliLimit;
		public int nEquipmentLimit1;
		public int nEquipmentLimit2;
		public int nEquipmentLimit3;
		public int nResAttack;
		public string strTitle;
		public string strCityText;
		public string strCityNumber;
		public int nOrderLimit;
		public string strTitleText;
		public string strTitleNumber;
		public int nZl2Bl;
	}

	/// <summary>
	/// The rank sprite of this level. False when no row has this id, and the value is left as it was.
	/// </summary>
	public bool GetCityText(int id, ref string strText)
	{
		return ReadItem(id, kItem => kItem.strCityText, ref strText);
	}

	/// <summary>
	/// The rank number sprite of this level. False when no row has this id, and the value is left as it was.
	/// </summary>
	public bool GetCityNumber(int id, ref string strNumber)
	{
		return ReadItem(id, kItem => kItem.strCityNumber, ref strNumber);
	}
}
