/// <summary>
/// Browse states run 0 to 2: BS_Default, BS_Decompose and BS_Core.
/// </summary>
public enum EBrowseState
{
	BS_Default,
	BS_Decompose,
	BS_Core
}
