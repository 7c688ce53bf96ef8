/// <summary>
/// Magic weapon attributes an enhancement raises (1 on, as the enhancement table's columns).
/// </summary>
public enum WeaponEnhanceType
{
    WeaponEnhanceType_WuLi = 1,
    WeaponEnhanceType_ZhiLi = 2,
    WeaponEnhanceType_BingLi = 3,
}
