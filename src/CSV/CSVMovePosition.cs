/// <summary>
/// The rows of CSV/CSVMovePosition, keyed by their first column (id).
/// </summary>
public class CSVMovePosition : CSVTable<CSVMovePosition, CSVMovePosition.Item>
{
	public class Item
	{
		public int id;
		public int iMapID;
		public float fX;
		public float fZ;
		public float fMaxTime;
	}
}
