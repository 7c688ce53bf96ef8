/// <summary>
/// Numbers of the client's requests (sent as the frame type) and of the events the server pushes
/// (its eventtype) that the friend, player and arena screens use; the friend pushes are
/// sanguoprotocol.GameEventType's.
/// </summary>
public class GameEventType{
	// requests
	public const int AddFriend_Req = (int)ProtocolType.CS_FRIEND_REQ;
	public const int AddFriend_Ok_Req = (int)ProtocolType.CS_FRIEND_CONFIRM;
	public const int AddFriend_Cancel_Req = (int)ProtocolType.CS_REQ_REFUSE_FRIEND;
	public const int RemovedFriend_Req = (int)ProtocolType.CS_FRIEND_REMOVE;
	public const int DonateFriendValue_Req = (int)ProtocolType.CS_FRIEND_ADD_JUNLIN;
	public const int GetFriendInfo_Req = (int)ProtocolType.CS_FRIEND_REQ_INFO;
	public const int PlayerSkill_Req = (int)ProtocolType.CS_FRIEND_REQ_SKILL;
	public const int InviteFriend_Req = (int)ProtocolType.CS_FRIEND_REQ_PLAYERID;
	public const int CS_G_REMOTE_PLAYER_DETAILED_INFO = (int)ProtocolType.CS_REQ_REMOTEPLAYER_DETAILEDINFO;
	public const int RFETCH_ARENA_RANK = (int)ProtocolType.CS_ARENA_GET_TOTAL_RANK;
	public const int CharUIChangeNewName = (int)ProtocolType.CS_CHANGENAME_REQUEST;
	public const int CharUIChangeChallengeState = (int)ProtocolType.CS_CHALLENGE_TOGGLE;

	// events
	public const int GET_CASUAL_FIGHT_RESULT = (int)EGameEvent.GE_CASUALFIGHTRESULT;
	public const int Pub_InviteFriend_Rsp = (int)EGameEvent.GE_InviteFriend;
	/// <summary>
	/// Sent by the platform ranking: a friend the player picked for a fight, intparam[0] its id.
	/// </summary>
	public const int GET_HERO_NOTSENT = 152;
}
