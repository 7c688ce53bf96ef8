/// <summary>
/// Message numbers of the cross-server guild war, named as that system names them; each is the
/// ProtocolType number of the message.
/// </summary>
public class MessageID
{
    public const int MSG_CS_GLOBAL_WAR_PLAYER_RANKING = (int)ProtocolType.CS_REQ_GLOBAL_WAR_PLAYER_RANKING;
    public const int MSG_SC_GOBAL_WAR_PLAYER_RANKING = (int)ProtocolType.SC_GLOBAL_WAR_PLAYER_RANKING;
    public const int MSG_SC_GOBAL_WAR_BATTLE_FEED = (int)ProtocolType.SC_GLOBAL_WAR_BATTLE_FEED;
    public const int MSG_SC_GLOBAL_WAR_BATTLE_INFO = (int)ProtocolType.SC_NOTIFY_GLOBAL_WAR_FEED;
    public const int MSG_SC_GLOBAL_WAR_NOTIFY_BATTLE = (int)ProtocolType.SC_NOTIFY_GLOBAL_WAR_PLAYER_BATTLE;
    public const int MSG_SC_GLOBAL_WAR_NOTIFY_BATTLE_RLT = (int)ProtocolType.SC_NOTIFY_GLOBAL_WAR_BATTLE_RLT;
}
