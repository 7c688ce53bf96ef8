/// <summary>
/// Guide ids as PlayerData.IsGuideFinish and the guide take them (GUIDE_TYPE numbers).
/// </summary>
public enum EGuideType
{
    GT_Troop = (int)GUIDE_TYPE.GT_BUDUI,
    GT_Weapon = (int)GUIDE_TYPE.GT_WEAPON,
}
