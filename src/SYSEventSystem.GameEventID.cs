/// <summary>
/// The event numbers SYSEventSystem's callers send: each is the ProtocolType number the event
/// goes out as.
/// </summary>
partial class SYSEventSystem
{
    public class GameEventID
    {
        public const int FriendChallenge_KK = (int)ProtocolType.CS_CHALL_FRIEND_KK;
    }

    public enum ROLE_EVENT_ID
    {
        ROLE_EVENT_ID_BATTLE_REQUEST = (int)ProtocolType.CS_REQ_REPEAT_BATTLE,
        ROLE_EVENT_ID_BUY_REPEAT_COUNT = (int)ProtocolType.CS_REQ_ADD_REPEAT_BATTLE_COUNT,
    }
}
