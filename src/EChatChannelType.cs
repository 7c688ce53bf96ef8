/// <summary>
/// Chat channels as the chat screen keeps them; each is the channel type SYSChat gives its records (EChatMsgType).
/// </summary>
public enum EChatChannelType
{
    CCT_WORLD = (int)EChatMsgType.CMT_World,
    CCT_GROUP = (int)EChatMsgType.CMT_Group,
    CCT_LEAGUE = (int)EChatMsgType.CMT_Group,
    CCT_TEAM = (int)EChatMsgType.CMT_Team,
    CCT_COUNTRY = (int)EChatMsgType.CMT_Country,
    CCT_STRANGER = (int)EChatMsgType.CMT_Friend,
}
