/// <summary>
/// Broadcast ids of the arena broadcasts.
/// </summary>
public enum EBroadcastText
{
    BROADCAST_ARENA_BATTLE_STREAKWIN = 5,
    BROADCAST_ARENA_ALL_STREAKWIN = 6,
    BROADCAST_ARENA_BATTLE_LEVELUP = 7,
    BROADCAST_ARENA_ALL_LEVELUP = 8,
}
