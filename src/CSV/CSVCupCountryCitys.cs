/// <summary>
/// The rows of CSV/CSVCupCountryCitys, keyed by their first column (id).
/// </summary>
public class CSVCupCountryCitys : CSVTable<CSVCupCountryCitys, CSVCupCountryCitys.Item>
{
	public class Item
	{
		public int id;
		public string strName;
		public int[] arrResZc;
		public int nCfMax;
		public int[] nResRate;
		public int nAttackZengyiMax;
		public int nDefenceZengyiMax;
		public int nQixieType;
		public string strShanzeiPos;
	}

	/// <summary>
	/// The city's name. False when no row has this id.
	/// </summary>
	public bool GetName(int id, out string strName)
	{
		strName = string.Empty;
		return ReadItem(id, kItem => kItem.strName, ref strName);
	}

	/// <summary>
	/// The kind of siege engine the city gives. False when no row has this id, and the value is left as it was.
	/// </summary>
	public bool GetQixieType(int id, ref int nType)
	{
		return ReadItem(id, kItem => kItem.nQixieType, ref nType);
	}

	/// <summary>
	/// Where the bandits stand by the city, as "x|y|z". False when no row has this id, and the value is left as it was.
	/// </summary>
	public bool GetShanzeiPos(int id, ref string strPos)
	{
		return ReadItem(id, kItem => kItem.strShanzeiPos, ref strPos);
	}
}
