/// <summary>
/// Kinds of nation-war event messages.
/// </summary>
public enum EPM_Type
{
    EPM_NotUsedType = 0,
    EPM_Die = 1,
    EPM_Choice = 2,
}
