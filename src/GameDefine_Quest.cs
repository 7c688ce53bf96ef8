/// <summary>
/// Task display and trigger kinds, both numbered from 1, so zero names no member.
/// </summary>
public enum ETaskShowType
{
    ETST_Free = 1,
    ETST_Process,
    ETST_Finish
}

public enum ETrigerType
{
    TT_Time = 1,
    TT_Force,
    TT_Card,
    TT_Task
}
