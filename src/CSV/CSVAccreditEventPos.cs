/// <summary>
/// The rows of CSV/CSVAccreditEventPos, keyed by their first column (id).
/// </summary>
public class CSVAccreditEventPos : CSVTable<CSVAccreditEventPos, CSVAccreditEventPos.Item>
{
	public class Item
	{
		public float fPosX;
		public float fPosY;
		public float fPosZ;
		public int nMapID;
	}
}
