/// <summary>
/// The rows of CSV/CSVAreaPath, keyed by their first column (id).
/// </summary>
public class CSVAreaPath : CSVTable<CSVAreaPath, CSVAreaPath.Item>
{
	public class Item
	{
		public int iMapID;
		public int iTargetMapID;
		public float fX;
		public float fY;
		public float fZ;
	}
}
