/// <summary>
/// The rows of CSV/CSVArcherFormation, keyed by their first column (id).
/// </summary>
public class CSVArcherFormation : CSVTable<CSVArcherFormation, CSVArcherFormation.Item>
{
	public class Item
	{
		public float fX;
		public float fZ;
	}
}
