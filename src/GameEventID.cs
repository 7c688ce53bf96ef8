/// <summary>
/// Numbers of the game events the client sends (SYSEventSystem.SendGameEvent sends the event as
/// the message of that ProtocolType number) and of the server's game events it listens for (the
/// order of EGameEvent).
/// </summary>
public class GameEventID
{
    // sent
    public const int ACTIVITY_ARENA_COMMAND = (int)ProtocolType.CS_ARENA_FIND_TARGET;
    // another opponent: the arena's change button waits for the opponent's info, as after a search
    public const int ACTIVITY_ARENA_EXCHANGE = (int)ProtocolType.CS_ARENA_FIND_TARGET;
    public const int ACTIVITY_ARENA_BATTLECOUNT = (int)ProtocolType.CS_ARENA_ADD_BATTLE_COUNT;
    public const int ACTIVITY_ARENA_BATTLELOG = (int)ProtocolType.SC_ARENA_BATTLE_RECORD;
    public const int EVENT_SC_GLOBAL_WAR_INFO = (int)ProtocolType.CS_REQ_GLOBAL_WAR_INFO;
    public const int EVENT_FACE_SHARE = (int)ProtocolType.CS_SHARE_GAME;
    public const int EVENT_FACE_INVITE = (int)ProtocolType.CS_INVITE_FRIEND;

    // received
    public const int ACTIVITY_GETARENABATTLEINFO = (int)ProtocolType.SC_ARENA_BATTLE_INFO;
    public const int EVENT_SC_GLOBAL_WAR_PLAYER_INFO = (int)EGameEvent.GE_GLOBAL_WAR_PLAYER_INFO;
    public const int CUPTEAM_PROTECTSELFCOMPLETED = (int)EGameEvent.GE_Cupteam_Chall_Miss;
}
