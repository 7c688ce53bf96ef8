/// <summary>
/// The five challenge level kinds (SYSChallengeSystem.MAX_LEVEL_TYPE).
/// </summary>
public enum ChallengeLevelType
{
    CLT_Yong = 0,
    CLT_Zhi = 1,
    CLT_Li = 2,
    CLT_Ti = 3,
    CLT_Xin = 4,
}
