/// <summary>
/// The rows of CSV/CSVMailAttachment, keyed by their first column (id).
/// </summary>
public class CSVMailAttachment : CSVTable<CSVMailAttachment, CSVMailAttachment.Item>
{
	public class Item
	{
		public int nType;
		public int nGoodsType;
		public int nGoodsCount;
		public string sParam;
	}
}
