/// <summary>
/// The rows of CSV/CSVNPC, keyed by their first column (id).
/// </summary>
public class CSVNPC : CSVTable<CSVNPC, CSVNPC.Item>
{
	public class Item
	{
		public int id;
		public int iType;
		public int nFunction;
		public string strName;
		public int iMapID;
	}
}
