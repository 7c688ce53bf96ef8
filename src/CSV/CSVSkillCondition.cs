/// <summary>
/// The rows of CSV/CSVSkillCondition, keyed by their first column (id).
/// </summary>
public class CSVSkillCondition : CSVTable<CSVSkillCondition, CSVSkillCondition.Item>
{
	public class Item
	{
		public int id;
		public float fBegin;
		public float fEnd;
		public float fStepRange;
		public float fBaseCeof;
		public float fStepCeof;
	}
}
