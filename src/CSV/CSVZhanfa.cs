/// <summary>
/// The rows of CSV/CSVZhanfa, keyed by their first column (id).
/// </summary>
public class CSVZhanfa : CSVTable<CSVZhanfa, CSVZhanfa.Item>
{
	public class Item
	{
		public int id;
		public int nPath;
		public string strOpName;
		public string strPoseParam;
		public string strArrowName;
		public string strTexName;
		public float fMoveSpeed;
	}
}
