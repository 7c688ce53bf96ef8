/// <summary>
/// 战斗动作类
/// </summary>
public class CupCountryAction
{
    public CCTroopStateType m_actionState;
    public int m_warriorIndex;

    /// <summary>
    /// Eight raw integers copied from one popped battle event. Their meaning depends on
    /// m_actionState, and actions created locally leave them at 0.
    /// </summary>
    public int m_detailParam1;
    public int m_detailParam2;
    public int m_detailParam3;
    public int m_detailParam4;
    public int m_detailParam5;
    public int m_detailParam6;
    public int m_detailParam7;
    public int m_detailParam8;
};
