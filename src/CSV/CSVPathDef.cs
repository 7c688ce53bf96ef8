/// <summary>
/// The rows of CSV/CSVPathDef, keyed by their first column (id).
/// </summary>
public class CSVPathDef : CSVTable<CSVPathDef, CSVPathDef.Item>
{
	public class Item
	{
		public int id;
		public float fx0;
		public float fz0;
		public float fx1;
		public float fz1;
		public float fx2;
		public float fz2;
		public float fx3;
		public float fz3;
		public float fx4;
		public float fz4;
	}
}
