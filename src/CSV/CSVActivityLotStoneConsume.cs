/// <summary>
/// The rows of CSV/CSVActivityLotStoneConsume, keyed by their first column (id).
/// </summary>
public class CSVActivityLotStoneConsume : CSVTable<CSVActivityLotStoneConsume, CSVActivityLotStoneConsume.Item>
{
	public class Item
	{
		public int nNum;
		public int nParam1;
		public int nParam3;
	}
}
