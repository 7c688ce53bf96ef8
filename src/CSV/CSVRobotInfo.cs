/// <summary>
/// The rows of CSV/CSVRobotInfo, keyed by their first column (id).
/// </summary>
public class CSVRobotInfo : CSVTable<CSVRobotInfo, CSVRobotInfo.Item>
{
	public class Item
	{
	}
}
