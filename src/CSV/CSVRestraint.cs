/// <summary>
/// The rows of CSV/CSVRestraint, keyed by their first column (id).
/// </summary>
public class CSVRestraint : CSVTable<CSVRestraint, CSVRestraint.Item>
{
	public class Item
	{
		public int id;
		public float fRestraint0;
		public float fRestraint1;
		public float fRestraint2;
	}
}
