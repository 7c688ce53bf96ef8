/// <summary>
/// The rows of CSV/CSVTrainingWarriorInfo, keyed by their first column (id).
/// </summary>
public class CSVTrainingWarriorInfo : CSVTable<CSVTrainingWarriorInfo, CSVTrainingWarriorInfo.Item>
{
	public class Item
	{
		public int nWarriorType1;
		public int nWarriorType2;
		public int nBookType1;
		public int nBookType2;
		public int nBookType3;
		public int nBookType4;
		public int nBookType5;
	}
}
