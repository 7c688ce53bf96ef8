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
		Item kItem = GetItem(id);
		if (kItem == null)
		{
			strName = string.Empty;
			return false;
		}
		strName = kItem.strName;
		return true;
	}

	/// <summary>
	/// The kind of siege engine the city gives. False when no row has this id, and the value is left as it was.
	/// </summary>
	public bool GetQixieType(int id, ref int nType)
	{
		Item kItem = GetItem(id);
		if (kItem == null)
		{
			return false;
		}
		nType = kItem.nQixieType;
		return true;
	}

	/// <summary>
	/// Where the bandits stand by the city, as "x|y|z". False when no row has this id, and the value is left as it was.
	/// </summary>
	public bool GetShanzeiPos(int id, ref string strPos)
	{
		Item kItem = GetItem(id);
		if (kItem == null)
		{
			return false;
		}
		strPos = kItem.strShanzeiPos;
		return true;
	}
}
