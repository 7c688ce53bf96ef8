/// <summary>
/// Panel of the cumulative gift packages (bought over time, each step its own package) of one gift type: the type's banner and one UIGiftType1Item row per
/// package; it refreshes on MN_Gift_Refresh while shown. It lists its packages as UIGiftType1 does.
/// </summary>
public class UIGiftType2 : UIGiftType1
{
}
