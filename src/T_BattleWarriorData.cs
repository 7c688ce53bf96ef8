using UnityEngine;

/// <summary>
/// One player's warrior in the cross-server guild war as the server last reported it (its state,
/// the buildings it moves between, its target and the time its move or fight ends), with the
/// places the guild battle scene shows it at.
/// </summary>
public class T_BattleWarriorData
{
    public int m_iID;
    public int m_iGuildID;
    public string m_strName = string.Empty;
    public int m_iLevel;
    public int m_iFighting;
    public EGuildType m_eGroup = EGuildType.EGT_RED;
    public int m_iState;
    public int m_iFromBuilding;
    public int m_iToBuilding;
    public int m_iTargetID;
    public bool m_bDead;
    /// <summary>
    /// Seconds left of the current move or fight when the state came in.
    /// </summary>
    public float m_fLeftTime;
    /// <summary>
    /// Game time at which the current move or fight ends.
    /// </summary>
    public float m_fEndTime;
    public Vector3 m_v3Position = Vector3.zero;
    public Vector3 m_v3FightPosition = Vector3.zero;

    public void SetData(sanguoprotocol.GlobalWarPlayerState rData)
    {
        int iOldState = m_iState;
        int iOldFrom = m_iFromBuilding;
        int iOldTo = m_iToBuilding;

        m_iID = (int)rData.player_id;
        m_iGuildID = (int)rData.room_id;
        m_strName = rData.name;
        m_iLevel = (int)rData.level;
        m_iFighting = (int)rData.fighting;
        m_iState = (int)rData.state;
        m_iFromBuilding = (int)rData.from_building_id;
        m_iToBuilding = (int)rData.to_building_id;
        m_iTargetID = (int)rData.target_id;
        m_bDead = rData.state == (uint)EWarPlayerStateType.EWPST_KICKED;
        m_fLeftTime = rData.left_time;
        m_fEndTime = Time.time + m_fLeftTime;

        SYSGlobalBattleSystem kWar = Singleton<SYSGlobalBattleSystem>.Instance();
        m_eGroup = (rData.room_id == kWar.m_iTeamIDBlue && kWar.m_iTeamIDBlue != 0) ? EGuildType.EGT_BLUE : EGuildType.EGT_RED;

        // a fight takes place at one of the spots between the two buildings: the attacker (coming
        // from elsewhere) stands on the attack side, a defender on the defence side
        bool bFighting = m_iState == (int)EWarPlayerStateType.EWPST_FIGHTING || m_iState == (int)EWarPlayerStateType.EWPST_FIGHTING_CITY;
        if (bFighting && (m_iState != iOldState || m_iFromBuilding != iOldFrom || m_iToBuilding != iOldTo || m_v3FightPosition == Vector3.zero))
        {
            BattlePair kPair = Singleton<SYSGuildAndGlobleInterface>.Instance().GetBattlePos(m_iFromBuilding, m_iToBuilding, 0);
            if (kPair != null)
            {
                m_v3FightPosition = m_iFromBuilding != m_iToBuilding ? kPair.attack : kPair.defence;
            }
        }
    }
}
