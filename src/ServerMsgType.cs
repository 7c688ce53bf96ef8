/// <summary>
/// Message numbers the yellow-turban battle and guild ranking handlers register for (ProtocolType numbers).
/// </summary>
public enum ServerMsgType
{
    SMT_ACTIVITY_YELLOWBATTLE_SCYELLOWBATTLEACTIVITYINFO = (int)ProtocolType.SC_YELLOWBATTLE_ACTIVITYINFO,
    SMT_ACTIVITY_YELLOWBATTLE_SCYELLOWBATTLEPLAYERINFO = (int)ProtocolType.SC_YELLOWBATTLE_PLAYERINFO,
    SMT_ACTIVITY_YELLOWBATTLE_SCYELLOWBATTLENOTICE = (int)ProtocolType.SC_YELLOWBATTLE_NOTICE,
    SMT_GUILD_HUANGJINRANKING = (int)ProtocolType.SC_GUILD_HUANGJIN_RANKING,
    SMT_ACTIVITY = (int)ProtocolType.CS_ACTIVITY_EVENT,
}
