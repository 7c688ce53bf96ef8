using System.Collections.Generic;
using sanguoprotocol;

/// <summary>
/// The players standing in one guild war building, as the server sent them when the building was
/// looked at.
/// </summary>
public class T_SCViewBuilding
{
    public uint m_iBuildingID;
    public List<GlobalWarPlayerState> m_kPlayers = new List<GlobalWarPlayerState>();

    public T_SCViewBuilding(SCGlobalWarViewBuilding kMsg)
    {
        if (null == kMsg)
        {
            return;
        }
        if (null != kMsg.building_state)
        {
            m_iBuildingID = kMsg.building_state.building_id;
        }
        if (null != kMsg.players)
        {
            m_kPlayers.AddRange(kMsg.players);
        }
    }
}
