/// <summary>
/// The rows of CSV/CSVGuildDonation, keyed by their first column (id).
/// </summary>
public class CSVGuildDonation : CSVTable<CSVGuildDonation, CSVGuildDonation.Item>
{
	public class Item
	{
	}
}
