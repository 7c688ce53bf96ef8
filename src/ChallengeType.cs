/// <summary>
/// Challenge kinds: the awakening boss challenge and the others.
/// </summary>
public enum ChallengeType
{
    CT_BossDuoTian = 0,
    CT_BossJueXing = 1,
}
