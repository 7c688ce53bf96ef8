/// <summary>
/// Panel of the everyday gift packages (one buy a day each) of one gift type: the type's banner and one UIGiftType1Item row per
/// package; it refreshes on MN_Gift_Refresh while shown. It lists its packages as UIGiftType1 does.
/// </summary>
public class UIGiftType3 : UIGiftType1
{
}
