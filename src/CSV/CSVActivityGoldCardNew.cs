/// <summary>
/// The rows of CSV/CSVActivityGoldCardNew, keyed by their first column (id).
/// </summary>
public class CSVActivityGoldCardNew : CSVTable<CSVActivityGoldCardNew, CSVActivityGoldCardNew.Item>
{
	public class Item
	{
		public int nCardID1;
		public int nCardID2;
		public int nCardID3;
		public int nCardID4;
		public string nCardDes1;
		public string nCardDes2;
		public string nCardDes3;
		public string nCardDes4;
	}
}
