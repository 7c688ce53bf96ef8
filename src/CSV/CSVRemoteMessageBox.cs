/// <summary>
/// The rows of CSV/CSVRemoteMessageBox, keyed by their first column (id).
/// </summary>
public class CSVRemoteMessageBox : CSVTable<CSVRemoteMessageBox, CSVRemoteMessageBox.Item>
{
	public class Item
	{
		public string strConctent;
	}
}
