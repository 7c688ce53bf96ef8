/// <summary>
/// The rows of CSV/CSVFormationSpear, keyed by their first column (id).
/// </summary>
public class CSVFormationSpear : CSVTable<CSVFormationSpear, CSVFormationSpear.Item>
{
	public class Item
	{
		public float fX;
		public float fZ;
	}
}
