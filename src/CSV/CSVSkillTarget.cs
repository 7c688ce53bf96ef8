/// <summary>
/// The rows of CSV/CSVSkillTarget, keyed by their first column (id).
/// </summary>
public class CSVSkillTarget : CSVTable<CSVSkillTarget, CSVSkillTarget.Item>
{
	public class Item
	{
	}
}
