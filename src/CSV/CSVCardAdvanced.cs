/// <summary>
/// The rows of CSV/CSVCardAdvanced, keyed by their first column (id).
/// </summary>
public class CSVCardAdvanced : CSVTable<CSVCardAdvanced, CSVCardAdvanced.Item>
{
	public class Item
	{
		public string strPrefix;
		public float fGAbility;
		public float fBAbility;
		public float fVAbility;
		public float fOAbility;
		public float fDAbility;
		public int nGCardUpgSoul;
		public int nBCardUpgSoul;
		public int nVCardUpgSoul;
		public int nOCardUpgSoul;
		public int nCardDecBlood;
	}
}
