/// <summary>
/// Follower passive skills that act for the whole battle.
/// </summary>
public enum ECardPassiveSkill
{
    ECPS_ChongFan = 1,
    ECPS_ChengQing,
    ECPS_KuangHong,
    ECPS_JueJing,
    ECPS_ZhiLiao,
    ECPS_ChongLiao,
    ECPS_KuangCao,
    ECPS_YouKe,
    ECPS_NiMing,
    ECPS_HuanZhu,
}
