/// <summary>
/// The rows of CSV/CSVBattlefield, keyed by their first column (id).
/// </summary>
public class CSVBattlefield : CSVTable<CSVBattlefield, CSVBattlefield.Item>
{
	public class Item
	{
		public float fBuzhenLeftTopX;
		public float fBuzhenLeftTopY;
		public float fWidth;
		public float fHeight;
	}
}
