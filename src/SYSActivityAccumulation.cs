/*
 * Client logic for accumulation activities, where a player's running total (recharge, spending,
 * logins, cleared stages and similar) unlocks reward steps. InitEx copies the activity row's rule,
 * concern type, step count, eight thresholds and texts into fields, and fails when no reward rows
 * exist for the id. Most query methods take an activity id and read the CSV tables and
 * SYSActivitySystem's per-player data directly, so they serve any accumulation activity.
 * GetAccumulationActivityDataList combines them into one ActivityData per step for display. Claims
 * go out through OnReqAccumulationReward, and the reward event that comes back reaches
 * m_kOnRewarded through OnAcivityEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using sanguoprotocol;
using ProtoBuf;

public class SYSActivityAccumulation : SYSAcivityBase
{
    /// <summary>
    /// Values are cast straight from the table's nParam1, so member order fixes the mapping: 0
    /// repeatable, 1 once, 2 step, 3 independent, 4 not set. Reordering the members changes how
    /// every configured row is read.
    /// </summary>
    public enum CYCLETYPE                       // 活动规则类型
    {
        CYCLE_TYPE_CYCLE,                       // 可重复领取
        CYCLE_TYPE_ONCE,                        // 一次性
        CYCLE_TYPE_STEP,                        // 分档领取
        CYCLE_TYPE_IDEPENDENT,                  // 独立领取
        CYCLE_TYPE_NOTSETING,                   // 未设置(按一次性领取)
    }

    /// <summary>
    /// Cast from nParam2, so member order again defines the numbers, starting with recharge at 0.
    /// ReplaceAmount formats thresholds differently for the three stage-clearing members.
    /// </summary>
    public enum CONCERNTYPE                     // 活动检查类型
    {
        CONCERN_TYPE_RECHARGE,                  // 充值
        CONCERN_TYPE_CONSUME,                   // 消费
        CONCERN_TYPE_LOGIN,                     // 登陆
        CONCERN_TYPE_LVLNORMAL,                 // 普通副本通过关卡
        CONCERN_TYPE_LVLHELL,                   // 困难副本通过关卡
        CONCERN_TYPE_LVLCHANLANGE,              // 挑战
        CONCERN_TYPE_MONEY_LOTTERY,             //钱
        CONCERN_TYPE_COUNTRY_LOTTERY,           //将
        CONCERN_TYPE_MWEAPON_LOTTERY,           //兵
        CONCERN_TYPE_SHOP_BUY_GOODS,            //战场商店购买次数
        CONCERN_TYPE_JIFEN,                     //战场积分
        CONCERN_TYPE_JUNJIE_REWARD,             //PVP军阶奖励
               
        MAX_ACTIVITY_CONCERN_TYPE_COUNT,        //总账常量
    }

    /// <summary>
    /// Read from position 1 of a GameEvent's int list. OnAcivityEvent handles only REWARDED (1).
    /// </summary>
    public enum ACTIVITYEVENTTYPE
    {
        EVENT_TYPE_NOE,         // 无
        EVENT_TYPE_REWARDED,    // 领取奖励成功
        EVENT_TYPE_COUNT,
    }

    public struct Reward
    {
        public int iRewardType;
        public int iRewardNum;
    }

    /// <summary>
    /// Receives the step and the chosen reward index exactly as the reward event carries them at
    /// positions 2 and 3.
    /// </summary>
    public delegate void OnRewarded(int iStep, int iRewardIndex);

    /// <summary>
    /// Size of m_iStepThresholds, matching the eight threshold columns nParam4 to nParam11.
    /// </summary>
    public const int MAX_REWARD_STEP_NUM = 8;
    /// <summary>
    /// Stages per chapter for the challenge concern type; ReplaceAmount uses it to turn a count
    /// into chapter-stage text.
    /// </summary>
    private const int CNT_SECTION_PER_CHALLENGE = 5;
    /// <summary>
    /// Stages per chapter for normal and hard stages, used the same way by ReplaceAmount.
    /// </summary>
    private const int CNT_SECTION_PER_CHAPTER = 12;

    public CYCLETYPE m_cycleType;                                       // 活动规则类型
    public CONCERNTYPE m_concernType;                                   // 活动检查类型
    /// <summary>
    /// Taken from the table column, not counted from reward rows. GetStepNum(int) counts rows
    /// instead, and the two can differ.
    /// </summary>
    public int m_iStepNum;                                              // 奖励档总数
    public int[] m_iStepThresholds = new int[MAX_REWARD_STEP_NUM];      // 每一档X档阈值
    public string m_strNotice1;                                         // 标题1
    public string m_strNotice2;                                         // 标题2
    /// <summary>
    /// InitEx appends to this list and nothing clears it, so a second InitEx on the same instance
    /// adds the names again.
    /// </summary>
    public List<string> m_treasureBoxNames = new List<string>();        // 宝箱名称

    /// <summary>
    /// Optional listener. OnAcivityEvent calls it only when it is non-null.
    /// </summary>
    public OnRewarded m_kOnRewarded;


    public SYSActivityAccumulation()
    {

    }

    // 读表
    public override bool InitEx(CSVActivity.Item rItem)
    {      
        m_cycleType = (CYCLETYPE)rItem.nParam1;
        m_concernType = (CONCERNTYPE)rItem.nParam2;
        m_iStepNum = rItem.nParam3;
        // Thresholds use indexes 0 to 7, in the same column order that GetStepThreshold(int, int)
        // reads from the table.
        m_iStepThresholds[0] = rItem.nParam4;
        m_iStepThresholds[1] = rItem.nParam5;
        m_iStepThresholds[2] = rItem.nParam6;
        m_iStepThresholds[3] = rItem.nParam7;
        m_iStepThresholds[4] = rItem.nParam8;
        m_iStepThresholds[5] = rItem.nParam9;
        m_iStepThresholds[6] = rItem.nParam10;
        m_iStepThresholds[7] = rItem.nParam11;

        m_strNotice1 = rItem.strParam1;
        m_strNotice2 = rItem.strParam2;
        // Each '|' separated piece becomes one box name, even when it is empty. For example,
        // "a||b" gives three names with an empty middle one.
        string[] parts = rItem.strParam3.Split('|');  
        foreach (string name in parts)
        {
            m_treasureBoxNames.Add(name);
        }
               
        // 检查累积式活动
        int iRewardStepNum = GetStepNum(rItem.id);
        // Init fails when neither the reward table nor the special reward table has a row whose
        // iActivityId is this activity id.
        if (iRewardStepNum == 0)
        {
            return false;
        }       

        return true;
    }


    /// <summary>
    /// Expects the int list in the layout OnReqAccumulationReward builds: activity id, event type,
    /// step, reward index.
    /// </summary>
    public override void OnAcivityEvent(GameEvent kGameEvent)
    {
        // With fewer than two values there is no event type to read, so the event is dropped.
        if (kGameEvent.intparam.Count <= 1)
        {
            return;
        }

        ACTIVITYEVENTTYPE eType = (ACTIVITYEVENTTYPE)kGameEvent.intparam[1];
        switch (eType)
        {         

            case ACTIVITYEVENTTYPE.EVENT_TYPE_REWARDED:         // 领取奖励成功
                {
                    // A reward event without both step and index is ignored, so the listener never
                    // gets partial data.
                    if (kGameEvent.intparam.Count < 4)
                    {
                        return;
                    }           
                    int iStep = kGameEvent.intparam[2];
                    int iRewardIndex = kGameEvent.intparam[3];
                    if (m_kOnRewarded != null)
                    {
                        m_kOnRewarded(iStep, iRewardIndex);
                    }
                    break;
                }
        }


    }
    // 活动关注类型
    public CONCERNTYPE GetConcernType()
    {
        return m_concernType;
    }
    // 活动规则类型
    public CYCLETYPE GetCycleType()
    {
        return m_cycleType;
    }
    // 奖励步骤数
    public int GetStepNum()
    {
        // Returns the configured nParam3. The overload that takes an id counts reward table rows
        // instead.
        return m_iStepNum;
    }
    // 标题1
    public string GetNoticeStr1()
    {
        return m_strNotice1;
    }
    // 标题2
    public string GetNoticeStr2()
    {
        return m_strNotice2;
    }
    // 宝箱图名称
    public List<string> GetTreasureBoxNames()
    {
        return m_treasureBoxNames;
    }
    // 获得第iStep档阈值
    public int GetStepThreshold(int iStep)
    {
        // iStep is zero-based in 0..7; any other value throws IndexOutOfRangeException.
        return m_iStepThresholds[iStep];
    }
    // 活动已完成
    public override bool IsFinished()
    {
        // Only step activities can finish; every other rule type reports false. A step activity
        // with no player data counts as finished. Otherwise it is finished once any reward has
        // been claimed.
        if (m_cycleType != CYCLETYPE.CYCLE_TYPE_STEP)
        {
            return false;
        }

        AccumulationActivityPlayerData playerData = Singleton<SYSActivitySystem>.Instance().GetAccumulationActivityPlayerDataById(m_iAcivityID);
        if (playerData == null)
        {
            return true;
        }

        return (playerData.iRewardedTimes != 0);
    }
    // 活动已参加
    public override bool IsJoined()
    {
        // Non-step activities always count as joined. A step activity counts as joined only when
        // SYSActivitySystem holds player data for it.
        if (m_cycleType != CYCLETYPE.CYCLE_TYPE_STEP)
        {
            return true;
        }

        AccumulationActivityPlayerData playerData = Singleton<SYSActivitySystem>.Instance().GetAccumulationActivityPlayerDataById(m_iAcivityID);
        return (playerData != null);
    }

    //获取个步骤的奖励列表
    public List<string> GetStepRewardDataList(int nActivityId, int nStep)
    {
        // Special-table rewards take precedence: if any special row exists for the id, all of them
        // are returned and nStep is ignored. Otherwise nStep is one-based into
        // GetAccumulationActivityItem's list, so step 1 reads element 0, and nStep must not exceed
        // the list length.
        List<string> cRewardData = new List<string>();
        //处理特殊活动-可选择卡片销纪念活动
        cRewardData = GetSpecialRewardDataList(nActivityId);
        if (cRewardData.Count > 0)
        {
            return cRewardData;
        }

        List<CSVAccumulationActivityRewards.Item> cActivityList = new List<CSVAccumulationActivityRewards.Item>();
        cActivityList = GetAccumulationActivityItem(nActivityId);
        CSVAccumulationActivityRewards.Item cItem = cActivityList[nStep - 1];

        // A slot is included only when its first parameter is non-zero. The seven slots are
        // checked in order, so the list keeps slot order and skips empty slots.
        if (cItem.strReward1Param1 != 0)
        {
            cRewardData.Add(SYSInfoSystem.Instance().FormatReward(cItem.strReward1Param1.ToString(), cItem.strReward1Param2.ToString(), cItem.strReward1Param3));
        }
        if (cItem.strReward2Param1 != 0)
        {
            cRewardData.Add(SYSInfoSystem.Instance().FormatReward(cItem.strReward2Param1.ToString(), cItem.strReward2Param2.ToString(), cItem.strReward2Param3));
        }
        if (cItem.strReward3Param1 != 0)
        {
            cRewardData.Add(SYSInfoSystem.Instance().FormatReward(cItem.strReward3Param1.ToString(), cItem.strReward3Param2.ToString(), cItem.strReward3Param3));
        }
        if (cItem.strReward4Param1 != 0)
        {
            cRewardData.Add(SYSInfoSystem.Instance().FormatReward(cItem.strReward4Param1.ToString(), cItem.strReward4Param2.ToString(), cItem.strReward4Param3));
        }
        if (cItem.strReward5Param1 != 0)
        {
            cRewardData.Add(SYSInfoSystem.Instance().FormatReward(cItem.strReward5Param1.ToString(), cItem.strReward5Param2.ToString(), cItem.strReward5Param3));
        }
        if (cItem.strReward6Param1 != 0)
        {
            cRewardData.Add(SYSInfoSystem.Instance().FormatReward(cItem.strReward6Param1.ToString(), cItem.strReward6Param2.ToString(), cItem.strReward6Param3));
        }       

        if (cItem.strReward7Param1 != 0)
        {
            cRewardData.Add(SYSInfoSystem.Instance().FormatReward(cItem.strReward7Param1.ToString(), cItem.strReward7Param2.ToString(), cItem.strReward7Param3));
        }
       
        return cRewardData;
    }

    //获取活动类型
    public SYSActivityAccumulation.CYCLETYPE GetActivityCycType(int nActivityId)
    {
        // Reads the rule type from the table row rather than from m_cycleType. An unknown id falls
        // back to CYCLE_TYPE_CYCLE.
        CSVActivity.Item cActivityItem = CSVActivity.Instance().GetItem(nActivityId);
        if (cActivityItem != null)
        {
            return (SYSActivityAccumulation.CYCLETYPE)cActivityItem.nParam1;
        }
        return SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_CYCLE;
    }
    //获取关注的活动类型
    public SYSActivityAccumulation.CONCERNTYPE GetActivityConcenrnType(int nActivityId)
    {
        // Reads the concern type from the table row. An unknown id falls back to
        // CONCERN_TYPE_RECHARGE.
        CSVActivity.Item cActivityItem = CSVActivity.Instance().GetItem(nActivityId);
        if (cActivityItem != null)
        {
            return (SYSActivityAccumulation.CONCERNTYPE)cActivityItem.nParam2;
        }
        return SYSActivityAccumulation.CONCERNTYPE.CONCERN_TYPE_RECHARGE;
    }
    //获取活动步骤数
    public int GetStepNum(int nActivityId)
    {
        // Special activities always report one step. Otherwise the result is the number of reward
        // rows with this activity id, and zero when there are none, which InitEx treats as a
        // failed init.
        int iStepNum = 0;
        if (IsChooseCardActivitySp(nActivityId))
        {
            return 1;
        }       
        foreach (var kv in CSVAccumulationActivityRewards.Instance().m_kItems)
        {
            CSVAccumulationActivityRewards.Item rItem = kv.Value;
            if (rItem.iActivityId == nActivityId)
            {
                iStepNum++;
            }
        }
        return iStepNum;
    }
    //获取活动的标题
    public string GetActivityTitle(int nActivityId)
    {
        // Returns an empty string when the id has no activity row.
        string stTitle = string.Empty;
        CSVActivity.Item cActivityItem = CSVActivity.Instance().GetItem(nActivityId);
        if (cActivityItem != null)
        {
            stTitle = cActivityItem.strParam1;
        }
        return stTitle;
    }
    //获取活动的描述
    public string GetAccumulationActivityTitle(int nActivityId,int nIndex)
    {
        // For special activities, this returns the description of the first matching special row
        // and ignores nIndex. Otherwise nIndex is one-based into the reward row list.
        string stTitle = string.Empty;
        if (IsChooseCardActivitySp(nActivityId))
        {
            foreach (var kv in CSVAccumulationActivityRewardsSpecial.Instance().m_kItems)
            {
                CSVAccumulationActivityRewardsSpecial.Item rItem = kv.Value;
                if (rItem.iActivityId == nActivityId)
                {
                    return rItem.strDesc;                
                }
            } 
        }
        else
        {
            List<CSVAccumulationActivityRewards.Item> cActivityList = new List<CSVAccumulationActivityRewards.Item>();
            cActivityList = GetAccumulationActivityItem(nActivityId);
            stTitle = cActivityList[nIndex - 1].strDesc;
        }
       
        return stTitle;
    }
    //根据活动ID获取activity数据列表
    public List<CSVAccumulationActivityRewards.Item> GetAccumulationActivityItem(int nActivityId)
    {
        // Collects reward rows for the id in the table's enumeration order, which is the order the
        // steps are numbered in. The Contains check keeps one reference to any row listed twice.
        List<CSVAccumulationActivityRewards.Item> cActivityList = new List<CSVAccumulationActivityRewards.Item>();
        foreach (var kv in CSVAccumulationActivityRewards.Instance().m_kItems)
        {
            CSVAccumulationActivityRewards.Item rItem = kv.Value;
            if (rItem.iActivityId == nActivityId)
            {
                if (!cActivityList.Contains(rItem))
                {
                    cActivityList.Add(rItem);
                }
            }
        }
        return cActivityList;
    }
    //根据类型匹配显示的参数
    public string ReplaceAmount(int nActivityId, int iAmount)
    {
        // For normal and hard stages, an amount of 25 gives 25 / 12 + 1 = 3 and 25 % 12 + 1 = 2,
        // so "3-2". For challenges, 7 gives 7 / 5 + 1 = 2 and 7 % 5 + 1 = 3, so "2-3". Other
        // concern types print the number unchanged.
        if (GetActivityConcenrnType(nActivityId) == SYSActivityAccumulation.CONCERNTYPE.CONCERN_TYPE_LVLHELL
            || GetActivityConcenrnType(nActivityId) == SYSActivityAccumulation.CONCERNTYPE.CONCERN_TYPE_LVLNORMAL)
        {
            int nChapter = iAmount / CNT_SECTION_PER_CHAPTER + 1;
            int nChallenge = iAmount % CNT_SECTION_PER_CHAPTER + 1;
            string nRetStr = nChapter.ToString() + "-" + nChallenge.ToString();
            return nRetStr;
        }
        else if(GetActivityConcenrnType(nActivityId) == SYSActivityAccumulation.CONCERNTYPE.CONCERN_TYPE_LVLCHANLANGE)
        {
            int nChapter = iAmount / CNT_SECTION_PER_CHALLENGE + 1;
            int nChallenge = iAmount % CNT_SECTION_PER_CHALLENGE + 1;
            string nRetStr = nChapter.ToString() + "-" + nChallenge.ToString();
            return nRetStr;
        }
        return iAmount.ToString();
    }
    //获取阶段的奖励条件
    public int GetStepThreshold(int nActivityId, int nIndex)
    {
        // nIndex is zero-based: 0 to 7 read nParam4 to nParam11. Any other index, or a missing
        // activity row, gives 0, which any non-negative total meets.
        int nAmount = 0;
        CSVActivity.Item cActivityItem = CSVActivity.Instance().GetItem(nActivityId);
        if (cActivityItem == null)
        {
            return nAmount;
        }

        switch (nIndex)
        {
            case 0: nAmount = cActivityItem.nParam4; break;
            case 1: nAmount = cActivityItem.nParam5; break;
            case 2: nAmount = cActivityItem.nParam6; break;
            case 3: nAmount = cActivityItem.nParam7; break;
            case 4: nAmount = cActivityItem.nParam8; break;
            case 5: nAmount = cActivityItem.nParam9; break;
            case 6: nAmount = cActivityItem.nParam10; break;
            case 7: nAmount = cActivityItem.nParam11; break;
        }

        return nAmount;
    }
    //获取活动状态
    public EActivityrRewardState GetCycleState(int nActivityId, int nIndex)
    {
        // The state starts as Disable and stays so when the player has no data for the id. The
        // registered activity must be a SYSActivityAccumulation, or the cast throws. Rule types
        // outside the four handled below, such as not set, stay Disable.
        EActivityrRewardState eState = EActivityrRewardState.EABT_Disable;
        AccumulationActivityPlayerData cPlayerData = Singleton<SYSActivitySystem>.Instance().GetAccumulationActivityPlayerDataById(nActivityId);
        if (cPlayerData == null)
        {
            return eState;
        }
        SYSActivityAccumulation cActivity = (SYSActivityAccumulation)Singleton<SYSActivitySystem>.Instance().GetAcivity(nActivityId);
        //一次性或可重复领取
        if (cActivity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_ONCE
            || cActivity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_CYCLE)
        {
            int iRewardTimes = 0;
            iRewardTimes = cActivity.GetCycRewardTimes(nActivityId);
            //一次性
            if (cActivity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_ONCE)
            {
                // For one-time activities, claimable times win, then any earlier claim gives
                // Finish. With threshold 100, a total of 150 and no claim gives Enable; after one
                // claim it gives Finish.
                if (iRewardTimes > 0)
                {
                    eState = EActivityrRewardState.EABT_Enable;
                }
                else if (cPlayerData.iRewardedTimes >= 1)
                {
                    eState = EActivityrRewardState.EABT_Finish;
                }
                else
                {
                    eState = EActivityrRewardState.EABT_Disable;
                }
            }
            else//可重复领取
            {
                // Repeatable activities never reach Finish. They show Enable while claims remain
                // and Disable otherwise.
                if (iRewardTimes > 0)
                {
                    eState = EActivityrRewardState.EABT_Enable;
                }
                else
                {
                    eState = EActivityrRewardState.EABT_Disable;
                }
            }
        }
        //分档领取累积式和独立领取
        else if (cActivity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_STEP
                 || cActivity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_IDEPENDENT)
        {           
            // nIndex is zero-based for both the threshold and the bit in byteStepRewardedFlag, and
            // a reached step whose bit is set is Finish. For example, total 300 with threshold 200
            // and the bit clear gives Enable.
            int iAmount = cPlayerData.iAccumulationAmount;
            int iThreshold = GetStepThreshold(nActivityId, nIndex);
            if (iAmount >= iThreshold)
            {
                if (BitOperator.GetBitFlag(cPlayerData.byteStepRewardedFlag, nIndex))
                {
                    eState = EActivityrRewardState.EABT_Finish;
                }
                else
                {
                    eState = EActivityrRewardState.EABT_Enable;
                }
            }
            else
            {
                eState = EActivityrRewardState.EABT_Disable;
            }            
        }

        return eState;
    }
    //构造活动数据列表
    public List<ActivityData> GetAccumulationActivityDataList(int nActivityId)
    {
        // Builds one entry per step. Threshold and state use the zero-based i, while title and
        // rewards use i + 1 to match those methods' one-based indexing.
        List<ActivityData> cActivityDataList = new List<ActivityData>();
        SYSActivityAccumulation cActivity = (SYSActivityAccumulation)Singleton<SYSActivitySystem>.Instance().GetAcivity(nActivityId);
        if (cActivity == null)
        {
            return cActivityDataList;
        }
       
        int nStepNum = cActivity.GetStepNum(nActivityId);
        for (int i = 0; i < nStepNum; i++)
        {
            ActivityData cActivityData = new ActivityData();
            cActivityData.eActivityType = EActivityType.EAT_Accumulation;
            cActivityData.kListData = new List<ResData>();
            // The activity is looked up again on each pass. A null result stops the loop and
            // returns the steps built so far.
            cActivity = (SYSActivityAccumulation)Singleton<SYSActivitySystem>.Instance().GetAcivity(nActivityId);
            if (cActivity == null)
            {
                break;
            }
            int iThreshold = cActivity.GetStepThreshold(nActivityId, i);

            // The step description from the table acts as a format string, and the threshold text
            // from ReplaceAmount fills its first placeholder.
            cActivityData.strDesc = string.Format(cActivity.GetAccumulationActivityTitle(nActivityId, i + 1), cActivity.ReplaceAmount(nActivityId, iThreshold));
            List<string> alRewardList = cActivity.GetStepRewardDataList(nActivityId, i + 1);
            List<ResData> cResDatas = new List<ResData>();
            for (int j = 0; j < alRewardList.Count; j++)
            {
                ResData cResData = new ResData();
                cResData = SYSInfoSystem.Instance().FillResData(alRewardList[j]);
                cResDatas.Add(cResData);
            }
            cActivityData.kListData = cResDatas;

            EActivityrRewardState eState = cActivity.GetCycleState(nActivityId, i);
            cActivityData.eState = eState;
            cActivityDataList.Add(cActivityData);
        }
        return cActivityDataList;
    }

    //发送
    public void OnReqAccumulationReward(int nActivityId, int nStep,int nSelectIndex)
    {
        // Builds the same four-value layout that OnAcivityEvent reads back: activity id, REWARDED,
        // step, then the selected reward index.
        GameEvent cGameEvent = new GameEvent();
        cGameEvent.intparam = new List<int>();
        cGameEvent.intparam.Add(nActivityId);
        cGameEvent.intparam.Add((int)ACTIVITYEVENTTYPE.EVENT_TYPE_REWARDED);
        cGameEvent.intparam.Add(nStep);
        cGameEvent.intparam.Add(nSelectIndex);
        Game.Instance().GetNetMsgSender().Send(cGameEvent, ProtocolType.CS_ACTIVITY_EVENT);

        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(905, 0.1f, 5.0f);
    }
    //累积式循环领取的次数
    public int GetCycRewardTimes(int nActivityId)
    {
        // The claimable count is the number of allowed claims minus claims already made, clamped
        // at zero. One-time allows total / nParam4 capped at 1; repeatable allows total / nParam4,
        // so 350 / 100 = 3 with one claim made leaves 2. Other rule types allow 0, and a missing
        // table row, activity or player data also gives 0.
        int nRewardTimes = 0;
        CSVActivity.Item cActivityItem = CSVActivity.Instance().GetItem(nActivityId);
        if (cActivityItem == null)
        {
            return nRewardTimes;
        }
        SYSActivityAccumulation cActivity = (SYSActivityAccumulation)Singleton<SYSActivitySystem>.Instance().GetAcivity(nActivityId);
        if (cActivity == null)
        {
            return nRewardTimes;
        }
        AccumulationActivityPlayerData cPlayerData = Singleton<SYSActivitySystem>.Instance().GetAccumulationActivityPlayerDataById(nActivityId);
        if (cPlayerData == null)
        {
            return nRewardTimes;
        }

        int nTimes = 0;     //可以领取总的次数
        if (cActivity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_ONCE)
        {
            int iAmount = cPlayerData.iAccumulationAmount;
            nTimes = iAmount / cActivityItem.nParam4;
            if (nTimes > 1)
            {
                nTimes = 1;
            }
        }
        else if (cActivity.GetActivityCycType(nActivityId) == SYSActivityAccumulation.CYCLETYPE.CYCLE_TYPE_CYCLE)
        {
            int iAmount = cPlayerData.iAccumulationAmount;
            nTimes = iAmount / cActivityItem.nParam4;
        }
        nRewardTimes = nTimes - cPlayerData.iRewardedTimes;

        if (nRewardTimes < 0)
        {
            nRewardTimes = 0;
        }
        return nRewardTimes;
    }
    //是否为选择奖励
    public bool IsChooseRewardActivity(int nActivityId, int nIndex)
    {
        // Special activities answer from the first matching special row. Otherwise nIndex is
        // zero-based into the reward row list, unlike the one-based step of GetStepRewardDataList,
        // and an index outside the list gives false. The result is true when the row's reward type
        // is 0.
        if (IsChooseCardActivitySp(nActivityId))//处理特殊活动
        {
            foreach (var kv in CSVAccumulationActivityRewardsSpecial.Instance().m_kItems)
            {
                CSVAccumulationActivityRewardsSpecial.Item rItem = kv.Value;
                if (rItem.iActivityId == nActivityId)
                {
                    return rItem.iRewardType == 0;
                }
            } 
        }
        List<CSVAccumulationActivityRewards.Item> cActivityList = new List<CSVAccumulationActivityRewards.Item>();
        cActivityList = GetAccumulationActivityItem(nActivityId);
        for (int i = 0; i < cActivityList.Count; i++)
        {
            if (i == nIndex)
            {
                return cActivityList[i].iRewardType == 0;
            }
        }
        return false;
    }
    //获取特殊活动的奖励信息
    public List<string> GetSpecialRewardDataList(int nActivityId)
    {
        // Formats only the first reward slot of each special row for the id, one entry per row.
        // Empty when the id has no special rows.
        List<string> cRewardData = new List<string>();
        foreach (var kv in CSVAccumulationActivityRewardsSpecial.Instance().m_kItems)
        {
            CSVAccumulationActivityRewardsSpecial.Item rItem = kv.Value;
            if (rItem.iActivityId == nActivityId)
            {
                cRewardData.Add(SYSInfoSystem.Instance().FormatReward(rItem.strReward1Param1.ToString(), rItem.strReward1Param2.ToString(), rItem.strReward1Param3));
            }
        }
        return cRewardData;
    }
    //是否为特殊活动-可选择的激活卡活动
    public bool IsChooseCardActivitySp(int nActivityID)
    {    
        // True when any row in the special rewards table uses this id; every special-case branch
        // above depends on this test.
        foreach (var kv in CSVAccumulationActivityRewardsSpecial.Instance().m_kItems)
        {
            CSVAccumulationActivityRewardsSpecial.Item rItem = kv.Value;
            if (rItem.iActivityId == nActivityID)
            {
                return true;                
            }
        }
        return false;
    }   
   
}
