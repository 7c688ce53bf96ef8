/// <summary>
/// The rows of CSV/CSVChangeObject, keyed by their first column (id).
/// </summary>
public class CSVChangeObject : CSVTable<CSVChangeObject, CSVChangeObject.Item>
{
	public class Item
	{
		public int sceneID;
		public int beginYear;
		public int beginMonth;
		public int beginDay;
		public int beginHour;
		public int beginMinute;
		public int beginSecond;
		public int endYear;
		public int endMonth;
		public int endDay;
		public int endHour;
		public int endMinute;
		public int endSecond;
		public string prefabName;
		public int loadType;
		public int transformType;
		public string transform;
		public string gameObjectName;
	}
}
