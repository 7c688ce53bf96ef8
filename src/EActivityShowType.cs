/// <summary>
/// Where an activity shows: nowhere, in the activity screen, or as a campaign.
/// </summary>
public enum EActivityShowType
{
    EAST_None = 0,
    EAST_HuoDong = 1,
    EAST_ZhengTao = 2,
}
