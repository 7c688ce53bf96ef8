using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One face for the guild war battle scene (GuildBattleLevel, GuildBattleWarrior, UIGuildWar...)
/// over the two wars fought on it: the guild war (SYSGuildBattleSystem) while isInGuildBattle is
/// set, the cross-server guild war (SYSGlobalBattleSystem) otherwise. Both wars use the same map,
/// so the roads and places always come from SYSGlobalBattleSystem, which built them. The scene's
/// own state (selected city, the fight under way, the deploy notice) is kept here.
/// </summary>
public class SYSGuildAndGlobleInterface : Singleton<SYSGuildAndGlobleInterface>
{
    public static float ms_fPathRate = SYSGlobalBattleSystem.ms_fPathRate;
    public static int ms_nFocusCount = SYSGlobalBattleSystem.ms_nFocusCount;

    public bool isInGuildBattle = false;   // true: 联盟战, false: 跨服联盟战
    public bool m_bFighting = false;       // 正在打一场遭遇战
    public string m_sDefeatEnemy = string.Empty;
    public int m_iCityID = 0;              // 选中的城池

    public SYSGuildAndGlobleInterface()
    {
    }

    private SYSGuildBattleSystem Guild
    {
        get { return Singleton<SYSGuildBattleSystem>.Instance(); }
    }

    private SYSGlobalBattleSystem Global
    {
        get { return Singleton<SYSGlobalBattleSystem>.Instance(); }
    }

    /// <summary>
    /// The view the scene is asked to show (normal, global, detail).
    /// </summary>
    public EViewType m_eCurrentView
    {
        get { return isInGuildBattle ? Guild.m_eCurrentView : Global.m_eCurrentView; }
        set
        {
            if (isInGuildBattle)
            {
                Guild.m_eCurrentView = value;
            }
            else
            {
                Global.m_eCurrentView = value;
            }
        }
    }

    /// <summary>
    /// Set once the player has taken a building in the deploy stage.
    /// </summary>
    public bool m_bStageDeploy
    {
        get { return GetStageFlag(EBattleSytem.EVT_None) == (uint)EStageType.EST_Bidding && GetMyCityID() != 0; }
    }

    /// <summary>
    /// The stage of the war eSystem names (EVT_None: the war on the scene); 1 deploy, 2 fight.
    /// </summary>
    public uint GetStageFlag(EBattleSytem eSystem)
    {
        bool bGuild = (eSystem == EBattleSytem.EVT_None) ? isInGuildBattle : (eSystem == EBattleSytem.EVT_Guild);
        return bGuild ? Guild.m_iStage : Global.m_iStage;
    }

    /// <summary>
    /// The battle scene is open (true) or closed.
    /// </summary>
    public void SetInBattleFlag(bool bInBattle)
    {
        if (isInGuildBattle)
        {
            Guild.m_bInBattle = bInBattle;
        }
        else
        {
            Global.m_bInBattle = bInBattle;
        }
    }

    /// <summary>
    /// The camera is moving (the opening shot), which holds the notices back.
    /// </summary>
    public void SetMoveFlag(bool bMove)
    {
        if (isInGuildBattle)
        {
            Guild.m_bMove = bMove;
        }
        else
        {
            Global.m_bMove = bMove;
        }
    }

    public bool GetMoveFlag()
    {
        return isInGuildBattle ? Guild.m_bMove : Global.m_bMove;
    }

    public EGuideState GetPreviewPath()
    {
        return isInGuildBattle ? Guild.m_ePreviewPath : Global.m_ePreviewPath;
    }

    public void SetPreviewPath(EGuideState eState)
    {
        if (isInGuildBattle)
        {
            Guild.m_ePreviewPath = eState;
        }
        else
        {
            Global.m_ePreviewPath = eState;
        }
    }

    public int GetBattleDirty()
    {
        return isInGuildBattle ? Guild.m_nBattleDirty : Global.m_nBattleDirty;
    }

    public void ClearNotice()
    {
        if (isInGuildBattle)
        {
            Guild.ClearNotice();
        }
        else
        {
            Global.ClearNotice();
        }
    }

    public string GetTitleNotice()
    {
        return isInGuildBattle ? Guild.GetTitleNotice() : Global.GetTitleNotice();
    }

    public List<uint> GetFocusCity()
    {
        return isInGuildBattle ? Guild.m_lFocusCity : Global.m_lFocusCity;
    }

    public T_SYSBuildingData GetBuildingData(int iCityID)
    {
        return isInGuildBattle ? Guild.GetBuildingData(iCityID) : Global.GetBuildingData(iCityID);
    }

    public T_BattleWarriorData GetWarriorData(int iID)
    {
        return isInGuildBattle ? Guild.GetWarriorData(iID) : Global.GetWarriorData(iID);
    }

    public Dictionary<int, T_BattleWarriorData> GetWarriorDataList()
    {
        return isInGuildBattle ? Guild.m_kWarriors : Global.m_kWarriors;
    }

    public PlayerInfo GetPlayer(int id)
    {
        return isInGuildBattle ? Guild.GetPlayer(id) : Global.GetPlayer(id);
    }

    public uint GetMyCityID()
    {
        return isInGuildBattle ? Guild.m_iMyCityID : Global.m_iMyCityID;
    }

    /// <summary>
    /// The player's guild (the room in the cross-server war).
    /// </summary>
    public uint GetMyTeamID()
    {
        return isInGuildBattle ? Guild.m_iMyGuildID : Global.m_iMyTeamID;
    }

    public uint GetIDRed()
    {
        return isInGuildBattle ? Guild.m_iGuildIDRed : Global.m_iTeamIDRed;
    }

    /// <summary>
    /// The winner; 0 while the battle goes on.
    /// </summary>
    public uint GetIDWin()
    {
        return isInGuildBattle ? Guild.m_iGuildIDWin : Global.m_iTeamIDWin;
    }

    public bool GetJoin()
    {
        return isInGuildBattle ? Guild.GetJoin() : Global.GetJoin();
    }

    public EGuildType GetMySide()
    {
        return isInGuildBattle ? Guild.GetMySide() : Global.GetMySide();
    }

    /// <summary>
    /// The side whose buildings the player may take in the deploy stage: the player's own.
    /// </summary>
    public EGuildType GetGuildType()
    {
        return GetMySide();
    }

    public uint GetTired()
    {
        return isInGuildBattle ? Guild.m_iTired : Global.m_iTired;
    }

    public int GetTitleID()
    {
        return isInGuildBattle ? Guild.GetTitleID() : Global.m_iGlobalTitle;
    }

    /// <summary>
    /// What beating an enemy of this many fatigue layers adds: contribution in the guild war,
    /// honour in the cross-server war.
    /// </summary>
    public int GetExtraReward(int iTired)
    {
        if (isInGuildBattle)
        {
            return Guild.GetExtraReward(iTired);
        }
        CSVGlobalWarReward.Item item = CSVGlobalWarReward.Instance().GetItem(iTired);
        if (item != null)
        {
            return item.nExtraReward;
        }
        return 0;
    }

    public PathData GetPath(int iSrcID, int iDstID)
    {
        return Global.GetPath(iSrcID, iDstID);
    }

    public Vector3 GetPlacePos(int iPlace)
    {
        return Global.GetPlacePos(iPlace);
    }

    public BattlePair GetBattlePos(int iFrom, int iTo, int iID)
    {
        return Global.GetBattlePos(iFrom, iTo, iID);
    }

    public void OnReqKillList(uint nTeamIdA, uint nTeamIdB, uint nRound)
    {
        if (isInGuildBattle)
        {
            Guild.OnReqKillList(nTeamIdA, nTeamIdB, nRound);
        }
        else
        {
            Global.OnReqKillList(nTeamIdA, nTeamIdB, nRound);
        }
    }

    /// <summary>
    /// Puts a player out of a building (deploy stage).
    /// </summary>
    public void ReqBattleWarActKick(uint nPlayerID, uint nBuildingID)
    {
        _ReqWarAct(EWarActionType.EWAT_KICK, nPlayerID, nBuildingID);
    }

    /// <summary>
    /// Asks for the players of a building.
    /// </summary>
    public void ReqGuildWarAct(int iBuildingID)
    {
        _ReqWarAct(EWarActionType.EWAT_BUILDING_PLAYERS, 0, (uint)iBuildingID);
    }

    private void _ReqWarAct(EWarActionType eType, uint nPlayerID, uint nBuildingID)
    {
        if (isInGuildBattle)
        {
            Guild.ReqWarAct(eType, nPlayerID, nBuildingID);
            return;
        }
        sanguoprotocol.CSReqGlobalWarAct msg = new sanguoprotocol.CSReqGlobalWarAct();
        msg.act_type = (uint)eType;
        msg.player_id = nPlayerID;
        msg.building_id = nBuildingID;
        msg.room_id = Global.m_iMyTeamID;
        Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_REQ_GLOBAL_WAR_ACT);
    }
}
