/// <summary>
/// Internal friend events are numbered 0 to 4, with EFE_CountNotEnough first and EFE_Success at 1.
/// </summary>
internal enum EFriendEvent
{
	EFE_CountNotEnough,
	EFE_Success,
	EFE_PlayerNotOnLine,
	EFE_NotFriend,
	EFE_NoFriendValue
}
