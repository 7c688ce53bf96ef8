/*
 * Tracks level-progress reward statuses and builds two level-related broadcast texts. Init
 * registers two event handlers and two broadcast parsers. OnStatusChange writes a single status
 * change into the stored PlayerData asset, bumps its dirty counter and records the change. Update
 * compares that counter with its cached value and refreshes its status list when it changes, so
 * GetStatusByID reflects a change only after the next Update. UI code polls GetDirtyFlag and the
 * latest id and status, then calls ResetDirtyFlag.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;
using ProtoBuf;
using ProtoBuf.Meta;

public class SYSLevelSystem : Singleton<SYSLevelSystem>
{
    public void Init()
    {
        MessageDispatcher.Instance().RegeditEventFunc((int)ProtocolType.SC_LEVEL_STATUS_CHANGE, OnStatusChange);
        MessageDispatcher.Instance().RegeditEventFunc((int)ProtocolType.CS_SHOP_ITEM_PURCHESE, OnShopEvent);

        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc((int)EBroadcastCode.EBC_ADVANCE_LEVEL_BAOJI, LevelParser);
        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc((int)EBroadcastCode.EBC_LEVEL_BOSS_FIGHT, ChallengeParser);
    }

    public bool LevelParser(int nBroadcastID, List<string> strParam, List<int> intParam, out string strOutput)
    {
        strOutput = null;

        // Accepts only its own broadcast code with exactly one string (role name) and one int
        // (map).
        if (nBroadcastID != (int)EBroadcastCode.EBC_ADVANCE_LEVEL_BAOJI) { return false; }
        if (strParam.Count != 1) { return false; }
        if (intParam.Count != 1) { return false; }

        int nMap = intParam[0];
        string strRoleName = strParam[0];

        string strFormatter = UTF8String.BroadcastFormatter(EBroadcastType.EB_Level);

        foreach (KeyValuePair<int, CSVLevel.Item> it in CSVLevel.Instance().m_kItems)
        {
            // Uses the first level row on the map; a task group other than normal or hero rejects
            // the broadcast. When no row matches the map, it still returns true with strOutput
            // left null.
            if (it.Value.nMap == nMap)
            {
                string strCategory = null;
                if (it.Value.nTaskGroupID == (int)LevelGroupType.LGT_NORMAL)
                {
                    strCategory = ConstString.LevelNormal;
                }
                else if (it.Value.nTaskGroupID == (int)LevelGroupType.LGT_HERO)
                {
                    strCategory = ConstString.LevelHero;
                }
                else
                {
                    return false;
                }

                strOutput = string.Format(strFormatter, strRoleName, it.Value.strChapterID, strCategory);
                break;
            }
        }

        return true;
    }

    public bool ChallengeParser(int nBroadcastID, List<string> strParam, List<int> intParam, out string strOutput)
    {
        strOutput = null;

        if (nBroadcastID != (int)EBroadcastCode.EBC_LEVEL_BOSS_FIGHT) { return false; }
        if (strParam.Count != 1) { return false; }
        if (intParam.Count != 1) { return false; }

        int nBossId = intParam[0];
        string strRoleName = strParam[0];
        string strFormatter = UTF8String.BroadcastFormatter(EBroadcastType.EB_Challenge);

        // The text comes from two lookups, boss row to its nSubLevel5 level; a missing row at
        // either step returns false.
        CSVLevelBossBattle.Item csvBoss = CSVLevelBossBattle.Instance().GetItem(nBossId);
        if (csvBoss == null) { return false; }

        CSVLevel.Item csvLevel = CSVLevel.Instance().GetItem(csvBoss.nSubLevel5);
        if (csvLevel == null) { return false; }

        strOutput = string.Format(strFormatter, strRoleName, csvLevel.strSectionName);
        return true;
    }

    /// <summary>
    /// Set by OnStatusChange and cleared only by ResetDirtyFlag.
    /// </summary>
    private bool m_bDirtyFlag = false;

    /// <summary>
    /// The last PlayerData dirty counter that Update synced from; the starting -1 forces a
    /// comparison on the first Update.
    /// </summary>
    private int m_nDirtyFlag = -1;

    /// <summary>
    /// The id and status of the latest change; -1 means none since the last reset.
    /// </summary>
    private int m_nID = -1;

    private int m_nStatus = -1;

    private List<int> m_lnStatus = new List<int>();

    public void Update() 
    {
        // When the asset is missing, m_nDirtyFlag stays unchanged, so the next Update tries again
        // while the cache stays null.
        if(m_nDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TuituReward))
        {
            m_lnStatus = null;
            SCTuituRewardAsset second = PlayerData.Instance().GetDataObject<SCTuituRewardAsset>(DataTypeIndex.DTI_TuituReward);
            if (second == null) 
            {
                return;
            }
 
            m_lnStatus = second.status;
            m_nDirtyFlag  =  PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TuituReward);
        }
    }

    public void Exit()
    {
        MessageDispatcher.Instance().UnRegeditEventFunc((int)ProtocolType.SC_LEVEL_STATUS_CHANGE, OnStatusChange);
        MessageDispatcher.Instance().UnRegeditEventFunc((int)ProtocolType.CS_SHOP_ITEM_PURCHESE, OnShopEvent);
    }

    public bool GetDirtyFlag()
    {
        return m_bDirtyFlag;
    }

    public void ResetDirtyFlag()
    {
        if (m_bDirtyFlag)
        {
            m_bDirtyFlag = false;
        }

        // The latest id and status are reset every time, even when the flag was already clear.
        m_nID = -1;
        m_nStatus = -1;
    }

    public int GetLatestChangedID()
    {
        return m_nID;
    }

    public int GetLatestChangedStatus()
    {
        return m_nStatus;
    }

    public int GetStatusByID(int id)
    {
        // Returns -1 when the cache is null or id is out of range.
        if (m_lnStatus != null && id >= 0 && id < m_lnStatus.Count)
        {
            return m_lnStatus[id];
        }

        return -1;
    }

    private void OnStatusChange()
    {
        SCTuituRewardAsset st = PlayerData.Instance().GetDataObject<SCTuituRewardAsset>(DataTypeIndex.DTI_TuituReward);

        if (st == null)
        {
            return;
        }
 
        GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        if (gameEvent.eventtype != (int)ProtocolType.SC_LEVEL_STATUS_CHANGE)
        {
            return;
        }

        // Expects exactly two ints, [id, status], with id within the stored status list.
        if (gameEvent.intparam.Count != 2 || gameEvent.intparam[0] >= st.status.Count)
        {
            return;
        }

        int id = gameEvent.intparam[0];
        int status = gameEvent.intparam[1];

        st.status[id] = status;
        PlayerData.Instance().SetDataObject(DataTypeIndex.DTI_TuituReward, st);
        // Raising the counter makes the next Update reload m_lnStatus from the asset.
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_TuituReward);

        m_nID = id;
        m_nStatus = status;
        m_bDirtyFlag = true;
    }

    private void OnShopEvent()
    {
        GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        if (gameEvent.eventtype != (int)ProtocolType.CS_SHOP_ITEM_PURCHESE)
        {
            return;
        }

        // The first int is the goods id, which is forwarded to MN_ClearMoneyState listeners.
        int nGoodsID = gameEvent.intparam[0];

        //重置元宝购买状态
        MessageHelper.Broadcast(MessageName.MN_ClearMoneyState, nGoodsID);
    }

    /// <summary>
    /// 得到关卡NPC战力
    /// </summary>
    /// <param name="iLevel">关卡ID</param>
    public int GetLevelNPCZhanli(int iLevel)
    {
        CSVLevel.Item itemLevel = CSVLevel.Instance().GetItem(iLevel);
        if (itemLevel == null)
        {
            return 0;
        }

        int zhanli = 0;

        CSVLevelWarriors.Item itemWarrior = null;

        itemWarrior = CSVLevelWarriors.Instance().GetItem(itemLevel.nWarrior0);
        if (itemWarrior != null)
        {
            // The cast truncates the sum before doubling. For example, 10.6 + 20.2 + 30.5 = 61.3
            // becomes 61, which doubles to 122. Missing warrior rows add nothing, and a missing
            // level returns 0.
            zhanli += (int)(itemWarrior.fForce + itemWarrior.fIntelligence + itemWarrior.fTroops) * 2;
        }

        itemWarrior = CSVLevelWarriors.Instance().GetItem(itemLevel.nWarrior1);
        if (itemWarrior != null)
        {
            zhanli += (int)(itemWarrior.fForce + itemWarrior.fIntelligence + itemWarrior.fTroops) * 2;
        }

        itemWarrior = CSVLevelWarriors.Instance().GetItem(itemLevel.nWarrior2);
        if (itemWarrior != null)
        {
            zhanli += (int)(itemWarrior.fForce + itemWarrior.fIntelligence + itemWarrior.fTroops) * 2;
        }

        itemWarrior = CSVLevelWarriors.Instance().GetItem(itemLevel.nWarrior3);
        if (itemWarrior != null)
        {
            zhanli += (int)(itemWarrior.fForce + itemWarrior.fIntelligence + itemWarrior.fTroops) * 2;
        }

        itemWarrior = CSVLevelWarriors.Instance().GetItem(itemLevel.nWarrior4);
        if (itemWarrior != null)
        {
            zhanli += (int)(itemWarrior.fForce + itemWarrior.fIntelligence + itemWarrior.fTroops) * 2;
        }

        return zhanli;
    }
}
