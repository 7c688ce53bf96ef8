/// <summary>
/// A reward the player earned in a guild war, waiting to be shown: the kind of feed it came from,
/// the contribution before it, its value, and the kills it counts.
/// </summary>
public class T_RewardFeedData
{
    public uint feedType;
    public uint round_contribute;
    public uint reward_value;
    public uint kill_num;
    public uint kill_streak_num;
}
