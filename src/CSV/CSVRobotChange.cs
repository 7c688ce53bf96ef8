/// <summary>
/// The rows of CSV/CSVRobotChange, keyed by their first column (id).
/// </summary>
public class CSVRobotChange : CSVTable<CSVRobotChange, CSVRobotChange.Item>
{
	public class Item
	{
	}
}
