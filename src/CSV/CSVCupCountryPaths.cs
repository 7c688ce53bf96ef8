/// <summary>
/// The rows of CSV/CSVCupCountryPaths, keyed by their first column (id).
/// </summary>
public class CSVCupCountryPaths : CSVTable<CSVCupCountryPaths, CSVCupCountryPaths.Item>
{
	/// <summary>
	/// One route between two cities, nFromCity to nTarCity, with twenty-five string slots, strPath1
	/// to strPath25.
	/// </summary>
	public class Item
	{
		public int nFromCity;
		public int nTarCity;
		/// <summary>
		/// The slots are separate fields, not an array, so a caller that reads a whole route has to
		/// name strPath1 through strPath25 one by one.
		/// </summary>
		public string strPath1;
		public string strPath2;
		public string strPath3;
		public string strPath4;
		public string strPath5;
		public string strPath6;
		public string strPath7;
		public string strPath8;
		public string strPath9;
		public string strPath10;
		public string strPath11;
		public string strPath12;
		public string strPath13;
		public string strPath14;
		public string strPath15;
		public string strPath16;
		public string strPath17;
		public string strPath18;
		public string strPath19;
		public string strPath20;
		public string strPath21;
		public string strPath22;
		public string strPath23;
		public string strPath24;
		public string strPath25;
	}
}
