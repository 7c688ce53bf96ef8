/// <summary>
/// Message numbers of the other players in view (ProtocolType numbers).
/// </summary>
public enum NetMsgType
{
    NMT_ViewPositionDiff = (int)ProtocolType.SC_POSITON_DIFFDATA,
    NMT_ViewPlayerAdd = (int)ProtocolType.SC_PLAYERVIEW_ADD,
    NMT_ViewPlayerRemove = (int)ProtocolType.SC_PLAYERVIEW_REMOVE,
}
