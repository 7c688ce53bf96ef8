/// <summary>
/// Kinds of gift packages.
/// </summary>
public enum GIFTITEM_TYPE
{
    GIFITEM_TYPE_BASIC = 1,
    GIFTITEM_TYPE_CUM = 2,
    GIFITEM_TYPE_EVERYDAY = 3,
}
