/*
 * Owns one activity object per CSV activity row and routes calls to them. Init builds each object
 * by its type and closes it. OnActivityInfoUpdate closes all of them, hands every server info
 * entry to its activity, bumps the dirty flag and rebuilds the display order. Update ticks open
 * activities each frame and rebuilds the order when the player's max zhanli changes, while game
 * event 15 is forwarded to the activity named by its first int parameter. The remaining queries
 * combine CSV rows, player-data assets and the open state to answer UI questions about rewards,
 * counts and remaining time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;
using ProtoBuf;

public class SYSActivitySystem : Singleton<SYSActivitySystem>
{
    /// <summary>
    /// Keyed by CSV activity ID and filled once in Init, so an ID the CSV lacks has no activity
    /// object and GetAcivity returns null for it.
    /// </summary>
    Dictionary<int, SYSAcivityBase> m_kActivityMap = new Dictionary<int, SYSAcivityBase>();
    /// <summary>
    /// ID of the activity last joined or restored; it is set even when no object exists for that
    /// ID.
    /// </summary>
    int m_kCurActivity;
    /// <summary>
    /// Incremented on every activity info update so UI can tell its cached view is stale; it starts
    /// at -1, so the first update gives 0.
    /// </summary>
    int m_nDirtyFlag = -1;
    /// <summary>
    /// Activity IDs in display order, rebuilt by RefreshOrder; closed activities are included,
    /// ranked by the packed sort key built there.
    /// </summary>
    List<int> m_iOpendActivity = new List<int>();
    /// <summary>
    /// Invite counts at or above this value are reported as finished by
    /// GetInviteFriendStateByIndex.
    /// </summary>
    public int MAX_INVITE_COUNT = 10000;
    /// <summary>
    /// Last seen max zhanli; a change triggers RefreshOrder in Update.
    /// </summary>
    int m_nZhanli;


    public void Init()
    {
        MessageDispatcher.Instance().RegeditEventFunc(15, OnEventActivity);
        foreach(KeyValuePair<int, CSVActivity.Item> kvp in CSVActivity.Instance().m_kItems)
        {
            var rItem = kvp.Value;
            // Each row gets its subclass from CreatAcivity, the parameterless Init runs before
            // Init(rItem), and every activity starts closed.
            SYSAcivityBase rAcivity = CreatAcivity(rItem.nType);
            rAcivity.Init();
            rAcivity.Init(rItem);            
            rAcivity.SetOpen(false);            

            // Dictionary.Add throws on a repeated key, so row ids must be distinct.
            m_kActivityMap.Add(rItem.id, rAcivity);
        }
    }

    
    public void Update()
    {
        foreach (KeyValuePair<int, SYSAcivityBase> kvp in m_kActivityMap)
        {
            SYSAcivityBase rAcivity = kvp.Value;
            // Only open activities are ticked; the max-zhanli check below runs every frame
            // regardless.
            if(rAcivity.IsOpen())
            {
                rAcivity.Update();
            }
        }
        // Because the value is compared each frame, the order is rebuilt only on the frame the max
        // zhanli changes.
        if (m_nZhanli != SYSInfoSystem.Instance().GetMaxZhanli())
        {
            m_nZhanli = SYSInfoSystem.Instance().GetMaxZhanli();
            RefreshOrder();
        }
    }

    public void OnActivityAessetUpdate()
    {
        MessageHelper.Broadcast(MessageName.MN_CAH_FacebookInivte);
    }

    #region 累计充值

    public AccumulationActivityPlayerData GetAccumulationActivityPlayerDataById(int iActivityId)
    {
        AccumulationActivityAsset dataAss = PlayerData.Instance().GetDataObject<AccumulationActivityAsset>(DataTypeIndex.DTI_AccumulationActivityAsset);
        if (dataAss == null || dataAss.kAccumulationActivityAsset == null)
        {
            return null;
        }

        // Returns the first accumulation record with the given ID, or null when the asset, its
        // list or a match is missing.
        int iCount = dataAss.kAccumulationActivityAsset.Count;
        for (int i = 0; i < iCount; i++)
        {
            if (iActivityId == dataAss.kAccumulationActivityAsset[i].iActivityId)
            {
                return dataAss.kAccumulationActivityAsset[i];
            }
        }

        return null;
    }

    #endregion

    public void OnActivityInfoUpdate()
    {
        ActivityInfo kAci = PlayerData.Instance().GetDataObject<ActivityInfo>(DataTypeIndex.DTI_ActivityInfoData);
        if (kAci == null)
            return;

        if(kAci.kActivityInfo == null)
            return;

        int nCount = kAci.kActivityInfo.Count;

        // Bumped whenever the info list exists, even when the list is empty.
        m_nDirtyFlag++;

        // Every activity is closed first and SetInfo runs only for listed ones, so an activity
        // missing from the server list stays closed after this update.
        foreach(var kvp in m_kActivityMap)
        {
            if(kvp.Value != null)
                kvp.Value.SetOpen(false);
        }

        for (int i = 0; i < nCount; ++i)
        {
            if(kAci.kActivityInfo[i] == null)
                continue;

            int iID = kAci.kActivityInfo[i].iID;
            // IDs the CSV does not define have no object and are skipped.
            SYSAcivityBase rAcivity = GetAcivity(iID);
            if (rAcivity != null)
            {
                rAcivity.SetInfo(kAci.kActivityInfo[i]);
            }
        }

        RefreshOrder();
    }

    private void RefreshOrder()
    {
        ActivityInfo kAci = PlayerData.Instance().GetDataObject<ActivityInfo>(DataTypeIndex.DTI_ActivityInfoData);
        if (kAci == null)
            return;

        if (kAci.kActivityInfo == null)
            return;

        m_iOpendActivity.Clear();
        // Each key packs, from high to low bits: bit 62 set if the activity has a next close time,
        // bit 61 set if it is open, the CSV nSortID from bit 32 up, and the activity ID in the low
        // 32 bits.
        List<long> kSortList = new List<long>();
        foreach (ActivityInfoData infoData in kAci.kActivityInfo)
        {
            var memoActive = CSVActivity.Instance().GetItem(infoData.iID);
            var acivity = GetAcivity(infoData.iID);
            if (memoActive == null || acivity == null)
                continue;
            long iParam1 = acivity.m_nNextCloseTime == 0 ? 0 : 0x4000000000000000;
            long iParam2 = (acivity.IsOpen() == false) ? 0 : 0x2000000000000000;
            long iParam3 = (long)memoActive.nSortID << 32;
            // Example: close time set, open, nSortID 3 and ID 105 give 0x4000000000000000 +
            // 0x2000000000000000 + 0x300000000 + 105 = 0x6000000300000069.
            kSortList.Add(iParam1 + iParam2 + iParam3 + infoData.iID);
            
        }

        kSortList.Sort();
        // An ascending sort followed by a reverse gives descending keys. Timed activities come
        // first, then open before closed, then higher nSortID, then higher ID.
        kSortList.Reverse();
        for (int i = 0; i < kSortList.Count; ++i)
        {
            // The remainder by 2^32 recovers the low 32 bits, so 0x6000000300000069 yields 105.
            // IDs and nSortID are assumed non-negative, with nSortID below 2^29, so the packed
            // fields do not overlap.
            m_iOpendActivity.Add((int)(kSortList[i]%0x100000000));
        }
    }

    public ActivityPlayerData GetPlayerDataById(int nActivityId)
    {
        ActivityAsset dataAss = PlayerData.Instance().GetDataObject<ActivityAsset>(DataTypeIndex.DTI_ActivityAsset);
        if(dataAss == null)
            return null;

        if(dataAss.kActivityAsset == null)
            return null;
        
        // Linear search of the server's per-activity player data; it returns the first entry with
        // the ID, or null when the asset, its list or a match is missing.
        for(int i = 0; i < dataAss.kActivityAsset.Count; ++i)
        {
            if(dataAss.kActivityAsset[i].iID == nActivityId)
            {
                return dataAss.kActivityAsset[i];
            }
        }

        return null;
    }

    public int GetCurrentActivityID()
    {
        return m_kCurActivity;
    }

    void OnEventActivity()
    {
        GameEvent kEvent = PlayerData.Instance().GetGameEvent();
        if (kEvent.intparam.Count <= 0)
        {
            // Events with no int parameters are logged and dropped.
            Debug.LogError("Activity GameEvent param not enough. server error");
            return;
        }
        // The first int parameter names the target activity; events for IDs without an object are
        // dropped.
        int nAcivityID = kEvent.intparam[0];
        var activity = GetAcivity(nAcivityID);
        if (activity != null)
        {
            activity.OnAcivityEvent(kEvent);
        }
    }

    public SYSAcivityBase GetAcivity(int iActivityID)
    {
        if (false == m_kActivityMap.ContainsKey(iActivityID))
            return null;

        return m_kActivityMap[iActivityID];
    }

    SYSAcivityBase CreatAcivity(int AcivityType)
    {
        // Types without a dedicated subclass, including Advertisement and any unknown value, get
        // the plain SYSAcivityBase.
        EActivityType emType = (EActivityType)AcivityType;
        switch (emType)
        {
            case EActivityType.EAT_LotteryCard:
                {
                    return new SYSAcivityRichCard();
                }
            case EActivityType.EAT_AdGoldCard:
                {
                    return new SYSActivityGoldCard();
                }
            case EActivityType.EAT_LotteryStone:
                {
                    return new SYSActivityLotteryStone();
                }
            case EActivityType.EAT_YellowBattleActive:
                {
                    return new SYSActivityYellowBattle();
                }
            case EActivityType.EAT_LoginReward:
                {
                    return new SYSActivityLoginReward();
                }
            case EActivityType.EAT_ExtraReward:
                {
                    return new SYSActivityExtraReward();
                }
            case EActivityType.EAT_Accumulation:
                {
                    return new SYSActivityAccumulation();
                }
            case EActivityType.EAT_Advertisement:
                {
                    return new SYSAcivityBase();
                }
            case EActivityType.EAT_NormalRechargeBack:
                {
                    return new SYSActivityNormalRechargeBack();
                }
            case EActivityType.EAT_FirstRecharge:
                {
                    return new SYSAcivityFirstRecharge();
                }
            case EActivityType.EAT_LunaCard:
                {
                    return new SYSActivityLunaCard();
                }
            case EActivityType.EAT_ChallengeActive:
                return new SYSActivityChallenge();
            case EActivityType.EAT_EquipmentActive:
                return new SYSActivityEquipment();
            case EActivityType.EAT_TeamBattle:
                return new SYSActivityTeamBattle();
            case EActivityType.EAT_ResProduce:
                return new SYSActivityResProduce();
            default:
                return new SYSAcivityBase();
        }
    }

    public string GetAcivityTexture(int iActivityID)
    {
        CSVActivity.Item csv = CSVActivity.Instance().GetItem(iActivityID);
        if (csv != null)
        {
            return csv.strMiniPic;
        }

        // Returns empty when the CSV has no row for the ID; GetAcivityBaseGBTexture below follows
        // the same rule.
        return string.Empty;
    }

    public string GetAcivityBaseGBTexture(int iActivityID)
    {
        CSVActivity.Item csv = CSVActivity.Instance().GetItem(iActivityID);
        if (csv != null)
        {
            return csv.strGBBasePic;
        }

        return string.Empty;
    }

    public void JoinActivity(int iActivityID)
    {

        var rAcivity = GetAcivity(iActivityID);
        // The current ID is recorded even if no activity object exists, in which case JoinIn is
        // not called.
        m_kCurActivity = iActivityID;
        if (rAcivity != null)
        {
            rAcivity.JoinIn();
        }
    }
    public bool IsActivtiyOpen(int iActivityID)
    {
        SYSAcivityBase rAcivity = GetAcivity(iActivityID);
        if (rAcivity == null)
        {
            return false;
        }

        return rAcivity.IsOpen();
    }

    public int GetDirtyFlag()
    {
        return m_nDirtyFlag;
    }
    public List<int> GetOpenActivity()
    {
        // Returns the live list that RefreshOrder clears and refills, not a copy.
        return m_iOpendActivity;
    }

    public void RestoreBattle(int iActivityID)
    {
        m_kCurActivity = iActivityID;
    }
    
    //根据活动类型获取一个正在开启的活动
    public int GetActivityIDByType(EActivityType eType)
    {
        // Returns the first open activity of the type in the CSV dictionary's enumeration order,
        // or 0 if none is open.
        int nGet = 0;
        foreach (var kvp in CSVActivity.Instance().m_kItems)
        {
            var csv = kvp.Value;
            if (csv.nType == (int)eType)
            {
                if (IsActivtiyOpen(csv.id))
                {
                    nGet = csv.id;
                    break;
                }
            }
        }

        return nGet;
    }

    //根据活动类型获取正在开启的活动列表
    public List<int> GetActivityListByType(EActivityType eType)
    {
        // Collects every open activity of the type in the CSV dictionary's enumeration order; the
        // list is empty when none is open.
        List<int> actlist = new List<int>();
        foreach (var kvp in CSVActivity.Instance().m_kItems)
        {
            var csv = kvp.Value;
            if (csv.nType == (int)eType)
            {
                if (IsActivtiyOpen(csv.id))
                {
                    actlist.Add(csv.id);
                }
            }
        }

        return actlist;
    }

    public int GetInviteRewardCount()
    {
        return 0;
    }

    public void OnGetInviteReward(int nIndex)
    {
        InviteAesst iAsst = PlayerData.Instance().GetDataObject<InviteAesst>(DataTypeIndex.DTI_InviteInfo);
        if (iAsst == null)
            return;

        // Sent only once the invite asset is loaded, and the server receives just the reward
        // index.
        SYSEventSystem.Instance().SendGameEvent(469, nIndex);
    }

    public EActivityShowType IsNormalActivity(EActivityType eType)
    {
        // Maps a type to the UI tab it appears under. The listed types go to the activity tab, the
        // luna card goes to none, and every other type goes to EAST_ZhengTao.
        switch (eType)
        {
            case EActivityType.EAT_LoginReward:             // 登陆抽奖
            case EActivityType.EAT_Advertisement:           // 点击广告送资源
            case EActivityType.EAT_FriendInvite:            // 好友邀请
            case EActivityType.EAT_ExtraReward:             // 胜利宝箱
            case EActivityType.EAT_Accumulation:            // 累计充值
            case EActivityType.EAT_FirstRechargeBack:       // 首充返利
            case EActivityType.EAT_NormalRechargeBack:      // 充值返利
            case EActivityType.EAT_FirstRecharge:           // 每日首充双倍
            case EActivityType.EAT_LotteryCard:             // 幸运抽卡
            case EActivityType.EAT_FacebookInviteFriend:    // 邀请好友Facebook
            case EActivityType.EAT_URL:                     // 官网链接
            
                return EActivityShowType.EAST_HuoDong;// 到活动
            case EActivityType.EAT_LunaCard:  // 月卡
                {
                    return EActivityShowType.EAST_None;    // not show at momemnt;
                }
            default:
                return EActivityShowType.EAST_ZhengTao;
        }
    }

    //获取当前活动结束时间
    public string GetActivityLastTime(int nActivityId)
    {
        string strTimeDes = string.Empty;
        CSVActivity.Item memoActive = CSVActivity.Instance().GetItem(nActivityId);
        // A non-empty CSV default text always wins over the computed countdown.
        if (memoActive != null && memoActive.strDefaultTimeDes != string.Empty)
        {
            strTimeDes = memoActive.strDefaultTimeDes;
            return strTimeDes;
        }

        SYSAcivityBase activity = Singleton<SYSActivitySystem>.Instance().GetAcivity(nActivityId);
        if (activity != null)
        {
            // With both times at 0 the result stays empty.
            if (activity.m_nNextCloseTime != 0 || activity.m_nNextOpenTime != 0)
            {
                // server timer
                long timeDiff = (long)Singleton<UT_TimeSystem>.Instance().GetServerTime();

                // Remaining seconds are split into days, hours, minutes and seconds; for example,
                // 90061 s gives 1 d, 1 h, 1 min and 1 s.
                int day = (int)(activity.m_nNextCloseTime - timeDiff) / 24 / 3600;
                int hour = (int)(activity.m_nNextCloseTime - timeDiff) % (24 * 3600) / 3600;
                int min = (int)(activity.m_nNextCloseTime - timeDiff) % 3600 / 60;
                int sec = (int)(activity.m_nNextCloseTime - timeDiff) % 60;

                // A close time that has already passed shows 0 minutes. When only the open time is
                // set, the close time is 0 and also lands here.
                if (activity.m_nNextCloseTime < timeDiff)  // 日常模式的活动 转100%的时候
                {
                    day = 0;
                    hour = 0;
                    min = 0;
                }
                else if (sec > 0)
                {
                    // Leftover seconds round the minutes up with carry: 86399 s is 0 d 23 h 59 min
                    // 59 s, becomes 60 min, then 24 h, then 1 d 0 h 0 min.
                    min++;
                    if (min == 60)
                    {
                        min = 0;
                        hour++;
                        if (hour == 24)
                        {
                            hour = 0;
                            day++;
                        }
                    }
                }
                // The largest non-zero unit picks the format: days alone, hours with minutes, or
                // minutes alone.
                if (day > 0)
                {
                    strTimeDes = string.Format(ConstString.UI_ACTIVITY_OVER_DAY, day);
                }
                else if (hour > 0)
                {
                    strTimeDes = string.Format(ConstString.UI_ACTIVITY_OVER_HOUR, hour, min);
                }
                else
                {
                    strTimeDes = string.Format(ConstString.UI_ACTIVITY_OVER_MIN, min);
                }
            }
        }
        return strTimeDes;
    }

    //获取好友邀请活动数据队列
    public List<ActivityData> GetInviteActivityDataList()
    {
        List<ActivityData> activityList = new List<ActivityData>();
        InviteAesst iAsst = PlayerData.Instance().GetDataObject<InviteAesst>(DataTypeIndex.DTI_InviteInfo);
        if (iAsst == null)
        {
            return activityList;
        }

        // Builds one entry per server invite slot, using CSV invite config row i + 1; the loop
        // stops at the first slot without a config row.
        for (int i = 0; i < iAsst.iInviteState.Count; ++i)
        {
            ActivityData item = new ActivityData();

            item.eActivityType = EActivityType.EAT_FriendInvite;
            int zhanliTeamNum = 0;
            CSVInviteConfig.Item csvD = CSVInviteConfig.Instance().GetItem(i + 1);
            
            if (csvD == null)
                break;

            zhanliTeamNum = iAsst.iInviteState[i];

            int iLv = csvD.nZhanliLevel;
            string strZhanliTitle = SYSInfoSystem.Instance().GetZhanliLevelTitle(iLv);
            //战力等级：玩家人数  	战力X级及以上的好友数量 / 总好友数量
            if (zhanliTeamNum > csvD.nNeedCount)
            {
                zhanliTeamNum = csvD.nNeedCount;
            }
            item.strDesc = string.Format(ConstString.UI_INVITE_STETE, strZhanliTitle, zhanliTeamNum, csvD.nNeedCount);
            item.kListData = SYSMailSystem.Instance().GetMailAttachmentById(csvD.nRewardParam3);

            item.eState = GetInviteFriendStateByIndex(i);

            activityList.Add(item);
        }
        return activityList;
    }


    //获取邀请好友状态
    public EActivityrRewardState GetInviteFriendStateByIndex(int nIndex)
    {
        EActivityrRewardState eState = EActivityrRewardState.EABT_Disable;
        InviteAesst iAsst = PlayerData.Instance().GetDataObject<InviteAesst>(DataTypeIndex.DTI_InviteInfo);
        if (iAsst == null)
        {
            return eState;
        }

        int zhanliTeamNum = 0;
        // Config rows are 1-based while invite slots are 0-based.
        CSVInviteConfig.Item csvD = CSVInviteConfig.Instance().GetItem(nIndex + 1);
        if(csvD == null)
        {
            return eState;
        }

        zhanliTeamNum = iAsst.iInviteState[nIndex];
        // Order matters: a count of MAX_INVITE_COUNT or more reads as finished before the need
        // check. For example, with need 5, a count of 3 is Disable, 5 or 7 is Enable, and 10000 is
        // Finish.
        if (zhanliTeamNum >= MAX_INVITE_COUNT)
        {
            eState = EActivityrRewardState.EABT_Finish;
        }
        else if (zhanliTeamNum < csvD.nNeedCount)
        {
            eState = EActivityrRewardState.EABT_Disable;
        }
        else
        {
            eState = EActivityrRewardState.EABT_Enable;
        }

        return eState;
    }

    #region 城池获取红点提示
    //判断活动是否有可领奖励
    public bool IsAnyActivityHasReward()
    {
        ActivityInfo aInfo = PlayerData.Instance().GetDataObject<ActivityInfo>(DataTypeIndex.DTI_ActivityInfoData);
        if (aInfo == null)
        {
            return false;
        }

        if(aInfo.kActivityInfo == null)
        {
            return false;
        }

        int count = aInfo.kActivityInfo.Count;
        List<int> actInfoFlagEx = new List<int>();
        for (int i = 0; i < count; ++i)
        {
            if(aInfo.kActivityInfo[i] == null)
            {
                continue;
            }

            // Only activities shown on the activity tab and currently open are checked, and the
            // first one with a claimable reward ends the scan.
            if (Singleton<SYSActivitySystem>.Instance().IsNormalActivity((EActivityType)aInfo.kActivityInfo[i].iType) != EActivityShowType.EAST_HuoDong)
            {
                continue;
            }

            if (!Singleton<SYSActivitySystem>.Instance().IsActivtiyOpen(aInfo.kActivityInfo[i].iID))
            {
                continue;
            }

            if (IsActivityHasRewward(aInfo.kActivityInfo[i].iID))
            {
                return true;
            }
        }

        return false;
    }    

    //判断活动是否有可领奖励
    public bool IsActivityHasRewward(int nActivityId)
    {
        bool bRes = false;
        CSVActivity.Item memoActivity = CSVActivity.Instance().GetItem(nActivityId);
        if (memoActivity == null)
        {
            return bRes;
        }

        int nType = memoActivity.nType;
        // Only friend-invite and accumulation activities can report a reward; every other type
        // returns false.
        switch (nType)
        {
            case (int)EActivityType.EAT_FriendInvite:
                {
                    InviteAesst iAsst = PlayerData.Instance().GetDataObject<InviteAesst>(DataTypeIndex.DTI_InviteInfo);
                    if (iAsst == null)
                    {
                        return bRes;
                    }

                    for (int i = 0; i < iAsst.iInviteState.Count; ++i)
                    {
                        if(GetInviteFriendStateByIndex(i) == EActivityrRewardState.EABT_Enable)
                        {
                            bRes = true;
                            break;
                        }  
                    }
                }
                break;
            case (int)EActivityType.EAT_Accumulation:
                {
                    // The cast holds because CreatAcivity builds a SYSActivityAccumulation for
                    // every EAT_Accumulation row.
                    SYSActivityAccumulation activity = (SYSActivityAccumulation)GetAcivity(nActivityId);  
                    if (activity == null)
                    {
                        return bRes;
                    }

                    // Once and unset cycle types have a single state at step 0, while step and
                    // independent types are checked across GetStepNum steps.
                    if (activity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_ONCE
                        || activity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_NOTSETING)
                    {
                        bRes = activity.GetCycleState(nActivityId, 0) == EActivityrRewardState.EABT_Enable;
                    }
                    else if (activity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_STEP
                        || activity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_IDEPENDENT)
                    {
                        int nCount = activity.GetStepNum(nActivityId);
                        for (int j = 0; j < nCount; ++j)
                        {
                            if (activity.GetCycleState(nActivityId, j) == EActivityrRewardState.EABT_Enable)
                            {
                                bRes = true;
                                break;
                            }
                        }
                    }
                }
                break;
        }

        return bRes;
    }

    // 检查是否领完
    public bool IsActivityFinish(int nActivityId)
    {
        // Starts true, so a friend-invite activity with no asset or no slots, or an accumulation
        // activity without an object, counts as finished. A missing CSV row or any other type
        // gives false.
        bool bRes = true;
        CSVActivity.Item memoActivity = CSVActivity.Instance().GetItem(nActivityId);
        if (memoActivity == null)
        {
            bRes = false;
            return bRes;
        }

        int nType = memoActivity.nType;
        switch (nType)
        {
            case (int)EActivityType.EAT_FriendInvite:
                {
                    InviteAesst iAsst = PlayerData.Instance().GetDataObject<InviteAesst>(DataTypeIndex.DTI_InviteInfo);
                    if (iAsst == null)
                    {
                        return bRes;
                    }

                    for (int i = 0; i < iAsst.iInviteState.Count; ++i)
                    {
                        // Any slot not yet Finish makes the whole activity unfinished.
                        if (GetInviteFriendStateByIndex(i) != EActivityrRewardState.EABT_Finish)
                        {
                            bRes = false;
                            break;
                        }
                    }
                }
                break;
            case (int)EActivityType.EAT_Accumulation:
                {
                    SYSActivityAccumulation activity = (SYSActivityAccumulation)GetAcivity(nActivityId);
                    if (activity == null)
                    {
                        return bRes;
                    }

                    if (activity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_ONCE
                        ||activity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_NOTSETING)
                    {
                        bRes = (activity.GetCycleState(nActivityId, 0) == EActivityrRewardState.EABT_Finish) ;
                    }
                    else if (activity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_STEP
                        || activity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_IDEPENDENT)
                    {
                        int nCount = activity.GetStepNum(nActivityId);
                        for (int j = 0; j < nCount; ++j)
                        {
                            // Every step must be Finish for the activity to count as done.
                            if (activity.GetCycleState(nActivityId, j) != EActivityrRewardState.EABT_Finish)
                            {
                                bRes = false;
                                break;
                            }
                        }
                    }
                }
                break;
            default:
                {
                    bRes = false;
                }
                return bRes;
        }

        return bRes;
    }


    //获取活动数量
    public int GetActivityCount(EActivityShowType eType)
    {
        ActivityInfo aInfo = PlayerData.Instance().GetDataObject<ActivityInfo>(DataTypeIndex.DTI_ActivityInfoData);
        if (aInfo == null)
        {
            return 0;
        }

        if (aInfo.kActivityInfo == null)
        {
            return 0;
        }

        // Collects distinct IDs so a repeated server entry is counted once; only open activities
        // whose type maps to the requested tab are counted.
        List<int> actInfo = new List<int>();
        for(int i = 0;i< aInfo.kActivityInfo.Count;++ i)
        {
            if(aInfo.kActivityInfo[i] == null)
            {
                continue;
            }

            int nActivityId = aInfo.kActivityInfo[i].iID;
            if (!Singleton<SYSActivitySystem>.Instance().IsActivtiyOpen(nActivityId))
            {
                continue;
            }

            EActivityShowType etype = Singleton<SYSActivitySystem>.Instance().IsNormalActivity((EActivityType)aInfo.kActivityInfo[i].iType);
            if (etype == eType)
            {
                if (!actInfo.Contains(nActivityId))
                {
                    actInfo.Add(nActivityId);
                }
            }
        }

        return actInfo.Count;
    }
    #endregion

}
