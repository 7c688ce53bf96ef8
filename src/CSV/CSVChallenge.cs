/// <summary>
/// The rows of CSV/CSVChallenge, keyed by their first column (id).
/// </summary>
public class CSVChallenge : CSVTable<CSVChallenge, CSVChallenge.Item>
{
	/// <summary>
	/// One challenge row with fifteen level slots, nLevelIndex1 to nLevelIndex15, stored as
	/// separate int fields rather than an array.
	/// </summary>
	public class Item
	{
		public int id;
		public int nLevelIndex1;
		public int nLevelIndex2;
		public int nLevelIndex3;
		public int nLevelIndex4;
		public int nLevelIndex5;
		public int nLevelIndex6;
		public int nLevelIndex7;
		public int nLevelIndex8;
		public int nLevelIndex9;
		public int nLevelIndex10;
		public int nLevelIndex11;
		public int nLevelIndex12;
		public int nLevelIndex13;
		public int nLevelIndex14;
		public int nLevelIndex15;
		/// <summary>
		/// The item and card fields come after all fifteen level slots.
		/// </summary>
		public string strItemName;
		public int nCardID;
		public int nTypeIndex;
		public int nNeedItemNum;
	}
}
