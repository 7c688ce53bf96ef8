/// <summary>
/// The rows of CSV/CSVSpecialAttack, keyed by their first column (id).
/// </summary>
public class CSVSpecialAttack : CSVTable<CSVSpecialAttack, CSVSpecialAttack.Item>
{
	public class Item
	{
		public int id;
		public float fForce;
	}
}
