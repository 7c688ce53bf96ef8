/// <summary>
/// The rows of CSV/CSVMail, keyed by their first column (id).
/// </summary>
public class CSVMail : CSVTable<CSVMail, CSVMail.Item>
{
	public class Item
	{
		public int nAttachmentType;
		public int nAttachmentCount;
		public string strSendName;
		public string strTitle;
		public string strText;
	}
}
