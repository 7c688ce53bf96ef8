/// <summary>
/// The rows of CSV/CSVCupCountryEvent, keyed by their first column (id).
/// </summary>
public class CSVCupCountryEvent : CSVTable<CSVCupCountryEvent, CSVCupCountryEvent.Item>
{
	public class Item
	{
		public int id;
		public int[] nStartTime;
		public int nDurationTime;
		public string strTitle;
		public string strMessage;
		public int[] arrRewards;
		public int nEventType;
	}

	/// <summary>
	/// The kind of the event. False when no row has this id.
	/// </summary>
	public bool GetEventType(int id, out int nType)
	{
		nType = 0;
		return ReadItem(id, kItem => kItem.nEventType, ref nType);
	}
}
