/// <summary>
/// Titles in a nation-war legion.
/// </summary>
public enum EMemberTitle
{
    EMEMBER = 0,
    ECOLEADER = 1,
    EGULEADER = 2,
}
