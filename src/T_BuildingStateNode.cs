using sanguoprotocol;

/// <summary>
/// The state of one guild war building as the server last sent it: owner, the guilds (or rooms)
/// holding its red and blue slots with their player counts, its state (2: being conquered), and
/// the share of the conquest left at the server time m_iConquereTime with how fast it falls.
/// </summary>
public class T_BuildingStateNode
{
    public uint m_iBuildingID;
    public uint m_iOwnerID;
    public uint m_iIDRed;
    public uint m_iIDBlue;
    public int m_iPlayerCountRed;
    public int m_iPlayerCountBlue;
    public int m_iState;
    public uint m_iConquereTime;
    public float m_fConquereLeftPercent;
    public float m_fConquerePercentSpeed;

    public T_BuildingStateNode(GlobalWarBuildingState kState)
    {
        if (null == kState)
        {
            return;
        }
        m_iBuildingID = kState.building_id;
        m_iOwnerID = kState.owner_id;
        m_iIDRed = kState.room_id_red;
        m_iIDBlue = kState.room_id_blue;
        m_iPlayerCountRed = (int)kState.player_count_red;
        m_iPlayerCountBlue = (int)kState.player_count_blue;
        m_iState = (int)kState.state;
        m_iConquereTime = kState.conquere_time;
        m_fConquereLeftPercent = kState.conquere_left_percent;
        m_fConquerePercentSpeed = kState.conquere_percent_speed;
    }
}
