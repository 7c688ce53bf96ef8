/// <summary>
/// Panel counts are EPN_One 1 and EPN_Two 2, so 0 names neither.
/// </summary>
public enum EPanelNum
{
	EPN_One = 1,
	EPN_Two
}
