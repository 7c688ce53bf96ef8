/// <summary>
/// What a soldier tech reset is paid with.
/// </summary>
public enum TECH_CLEAN_TYPE
{
    TCT_MONEY = 1,
    TCT_CARDGHOST = 2,
}
