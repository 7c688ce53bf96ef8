/// <summary>
/// Task groups of the campaign levels (nTaskGroupID).
/// </summary>
public enum LevelGroupType
{
    LGT_NORMAL = 1,
    LGT_HERO = 2,
}
