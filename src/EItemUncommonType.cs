/// <summary>
/// Values of CSVCard nUncommon: 2 follower fragment, 3 lord fragment, 6 holiday card.
/// </summary>
public enum EItemUncommonType
{
    IUT_2 = 2,
    IUT_3 = 3,
    IUT_6 = 6,
}
