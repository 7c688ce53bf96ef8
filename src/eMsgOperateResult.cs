/// <summary>
/// Message numbers the friend screen waits for (ProtocolType numbers).
/// </summary>
public enum eMsgOperateResult
{
    OR_RemotePlayerDetailed = (int)ProtocolType.SC_REMOTEPLAYER_DETAILEDINFO,
}
