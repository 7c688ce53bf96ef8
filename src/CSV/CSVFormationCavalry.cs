/// <summary>
/// The rows of CSV/CSVFormationCavalry, keyed by their first column (id).
/// </summary>
public class CSVFormationCavalry : CSVTable<CSVFormationCavalry, CSVFormationCavalry.Item>
{
	public class Item
	{
		public float fX;
		public float fZ;
	}
}
