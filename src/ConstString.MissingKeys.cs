/// <summary>
/// Keys the code reads that the other pieces do not declare.
/// </summary>
public static partial class ConstString
{
    public static string UI_CupCountryEvent_Msg_01 { get { return Lan("UI_CupCountryEvent_Msg_01"); } }
}
