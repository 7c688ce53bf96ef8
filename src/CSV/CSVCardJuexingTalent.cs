/// <summary>
/// The rows of CSV/CSVCardJuexingTalent, keyed by their first column (id).
/// </summary>
public class CSVCardJuexingTalent : CSVTable<CSVCardJuexingTalent, CSVCardJuexingTalent.Item>
{
	public class Item
	{
		public int nStyle;
		public string nQiangSkillID;
		public string nGongSkillID;
		public string nQiSkillID;
		public int addWu;
		public int addZhi;
		public int addBing;
		public int addRetinue;
		public int nJuexingLevel;
		public string nTalentChoice1;
		public string nTalentChoice2;
		public string nSkillIcon;
	}
}
