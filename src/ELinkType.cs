/// <summary>
/// Bits of a campaign level's links to its neighbours.
/// </summary>
public enum ELinkType
{
    ELT_TOP = 1,
    ELT_BOTTOM = 2,
    ELT_LEFT = 4,
    ELT_RIGHT = 8,
}
