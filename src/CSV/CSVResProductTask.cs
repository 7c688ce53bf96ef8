/// <summary>
/// The rows of CSV/CSVResProductTask, keyed by their first column (id).
/// </summary>
public class CSVResProductTask : CSVTable<CSVResProductTask, CSVResProductTask.Item>
{
	/// <summary>
	/// One row as plain fields; the twenty conditions are separate fields rather than an array, so
	/// code reaches each by its own name and can't loop over them.
	/// </summary>
	public class Item
	{
		public int nQuality;
		public int nCond1;
		public int nCond2;
		public int nCond3;
		public int nCond4;
		public int nCond5;
		public int nCond6;
		public int nCond7;
		public int nCond8;
		public int nCond9;
		public int nCond10;
		public int nCond11;
		public int nCond12;
		public int nCond13;
		public int nCond14;
		public int nCond15;
		public int nCond16;
		public int nCond17;
		public int nCond18;
		public int nCond19;
		public int nCond20;
		public int nLastTime;
	}
}
