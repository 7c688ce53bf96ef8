/// <summary>
/// The rows of CSV/CSVActivity, keyed by their first column (id).
/// </summary>
public class CSVActivity : CSVTable<CSVActivity, CSVActivity.Item>
{
	/// <summary>
	/// One activity row: besides id it holds eleven int parameters (nParam1 to nParam11) and five
	/// string parameters (strParam1 to strParam5).
	/// </summary>
	public class Item
	{
		public int id;
		public string strDefaultTimeDes;
		public string strParam2;
		public string strParam3;
		public string strParam4;
		public string strParam5;
		/// <summary>
		/// The fields are not in numeric order: nParam6 comes before nParam1, and strParam1 comes
		/// after strParam5.
		/// </summary>
		public int nParam6;
		public int nParam1;
		public int nParam2;
		public int nParam3;
		public int nParam4;
		public int nParam5;
		public int nType;
		public string strGBBasePic;
		public string strBtnText;
		public string strDefaultTitle;
		public string strTip;
		public string strParam1;
		public int nSortID;
		public int nParam7;
		public int nParam8;
		public int nParam9;
		public int nParam10;
		public int nParam11;
		public int nUIIndex;
		public int nZhanLiLimited;
		public string strMiniPic;
	}
}
