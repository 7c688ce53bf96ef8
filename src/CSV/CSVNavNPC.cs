/// <summary>
/// The rows of CSV/CSVNavNPC, keyed by their first column (id).
/// </summary>
public class CSVNavNPC : CSVTable<CSVNavNPC, CSVNavNPC.Item>
{
	public class Item
	{
		public int iNPCID;
		public int iMapID;
	}
}
