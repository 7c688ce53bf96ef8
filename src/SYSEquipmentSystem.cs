/*
 * Stores the reward figures reported by equipment search and repeat events. A search result copies
 * the four reward ints and bumps m_iFinishDataVersionID so UI code can notice a finished search. A
 * repeat result copies the same ints and turns them into resource entries for the repeat-result
 * screen. Activity counts are read straight from the player's data.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

public class SYSEquipmentSystem : Singleton<SYSEquipmentSystem>
{
    /// <summary>
    /// Bumped on each accepted search result. m_iFinishShowVersionID is not changed here, so the
    /// reader has to bring it up to date.
    /// </summary>
    public int m_iFinishDataVersionID = 0;
    public int m_iFinishShowVersionID = 0;

    public int m_iRewardResType = 0;
    public int m_iRewardResNum = 0;
    public int m_iRewardTicketType = 0;
    public int m_iRewardTicketNum = 0;
    
    public int m_CurModeType;
    public void Init()
    {
        MessageDispatcher.Instance().RegeditEventFunc((int)MessageName.MN_Equipment_SearchResult, OnEventResult);
        MessageDispatcher.Instance().RegeditEventFunc((int)MessageName.MN_Equipment_RepeatRewardResult, OnRecRepeatEvent);
    }
    private void OnEventResult()
    {
        GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        // Events with fewer than four ints are ignored, and the previous reward values are kept.
        if (gameEvent.intparam.Count < 4)
        {
            return;
        }
        this.m_iRewardResType = gameEvent.intparam[0];
        this.m_iRewardResNum = gameEvent.intparam[1];
        this.m_iRewardTicketType = gameEvent.intparam[2];
        this.m_iRewardTicketNum = gameEvent.intparam[3];
        m_iFinishDataVersionID++;
    }

    /// <summary>
    /// Returns the count of the first entry with a matching activity id, or 0 when the data or the
    /// id is missing.
    /// </summary>
    public int GetEquipActivityCount(int iActivityID)
    {
        EquipmentActivityAsset pkActivityAsset = PlayerData.Instance().GetDataObject<EquipmentActivityAsset>(DataTypeIndex.DTI_EquipmentActivity);
        if (null == pkActivityAsset || null == pkActivityAsset.Data)
        {
            return 0;
        }
        for (int i = 0; i < pkActivityAsset.Data.Count; ++i)
        {
            if (iActivityID == pkActivityAsset.Data[i].ActivityID)
            {
                return pkActivityAsset.Data[i].Count;
            }
        }
        return 0;
    }

    private void OnRecRepeatEvent()
    {
        GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        if (gameEvent.intparam.Count < 4)
        {
            return;
        }
        this.m_iRewardResType = gameEvent.intparam[0];
        this.m_iRewardResNum = gameEvent.intparam[1];
        this.m_iRewardTicketType = gameEvent.intparam[2];
        this.m_iRewardTicketNum = gameEvent.intparam[3];

        List<RepeatResultResource> kResourceList = new List<RepeatResultResource>();

        RepeatResultResource kDropResource = new RepeatResultResource();
        kDropResource.m_nResourceType = this.m_iRewardResType;
        kDropResource.m_nResourceNum = this.m_iRewardResNum;
        // A resource type of 0 means no reward, so that entry is left out. If the ticket type is
        // 0, for example, only the drop resource is shown.
        if (kDropResource.m_nResourceType != 0)
        {
            kResourceList.Add(kDropResource);
        }

        RepeatResultResource kTicketResource = new RepeatResultResource();
        kTicketResource.m_nResourceType = this.m_iRewardTicketType;
        kTicketResource.m_nResourceNum = this.m_iRewardTicketNum;
        if (kTicketResource.m_nResourceType != 0)
        {
            kResourceList.Add(kTicketResource);
        }

        List<RepeatResultData> kDataList = Singleton<SYSRepeat>.Instance().GetRepeatResultData(kResourceList);

        Singleton<UIManager>.Instance().ShowEquipmentRepeatResult(kDataList);
    }
}
