/// <summary>
/// The rows of CSV/CSVSoldireTech, keyed by their first column (id).
/// </summary>
public class CSVSoldireTech : CSVTable<CSVSoldireTech, CSVSoldireTech.Item>
{
	public class Item
	{
		public int id;
		public int nType;
		public int nLevel;
		public string strName;
		public int nWuli;
		public int nZhili;
		public int nBing;
		public string strWarriorDesc;
		public string strTexName;
		public int bIsAdvType;
		public string strLevel;
		public string strLimitDesc;
		public string strWarriroSkillDesc;
		public string strZhanFa;
		public int nBaseType;
		public int nDefaultZhanfa;
		public int nPassivitySkill;
	}
}
