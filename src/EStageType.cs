/// <summary>
/// Stages of the cross-server guild war (stage_idx).
/// </summary>
public enum EStageType
{
    EST_Bidding = 1,
    EST_Fight = 2,
}
