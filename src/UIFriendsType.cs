/// <summary>
/// The two friend lists of the Kakao ranking: the platform's friends and the friends made in the
/// game.
/// </summary>
public enum UIFriendsType
{
    UIKK_SDKFriends,
    UIKK_GameFriends,
}
