/// <summary>
/// Kinds of cross-server guild war feed entries (op_type).
/// </summary>
public enum EBattleFeedType
{
    EBFT_START_FINGHT = 1,
    EBFT_FINISH_FINGHT = 2,
    EBFT_BUILD_UPDATE = 3,
    EBFT_BUILD_WIN_LOST = 4,
    EBFT_KILL_STREAK = 5,
}
