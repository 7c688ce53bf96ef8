/// <summary>
/// The rows of CSV/CSVFixedCardSoul, keyed by their first column (id).
/// </summary>
public class CSVFixedCardSoul : CSVTable<CSVFixedCardSoul, CSVFixedCardSoul.Item>
{
	public class Item
	{
		public int fixedCardSoul;
		public int nfixedBlood;
	}
}
