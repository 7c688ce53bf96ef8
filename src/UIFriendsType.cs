/// <summary>
/// Which friends the platform ranking screen lists: the platform's (SDK) friends or the game's.
/// </summary>
public enum UIFriendsType
{
    UIKK_SDKFriends = 0,
    UIKK_GameFriends = 1,
}
