/// <summary>
/// A question waiting in SYSInfoSystem's confirm queue: its text, the value it is about (a team
/// id for a team invitation), and what the two answers do.
/// </summary>
public class ConfirmAskInfo
{
    public string m_strNotice = string.Empty;
    public int m_nParam1 = 0;
    public UIMessageBoxConfirm.OnConfirm m_fConfirm = null;
    public UIMessageBoxConfirm.OnCancel m_fRefuse = null;
}
