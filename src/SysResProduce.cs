/*
 * Client-side logic for resource production: it turns server harvest and plunder events into
 * display messages, works out production rates, red-dot notices and plunder payouts from
 * PlayerData and CSV tables, sends the related network requests, and matches cards against
 * resource-task conditions. Filled task condition slots are kept in an int bitmask where bit i
 * marks slot i (1 to 20). GetTaskSatisByCond claims one slot per card attribute,
 * GetTaskSatisByCard applies every attribute from GetCardConditions, and the recommendation
 * methods rank cards greedily by how many new slots each fills. A separate list-based path marks
 * TaskSet entries as enabled instead of setting bits. Event handlers only run after Init registers
 * them, and Exit removes the harvest and plunder ones through the stored delegates.
 */
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;

public class SysResProduce : Singleton<SysResProduce>
{
    /// <summary>
    /// Slot numbers run from RPT_MIN_COND_NUM to RPT_MAX_COND_NUM and map one-to-one onto bits
    /// 1..20 of a condition bitmask. Bit 0 is never used, which is why GetCardFillConditionsIndex
    /// subtracts one to get zero-based slot indices.
    /// </summary>
    public enum EResTaskCommonDef
    {
        RPT_MIN_COND_NUM = 1, //条件最小数
        RPT_MAX_COND_NUM = 20 //条件最大数
    }

    /// <summary>
    /// One condition slot of a task in the list-based matching path. IsCardFilledCondition skips
    /// entries whose isEnabled is already true and sets it when a card attribute claims the slot.
    /// </summary>
    public class TaskSet
    {
        public CSVResProductTaskCondition.Item item;
        public bool isEnabled;

        public TaskSet(CSVResProductTaskCondition.Item _item, bool _isEnabled)
        {
            item = _item;
            isEnabled = _isEnabled;
        }
    }

    /// <summary>
    /// A single attribute of a card, as a condition type and its value. GetCardConditions builds
    /// these, and both matching paths compare them against the task's condition rows.
    /// </summary>
    public class TaskCondition
    {
        public EResTaskConditionType type;
        public int value;
        public TaskCondition(EResTaskConditionType _type, int _value)
        {
            type = _type;
            value = _value;
        }
    }

    /// <summary>
    /// Pairs a card GUID with the number of new condition slots that card would fill.
    /// ResTaskGetRcommendCard sorts these to pick the best card.
    /// </summary>
    public class GUID_COND_NODE
    {
        public int iGuid;
        public int iCondCount;
    }
    
    public class TaskConditionItem
    {
        public EResTaskConditionType condition; //任务条件类型
        public int value; //任务条件值
        public TaskConditionItem(EResTaskConditionType _condition, int _value)
        {
            condition = _condition;
            value = _value;
        }
    }

    /// <summary>
    /// Upper bound on the cards ResTaskGetRcommendCards will recommend for one task, since its
    /// greedy loop runs at most this many rounds.
    /// </summary>
    public const int Max_TaskWarrior_Count = 5;
    /// <summary>
    /// Number of condition columns (nCond1..nCond20) per task row. Loops over slots use it as the
    /// inclusive upper slot number.
    /// </summary>
    public const int Max_TaskCondition = 20;
    public const int Max_ProcessingTask_Count = 3;

    public enum TaskState
    {
        None = 0,
        UnStart = 1, //未开始
        InProgress = 2, //进行中
        FInished = 3 //已完成
    }
    //资源显示脏标志
    public int m_nResMsgDirtyflag = 0;
    //显示列表
    public List<string> m_ResMsgList = new List<string>();
    /// <summary>
    /// The three handlers are kept in fields so that Exit unregisters the same delegate instances
    /// that Init registered.
    /// </summary>
    public MessageDispatcher.GameEventFunc m_FuncHarvest = null;
    public MessageDispatcher.GameEventFunc m_FuncPlunder = null;
    public MessageDispatcher.GameEventFunc m_FuncBePlunder = null;

    //已接受的tasklist;
    //正在进行的任务,for task finished reward button;
    List<TaskSet> m_kListCurTaskSet = new List<TaskSet>();
    /// <summary>
    /// Hooks this system into the dispatcher and the broadcast system. Each broadcast parser is
    /// registered under the same ID it checks for internally, 6001 to 6003.
    /// </summary>
    public void Init()
    {
        m_FuncHarvest = OnEventHarvestRes;
        MessageDispatcher.Instance().RegeditEventFunc(MessageDef.ET_RES_PRODUCE_GET_GLOD, m_FuncHarvest);
        m_FuncPlunder = OnPlunderHarvestRes;
        MessageDispatcher.Instance().RegeditEventFunc(MessageDef.ET_RES_PLUNDER, m_FuncPlunder);
        m_FuncBePlunder = OnBePlunderHarvestRes;
        MessageDispatcher.Instance().RegeditEventFunc(MessageDef.ET_RES_BE_PLUNDER, m_FuncBePlunder);
        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc(6001, OnBroadcastOpen);
        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc(6002, OnBroadcastLeveUp);
        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc(6003, OnBroadcastPlunderWin);
        MessageDispatcher.Instance().RegeditEventFunc(MessageDef.ET_RES_NO_RECORD, OnRecvNotFindTarget);
    }

    /// <summary>
    /// Unregisters the harvest and plunder handlers and clears their fields. The broadcast parsers
    /// and the not-found handler registered in Init are not touched here.
    /// </summary>
    public void Exit()
    {
        MessageDispatcher.Instance().UnRegeditEventFunc(MessageDef.ET_RES_PRODUCE_GET_GLOD, m_FuncHarvest);
        m_FuncHarvest = null;
        MessageDispatcher.Instance().UnRegeditEventFunc(MessageDef.ET_RES_PLUNDER, m_FuncPlunder);
        m_FuncPlunder = null;
        MessageDispatcher.Instance().UnRegeditEventFunc(MessageDef.ET_RES_BE_PLUNDER, m_FuncBePlunder);
        m_FuncBePlunder = null;
    }

    /// <summary>
    /// Reads the harvest result from the current GameEvent and builds one display line. intparam
    /// holds, in order, the unit index, the souls gained, a signed adjustment and its state code.
    /// The line is the unit name plus the gain, followed by a reason and amount when the adjustment
    /// is non-zero.
    /// </summary>
    void OnEventHarvestRes()
    {
        GameEvent kEvent = PlayerData.Instance().GetGameEvent();
        string strmsg = string.Empty;
      
        int nIndex = kEvent.intparam[0];
        int nGetSoul = kEvent.intparam[1];
        int nAffect = kEvent.intparam[2];
        int nAffectState = kEvent.intparam[3];

        // The unit row is looked up under key nIndex + 1, so the event's index is one less than
        // the CSV key. With no row, nothing is shown or broadcast.
        CSVResProductUnit.Item kResItem = CSVResProductUnit.Instance().GetItem(nIndex+1);
        if(kResItem == null)
        {
            return;
        }

        strmsg = kResItem.strName + ConstString.GetCardSoul + nGetSoul.ToString() + ",";

        // A positive adjustment picks a bonus reason from state 2 or 4, a negative one picks a
        // loss reason from state 1 or 3. Any other state leaves the reason empty, so only the
        // number is appended.
        if (nAffect > 0)
        {
            string strReason = string.Empty;
            if (nAffectState == 2)
            {
                strReason = ConstString.CardSoulIncrease;
            }
            else if (nAffectState == 4)
            {
                strReason = ConstString.RewardCardSoul;
            }
            strmsg = strmsg + strReason + nAffect.ToString();
        }
        else if(nAffect < 0)
        {
            // The loss is negated so the message shows a positive amount. For example, -30 is
            // shown as 30 after the loss reason.
            nAffect = nAffect * (-1);
            string strReason = string.Empty;
            if (nAffectState == 1)
            {
                strReason = ConstString.DisasterCardSoulLoss;
            }
            else if (nAffectState == 3)
            {
                strReason = ConstString.RiotCardSoulLoss;
            }
            strmsg = strmsg + strReason + nAffect.ToString();
        }
        else
        {
            // With no adjustment, the whole line is wrapped in the TextFormat template instead of
            // getting a reason appended.
            strmsg = string.Format(ConstString.TextFormat, strmsg);
        }
       

        m_ResMsgList.Add(strmsg);
        // The dirty counter goes up once for each appended line, so its value changes whenever
        // m_ResMsgList grows.
        m_nResMsgDirtyflag++;

        // nAffect has already been negated for losses, so listeners get its absolute value;
        // nAffectState is what still tells a gain from a loss.
        MessageHelper.Broadcast(MessageName.MN_HandlerEventHarvestRes, nIndex, nGetSoul,nAffect,nAffectState);

        OSSLog.Fengdi.Havest(nGetSoul);
    }
    /// <summary>
    /// Builds a plunder-success line from the target name in strparam[0] and the win count in
    /// intparam[0], and appends it to the shared message list.
    /// </summary>
    void OnPlunderHarvestRes()
    {
        GameEvent kEvent = PlayerData.Instance().GetGameEvent();

        int nWinCount = kEvent.intparam[0];
        string strTargetName = kEvent.strparam[0];
        string strmsg = string.Empty;

        strmsg = string.Format(ConstString.PlunderSuccess, strTargetName, nWinCount);
        m_ResMsgList.Add(strmsg);
        m_nResMsgDirtyflag++;
    }
    /// <summary>
    /// Handles being plundered. It returns without any message unless there are at least two ints
    /// (state and amount lost) and one string (plunderer name).
    /// </summary>
    void OnBePlunderHarvestRes()
    {
        GameEvent kEvent = PlayerData.Instance().GetGameEvent();

        if (kEvent.intparam.Count < 2 || kEvent.strparam.Count < 1)
        {
            return;
        }

        int nState = kEvent.intparam[0];
        int nLoseCount = kEvent.intparam[1];
        string strPlunderName = kEvent.strparam[0];
        string strmsg = string.Empty;

        strmsg = string.Format(ConstString.BePlunder, strPlunderName, nLoseCount);
        m_ResMsgList.Add(strmsg);
        m_nResMsgDirtyflag++;

        // State 1 selects the UT_ResProduce12 notice text and any other state selects
        // UT_ResProduce19. Both get the same name and amount arguments.
        if (nState == 1)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UT_ResProduce12,strPlunderName, nLoseCount));
        }
        else
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UT_ResProduce19, strPlunderName, nLoseCount));
        }
    }

    //=================================================================
    //是否有可以采集的资源
    public bool IsHaveCanHarvestRes()
    {
        SCResourceProduceAsset kResAsset = PlayerData.Instance().GetDataObject<SCResourceProduceAsset>(DataTypeIndex.DTI_Res);

        return kResAsset == null && false;
    }

    /// <summary>
    /// Returns the output rate for one unit, or the summed rate of all units when bTotal is set.
    /// With bTotal false, iIndex must be a valid position in arrUnit. Returns 0 when the asset or
    /// its unit list is missing.
    /// </summary>
    public int GetResProduceRate(int iIndex,bool bTotal)
    {
        SCResourceProduceAsset kResAsset = PlayerData.Instance().GetDataObject<SCResourceProduceAsset>(DataTypeIndex.DTI_Res);
        if(kResAsset == null || kResAsset.arrUnit == null)
        {
            return 0;
        }

        if(bTotal)
        {
            // Each unit contributes the rate of its current level's CSV row. Units whose level has
            // no row add 0.
            int iTotalRate = 0;
            for (int nIndex = 0; nIndex < kResAsset.arrUnit.Count; nIndex++ )
            {
                iTotalRate += GetLevelResProduceRate(nIndex,kResAsset.arrUnit[nIndex].iLevel);
            }

            //活动加成
            SYSActivityResProduce kActivityResProduce = null;
            // Uses the first activity the enumeration yields that is of type ACT_RES_PRODUCE and
            // currently open. Activities without a runtime instance are skipped.
            foreach (KeyValuePair<int, CSVActivity.Item> csvPair in CSVActivity.Instance().m_kItems)
            {
                CSVActivity.Item kTemplet = csvPair.Value;
                SYSAcivityBase kActivity = Singleton<SYSActivitySystem>.Instance().GetAcivity(kTemplet.id);
                if (kActivity == null)
                {
                    continue;
                }

                if (kTemplet.nType == (int)ActivityType.ACT_RES_PRODUCE && kActivity.IsOpen())
                {
                    kActivityResProduce = Singleton<SYSActivitySystem>.Instance().GetAcivity(kTemplet.id) as SYSActivityResProduce;
                    break;
                }
            }

            // The bonus multiplies the summed rate as a float, and the result is truncated toward
            // zero. For example, rates 10 and 25 give 35, and a 1.5 bonus gives 52.
            float fTotalRate = iTotalRate;
            if (kActivityResProduce != null)
            {
                fTotalRate = fTotalRate * kActivityResProduce.GetActitivyRateParam();
            }

            
            return (int)fTotalRate;

        }

        return GetLevelResProduceRate(iIndex, kResAsset.arrUnit[iIndex].iLevel);

        
    }


    /// <summary>
    /// Rate of the unit at nCityIndex and level iLevel from its CSV row, or 0 when no row matches.
    /// A 0 here is what HasNotice treats as an unopened unit.
    /// </summary>
    public int GetLevelResProduceRate(int nCityIndex,int iLevel)
    {
        CSVResProductUnit.Item resItem = GetResProductCSVItem(nCityIndex,iLevel);
        if (resItem == null)
            return 0;

        return resItem.nRate;
    }

    /// <summary>
    /// Scans every unit row for one matching both the index and the level. On a match it returns
    /// true with that row's money and card-soul costs; otherwise both outs are -1 and the result is
    /// false.
    /// </summary>
    public bool GetUnitUpgradePayInfo(int iUnitID, int iLevel, out int nMoney, out int nCardSoul)
    {
        CSVResProductUnit.Item kItem = null;
        foreach (KeyValuePair<int, CSVResProductUnit.Item> csvPair in CSVResProductUnit.Instance().m_kItems)
        {
            CSVResProductUnit.Item kTemplet = csvPair.Value;
            if (kTemplet.nLevel == iLevel && kTemplet.nIndex == iUnitID)
            {
                kItem = kTemplet;
                break;
            }
        }

        if (kItem == null)
        {
            nMoney = -1;
            nCardSoul = -1;
            return false;
        }
        else
        {
            nMoney = kItem.nMoney;
            nCardSoul = kItem.nCardSoul;
            return true;
        }
    }

    //是否有提示
    public bool HasNotice()
    {
        SCResourceProduceAsset kResAsset = PlayerData.Instance().GetDataObject<SCResourceProduceAsset>(DataTypeIndex.DTI_Res);
        if (kResAsset == null)
        {
            return false;
        }
        SCResourceProduceAsset.ResUnit kUnit = null;
        int nDeltaTime = 0;
        int nRate = 0;
        double iTotRes = 0;
        const int maxHarvestTime = 8;
        for (int i = 0; i < kResAsset.arrUnit.Count; i++)
        {
            kUnit = kResAsset.arrUnit[i];
            // The elapsed time since the unit was last harvested, taken from the server clock.
            nDeltaTime = Singleton<UT_TimeSystem>.Instance().GetServerTimeSpan((ulong)kUnit.harvesttime);
            nRate = Singleton<SysResProduce>.Instance().GetResProduceRate(i, false);
            // 没有开启的跳过
            if (nRate == 0)
                continue;

            // The accrued amount is rate times elapsed time over 60, using integer division, plus
            // the unit's leftover. The threshold is rate × 60 × 8. For example, rate 10 gives a
            // threshold of 4800, reached after an elapsed value of 28800 with no leftover.
            iTotRes = nRate * nDeltaTime/60 + kUnit.leftRes;
            // level of resource unit max is 8
            // it also hard code in client and sever both
            if (iTotRes >= nRate * 60 * maxHarvestTime)
            {
                return true;
            }
        }

        if (HasDefendNotice())
        {
            return true;
        }

        //接受的任务有红点
        if (HasTaskRewardNotice())
        {
            return true;
        }


        return false;
    }

    /// <summary>
    /// True if any enemy record has iType 2. A missing asset or list counts as no notice.
    /// </summary>
    public bool HasDefendNotice()
    {
        EnemyAsset kAsset = PlayerData.Instance().GetDataObject<EnemyAsset>(DataTypeIndex.DTI_Enemy);
        if (kAsset != null && kAsset.arrEnemyItem != null)
        {
            for (int i = 0; i < kAsset.arrEnemyItem.Count; ++i)
            {
                if (kAsset.arrEnemyItem[i].iType == 2)
                {
                    return true;
                }
            }
        }

        return false;
    }

    
    /// <summary>
    /// Broadcast parser for ID 6001. It needs exactly one string parameter, the player name, and
    /// formats it into the open-announcement template. Returns false, leaving strOutput null, on a
    /// wrong ID or parameter count.
    /// </summary>
    public bool OnBroadcastOpen(int nBroadcastID, List<string> strParam, List<int> intParam, out string strOutput)
    {
        strOutput = null;
        if (nBroadcastID != 6001)
        {
            return false;
        }
        if (strParam.Count != 1)
        {
            return false;
        }
        string strPlunderer = strParam[0];

        string strBroadcastFormatter = UTF8String.BroadcastFormatter(EBroadcastType.EB_ResProduct_Open);
        strOutput = string.Format(strBroadcastFormatter, strPlunderer);

        return true;
    }

    
    /// <summary>
    /// Parser for ID 6002. It needs exactly one string and at least one int; extra ints are
    /// ignored. Formats the name and the level into the level-up template.
    /// </summary>
    public bool OnBroadcastLeveUp(int nBroadcastID, List<string> strParam, List<int> intParam, out string strOutput)
    {
        strOutput = null;
        if (nBroadcastID != 6002)
        {
            return false;
        }
        if (strParam.Count != 1)
        {
            return false;
        }
        if (intParam.Count < 1)
        {
            return false;
        }

        string strPlunderer = strParam[0];
        int iLevel = intParam[0];

        string strBroadcastFormatter = UTF8String.BroadcastFormatter(EBroadcastType.EB_ResProduct_LevelUp);
        strOutput = string.Format(strBroadcastFormatter, strPlunderer, iLevel);

        return true;
    }
    
    /// <summary>
    /// Parser for ID 6003. It has the same parameter rules as the level-up parser and formats the
    /// name with the consecutive win count.
    /// </summary>
    public bool OnBroadcastPlunderWin(int nBroadcastID, List<string> strParam, List<int> intParam, out string strOutput)
    {
        strOutput = null;
        if (nBroadcastID != 6003)
        {
            return false;
        }
        if (strParam.Count != 1)
        {
            return false;
        }
        if (intParam.Count < 1)
        {
            return false;
        }

        string strPlunderer = strParam[0];
        int iContinuousWinCount = intParam[0];

        string strBroadcastFormatter = UTF8String.BroadcastFormatter(EBroadcastType.EB_ResProduct_Plunder_Win);
        strOutput = string.Format(strBroadcastFormatter, strPlunderer, iContinuousWinCount);

        return true;
    }
    //=======================================

    public void OnRecvNotFindTarget()
    {
        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UT_ResProduce10);
    }

    /// <summary>
    /// Linear scan over all unit rows for the first one whose index and level both match. Returns
    /// null when none does, and callers treat that as rate 0 or a failed lookup.
    /// </summary>
    public CSVResProductUnit.Item GetResProductCSVItem(int nCityIndex, int nLevel)
    {
        CSVResProductUnit.Item kItem = null;
        foreach (KeyValuePair<int, CSVResProductUnit.Item> csvPair in CSVResProductUnit.Instance().m_kItems)
        {
            CSVResProductUnit.Item kTemplet = csvPair.Value;
            if (kTemplet.nLevel == nLevel && kTemplet.nIndex == nCityIndex)
            {
                kItem = kTemplet;
                break;
            }
        }

        return kItem;
    }

    /// <summary>
    /// Sends the open or upgrade request for a unit with the chosen payment type. It then starts a
    /// screen wait through SYSMsgWaitSystem and plays the ceremony sound; nothing local changes
    /// until a reply arrives.
    /// </summary>
    public void OnReqUpgradeCity(int nIndex,int nType)
    {
        CSOpenResUnit kCmd = new CSOpenResUnit();
        kCmd.prototype = 500;
        kCmd.unitindex = nIndex;
        kCmd.ipaytype = nType;
        Game.Instance().GetNetMsgSender().Send(kCmd, ProtocolType.CS_RES_PRODUCE_OPEN_UNIT);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(501, 0.1f, 3.0f);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_WIDGET, "Common/ceremony", false, 1.0f, null);
    }
    /// <summary>
    /// Computes the plunder payout as resAttack × fight multiplier × activity multiplier × (100 −
    /// guild cut) / 100, truncated toward zero. For example, 1000 × 1.5 × 1.2 × 0.8 gives 1440.
    /// Returns 0 without using the activity or guild values when the resource asset is missing.
    /// </summary>
    public int GetFightPayRes()
    {
        int iResult = 0;
        float fActivityparam = 1.0f;
        //活动加成
        SYSActivityResProduce kActivityResProduce = null;
        // Same activity search as in GetResProduceRate, but it reads the plunder multiplier
        // instead of the rate multiplier.
        foreach (KeyValuePair<int, CSVActivity.Item> csvPair in CSVActivity.Instance().m_kItems)
        {
            CSVActivity.Item kTemplet = csvPair.Value;
            SYSAcivityBase kActivity = Singleton<SYSActivitySystem>.Instance().GetAcivity(kTemplet.id);
            if (kActivity == null)
            {
                continue;
            }

            if (kTemplet.nType == (int)ActivityType.ACT_RES_PRODUCE && kActivity.IsOpen())
            {
                kActivityResProduce = Singleton<SYSActivitySystem>.Instance().GetAcivity(kTemplet.id) as SYSActivityResProduce;
                break;
            }
        }

        if (kActivityResProduce != null)
        {
            fActivityparam = fActivityparam * kActivityResProduce.GetActivityPlunderParam();
        }

        int iGuideCutValue = 0;
        //联盟掠夺科技
        SCGuildBaseInfo kGuildBaseInfo = Singleton<SYSGuild>.Instance().OnGetGuildBaseInfo();
        // A guild id of 0 means no guild and no cut. Otherwise the cut percentage comes from the
        // tech row keyed by the guild level.
        if (kGuildBaseInfo.guild_info.id == 0)
        {
            iGuideCutValue = 0;
        }
        else
        {
            int iGuildLevel = (int)kGuildBaseInfo.guild_info.level;
            CSVGuildTech.Item kTemplet = CSVGuildTech.Instance().GetItem(iGuildLevel);
            iGuideCutValue = kTemplet.nPlunderPercentCount;
        }

        SCResourceProduceAsset arrRes = PlayerData.Instance().GetDataObject<SCResourceProduceAsset>(DataTypeIndex.DTI_Res);
        if (arrRes == null)
        {
            return iResult;
        }
        int nWinCount = arrRes.successcount;
        //战斗胜利次数
        CSVResProductFight.Item fightItem = CSVResProductFight.Instance().GetItem(nWinCount);
        if (fightItem == null)
        {
            fightItem = CSVResProductFight.Instance().GetItem(CSVResProductFight.Instance().m_kItems.Count - 1);
        }
        float fParam = 1.0f;
        if (fightItem != null)
        {
            fParam = fightItem.fParam;
        }

        //等级压制
        int playerZhanli = SYSInfoSystem.Instance().GetZhanliLevel();
        // resAttack is 0 when there is no row for the player's zhanli level, so the whole payout
        // is then 0.
        CSVZhanliLevel.Item zhanliItem = CSVZhanliLevel.Instance().GetItem(playerZhanli);
        int resAttack = 0;
        if (zhanliItem != null)
        {
            resAttack = zhanliItem.nResAttack;
        }
       

        float fGuide = (100 - iGuideCutValue) / 100.0f ;
        
        iResult =(int)(resAttack * fParam * fActivityparam * fGuide);

        return iResult;
    }

    /// <summary>
    /// Sends the harvest request for one unit. The screen wait is tied to ET_RES_PRODUCE_GET_GLOD,
    /// the same event OnEventHarvestRes is registered for in Init.
    /// </summary>
    public void SendReqHarvest(int iIndex)
    {
        CSHarvestResUnit kNetCmd = new CSHarvestResUnit();
        kNetCmd.prototype = 502;
        kNetCmd.unitindex = iIndex;
        Game.Instance().GetNetMsgSender().Send(kNetCmd, ProtocolType.CS_RES_PRODUCE_GET_RES);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForGameEvent(MessageDef.ET_RES_PRODUCE_GET_GLOD, 0.5f, 3.0f);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_WIDGET, "ResProduce/Harvest", false, 1.0f, null);
    }

    /// <summary>
    /// Returns the name of the first unit row the enumeration yields with this index, whatever its
    /// level. Returns an empty string if none matches.
    /// </summary>
    public string GetCityName(int nIndex)
    {
        string str = string.Empty;
        foreach (KeyValuePair<int, CSVResProductUnit.Item> csvPair in CSVResProductUnit.Instance().m_kItems)
        {
            CSVResProductUnit.Item kTemplet = csvPair.Value;
            if (kTemplet.nIndex == nIndex)
            {
                str = kTemplet.strName;
                break;
            }
        }
        return str;
    }

    /// <summary>
    /// Sends a PvP find-target request of type 1 with target 0, then starts a screen wait. A failed
    /// search is reported through OnRecvNotFindTarget, registered in Init.
    /// </summary>
    public void OnReqFindTarget()
    {
        CSPvPFindTarget kNetCmd = new CSPvPFindTarget();
        kNetCmd.prototype = 570;
        kNetCmd.pvptype = 1;
        kNetCmd.targetid = 0;

        Game.Instance().GetNetMsgSender().Send(kNetCmd, ProtocolType.CS_PVP_FIND_RES_TARGET);

        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_WIDGET, "Common/ceremony", false, 1.0f, null);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(600, 0.1f, 5.0f);
    }

    public void OnRecFindTargetMsg()
    {
        MessageHelper.Broadcast(MessageName.MN_ResProduceFindTarget);
    }

    /// <summary>
    /// Sends the same find-target command as OnReqFindTarget but with type 2 and the given target
    /// id.
    /// </summary>
    public void OnReqRevange(int nId)
    {
        CSPvPFindTarget kNetCmd = new CSPvPFindTarget();
        kNetCmd.prototype = 570;
        kNetCmd.pvptype = 2;
        kNetCmd.targetid = nId;

        Game.Instance().GetNetMsgSender().Send(kNetCmd, ProtocolType.CS_PVP_FIND_RES_TARGET);
    }

    /// <summary>
    /// Opens the formation UI and fills its enemy header from the cached PvP info. At each missing
    /// piece it returns early, leaving the UI open without the header. Only warriors with a
    /// positive card id are listed, in their stored order.
    /// </summary>
    public void OnEnterBuZhen()
    {
        GameObject kBuZhenUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUZHEN, 1, -1);
        if (kBuZhenUI == null)
        {
            return;
        }
        UIBuzhenMain kBuZhenMainComponent = kBuZhenUI.GetComponent<UIBuzhenMain>();
        if (kBuZhenMainComponent == null)
        {
            return;
        }

        SCPvPInfo kPVPInfo = PlayerData.Instance().GetDataObject<SCPvPInfo>(DataTypeIndex.DTI_PVP);
        if (kPVPInfo == null || kPVPInfo.kWarriorInfo == null)
        {
            return;
        }
        List<int> myCardID = new List<int>();
        for (int i = 0; i < kPVPInfo.kWarriorInfo.Count; i++)
        {
            if (kPVPInfo.kWarriorInfo[i].csvcardid > 0)
            {
                myCardID.Add(kPVPInfo.kWarriorInfo[i].csvcardid);
            }
        }

        kBuZhenMainComponent.SetEnemyHead(myCardID, kPVPInfo.strName);
    }

    /// <summary>
    /// Reuses the find-target command shape (type 2, record id as target) but sends it under the
    /// enemy-reward protocol type.
    /// </summary>
    public void OnReqGetDefendReward(int nRecordId)
    {
        CSPvPFindTarget kNetCmd = new CSPvPFindTarget();
        kNetCmd.prototype = 570;
        kNetCmd.pvptype = 2;
        kNetCmd.targetid = nRecordId;

        Game.Instance().GetNetMsgSender().Send(kNetCmd, ProtocolType.CS_RES_GET_ENEMY_REWARD);
    }

    public void OnRecEnemyAssetUpdate()
    {
        MessageHelper.Broadcast(MessageName.MN_ResProduceEnemyUpdate);
    }

    /// <summary>
    /// Builds the border texture path from the quality number. For example, quality 3 gives
    /// "UI/ResProduce/bg_ResTaskBroder3_Tex".
    /// </summary>
    public string GetTexNameByTaskQuality(int nQuality)
    {
        return "UI/ResProduce/bg_ResTaskBroder" + nQuality.ToString() + "_Tex";
    }

    /// <summary>
    /// Collects the rewards of every tier whose required count is positive, in tier order 1..5.
    /// nType 1 returns them all. Any other nType returns at most two, the last collected tier then
    /// the one before it, so the order is reversed. For tiers 1, 2 and 4 the full list is [r1, r2,
    /// r4] and the short list is [r4, r2].
    /// </summary>
    public List<ResData> GetTaskRewardById(int nTaskId,int nType)
    {
        List<ResData> arrReward = new List<ResData>();
        CSVResProductTaskReward.Item reward = CSVResProductTaskReward.Instance().GetItem(nTaskId);
        if (reward == null)
        {
            return arrReward;
        }

        //第1档奖励,现在不是按照职业分了
        if (reward.nRewardCond1 > 0)
        {
            ResData item1 = SYSInfoSystem.Instance().FillResData(reward.strReward1);
            arrReward.Add(item1);
        }
        //第2档奖励
        if (reward.nRewardCond2 > 0)
        {
            ResData item2 = SYSInfoSystem.Instance().FillResData(reward.strReward2);
            arrReward.Add(item2);
        }
        //第3档奖励
        if (reward.nRewardCond3 > 0)
        {
            ResData item3 = SYSInfoSystem.Instance().FillResData(reward.strReward3);
            arrReward.Add(item3);
        }
        //第4档奖励
        if (reward.nRewardCond4 > 0)
        {
            ResData item4 = SYSInfoSystem.Instance().FillResData(reward.strReward4);
            arrReward.Add(item4);
        }
        //第5档奖励
        if (reward.nRewardCond5 > 0)
        {
            ResData item5 = SYSInfoSystem.Instance().FillResData(reward.strReward5);
            arrReward.Add(item5);
        }

        if (nType == 1)
        {
            return arrReward;
        }

        int iCurIndex = arrReward.Count - 1;
        List<ResData> arrRewardShow = new List<ResData>();

        if (iCurIndex >= 0)
        {
            arrRewardShow.Add(arrReward[iCurIndex]);
        }
        int iCurIndex2 = iCurIndex - 1;
        if (iCurIndex2 >= 0)
        {
            arrRewardShow.Add(arrReward[iCurIndex2]);
        }
       

        return arrRewardShow;
    }

    /// <summary>
    /// Splits the server task list by start time: ETST_Free takes tasks with start time 0, and both
    /// ETST_Process and ETST_Finish take tasks started after 0, so those two return the same set.
    /// Quality-5 tasks come first, then the rest, each group in server order. Tasks without a CSV
    /// row are dropped, and a missing asset gives an empty list.
    /// </summary>
    public List<ResTask> GetResTaskByType(ETaskShowType eType)
    {
        List<ResTask> arrSpeiclResTask = new List<ResTask>();
        List<ResTask> arrNoramlResTask = new List<ResTask>();
        SCResourceProduceAsset kResProduceInfo = PlayerData.Instance().GetDataObject<SCResourceProduceAsset>(DataTypeIndex.DTI_Res);
        if (kResProduceInfo == null || kResProduceInfo.arrTask == null)
            return arrNoramlResTask;
        for (int i = 0; i < kResProduceInfo.arrTask.Count; ++i)
        {
            switch (eType)
            {
                case ETaskShowType.ETST_Free:
                    {

                        if (kResProduceInfo.arrTask[i].iStartTime == 0)
                        {
                            int iCsvTaskId = kResProduceInfo.arrTask[i].iCsvTaskId;
                            CSVResProductTask.Item kCsvResTask = CSVResProductTask.Instance().GetItem(iCsvTaskId);
                            if (kCsvResTask == null)
                                continue;
                            if (kCsvResTask.nQuality == 5)
                            {
                                arrSpeiclResTask.Add(kResProduceInfo.arrTask[i]);
                            }
                            else 
                            {
                                arrNoramlResTask.Add(kResProduceInfo.arrTask[i]);
                            }
                        }
                    }break;
                case ETaskShowType.ETST_Process:
                case ETaskShowType.ETST_Finish:
                    {
                        if (kResProduceInfo.arrTask[i].iStartTime > 0)
                        {
                            int iCsvTaskId = kResProduceInfo.arrTask[i].iCsvTaskId;
                            CSVResProductTask.Item kCsvResTask = CSVResProductTask.Instance().GetItem(iCsvTaskId);
                            if (kCsvResTask == null)
                                continue;

                            if (kCsvResTask.nQuality == 5)
                            {
                                arrSpeiclResTask.Add(kResProduceInfo.arrTask[i]);
                            }
                            else
                            {
                                arrNoramlResTask.Add(kResProduceInfo.arrTask[i]);
                            }
                        }
                    }break;
                default:
                    break;
            }

        }
        for (int j = 0; j < arrNoramlResTask.Count; ++j )
        {
            arrSpeiclResTask.Add(arrNoramlResTask[j]);
        }

        return arrSpeiclResTask;
    }

    /// <summary>
    /// Converts minutes to whole hours by integer division before formatting. For example, 90
    /// minutes shows as 1 hour.
    /// </summary>
    public string GetTaskNeedTimeDesc(int nMin)
    {
        int nHour = nMin / 60;
        return string.Format(ConstString.UI_ResProduceNotice01, nHour);
    }

    /// <summary>
    /// Maps a zero-based tier index 0..4 to the reward-count columns 1..5. Returns -1 for an
    /// unknown task or any other index.
    /// </summary>
    public int GetTaskNeedConditonByIndex(int nTaskID,int nIndex)
    {
        int nNeed = -1;
        CSVResProductTaskReward.Item csvItem = CSVResProductTaskReward.Instance().GetItem(nTaskID);
        if(csvItem == null)
        {
            return nNeed;
        }

        switch (nIndex)
        {
            case 0:
                {
                    nNeed = csvItem.nRewardCond1;
                }break;
            case 1:
                {
                    nNeed = csvItem.nRewardCond2;
                }break;
            case 2:
                {
                    nNeed = csvItem.nRewardCond3;
                }break;
            case 3:
                {
                    nNeed = csvItem.nRewardCond4;
                }break;
            case 4:
                {
                    nNeed = csvItem.nRewardCond5;
                }break;
            default:
                {

                }break;
        }

        return nNeed;
    }

    /// <summary>
    /// Resolves a condition row to an icon path when nType is 1, or to a display name otherwise.
    /// The switch sets both, and the unused one is discarded. Unknown condition ids or types give
    /// an empty string. The int.Parse calls throw FormatException if strValue is not numeric.
    /// </summary>
    public string GetConditionIcon(int nConditionId, int nType)
    {
        string strIcon = string.Empty;
        string strName = string.Empty;
        string strPath = "UI/ResProduce/";
        CSVResProductTaskCondition.Item csvCondition = CSVResProductTaskCondition.Instance().GetItem(nConditionId);
        if (csvCondition == null)
        {
            return strIcon;
        }

        switch (csvCondition.nType)
        {
            case (int)EResTaskConditionType.ERTCT_Id:
                {
                    // A card-id condition may list several ids separated by '|'. With more than
                    // one, only the first card's name is used and no icon is set. With a single
                    // id, the card's sprite becomes the icon and the name is empty.
                    string[] strValue = csvCondition.strValue.Split('|');
                    if (strValue.Length > 1)
                    {
                        int iCsvId = int.Parse(strValue[0]);
                        CSVCard.Item cardItem = CSVCard.Instance().GetItem(iCsvId);
                        if (cardItem != null)
                        {
                            strName = cardItem.strName;
                        }
                    }
                    else
                    {
                        int iCsvId = int.Parse(strValue[0]);
                        CSVCard.Item cardItem = CSVCard.Instance().GetItem(iCsvId);
                        if (cardItem != null)
                        {
                            strIcon = cardItem.strSprite;
                        }
                        strName = string.Empty;
                    }
                }
                break;
            case (int)EResTaskConditionType.ERTCT_Zhanli:
                {
                    // A zhanli condition shows its raw threshold text as the name with a fixed
                    // power icon.
                    strName = csvCondition.strValue;
                    strIcon = strPath + "icon_Task_Power_Tex";
                }
                break;
            // Gender, quality and military-type conditions set only an icon, chosen by value.
            // Values outside the listed cases leave both strings empty.
            case (int)EResTaskConditionType.ERTCT_Gender:
                {
                    int iValue = int.Parse(csvCondition.strValue);
                    switch (iValue)
                    {
                        case 1:
                            {
                                strIcon = strPath + "icon_Task_Gender1_Tex";
                            }
                            break;
                        case 2:
                            {
                                strIcon = strPath + "icon_Task_Gender2_Tex";
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case (int)EResTaskConditionType.ERTCT_Quality:
                {
                    int iValue = int.Parse(csvCondition.strValue);
                    switch (iValue)
                    {
                        case 1:
                            {
                                strIcon = strPath + "icon_Task_Quality1_Tex";
                            }
                            break;
                        case 2:
                            {
                                strIcon = strPath + "icon_Task_Quality2_Tex";
                            }
                            break;
                        case 3:
                            {
                                strIcon = strPath + "icon_Task_Quality3_Tex";
                            }
                            break;
                        case 4:
                            {
                                strIcon = strPath + "icon_Task_Quality4_Tex";
                            }break;
                        case 5:
                            {
                                strIcon = strPath + "icon_Task_Quality5_Tex";
                            }break;
                        default:
                            break;
                    }
                }
                break;
            // Nation values 1..4 set both an icon and the matching faction name.
            case (int)EResTaskConditionType.ERTCT_Nation:
                {
                    int iValue = int.Parse(csvCondition.strValue);
                    switch (iValue)
                    {
                        case 1:
                            {
                                strIcon = strPath + "icon_Task_Nation1_Tex";
                                strName = ConstString.CardBrowse_Wei;
                            }
                            break;
                        case 2:
                            {
                                strIcon = strPath + "icon_Task_Nation2_Tex";
                                strName = ConstString.Shu;
                            } break;
                        case 3:
                            {
                                strIcon = strPath + "icon_Task_Nation3_Tex";
                                strName = ConstString.CardBrowse_Wu;
                            }break;
                        case 4:
                            {
                                strIcon = strPath + "icon_Task_Nation4_Tex";
                                strName = ConstString.CardBrowse_Other;
                            }break;
                        default:
                            break;
                    }
                }
                break;
            case (int)EResTaskConditionType.ERTCT_Militype:
                {
                    int iValue = int.Parse(csvCondition.strValue);
                    switch (iValue)
                    {
                        case 0:
                            {
                                strIcon = strPath + "icon_Task_MiliType0_Tex";
                            } break;
                        case 1:
                            {
                                strIcon = strPath + "icon_Task_MiliType1_Tex";
                            } break;
                        case 2:
                            {
                                strIcon = strPath + "icon_Task_MiliType2_Tex";
                            } break;
                        default:
                            break;
                    }
                }
                break;
            case (int)EResTaskConditionType.ERTCT_Passive:
                {
                   // For passive conditions the value is a skill type. It is mapped to a skill id
                   // to find the name, while the icon path is the same for every passive.
                   int iskillType =  int.Parse(csvCondition.strValue);
                   int iSkillId = Singleton<SYSCardSystem>.Instance().GetPassiveSkillIdByType(iskillType);
                   CSVPassiveSkill.Item skillItem = CSVPassiveSkill.Instance().GetItem(iSkillId);
                   if (skillItem != null)
                   {
                       strName = skillItem.strName;
                   }
                  string  name = "PassiveSkill_Tex";
                  strIcon = "UI/PassiveSkill/" + name;
                }break;
            case (int)EResTaskConditionType.ERTCT_SpecialCard:
                {
                    strIcon = "UI/BigCard/Icon_CardSpeical_Tex";
                }break;
        }

        if (nType == 1)
        {
            return strIcon;
        }

        return strName;
    }

    /// <summary>
    /// Returns the task's non-zero condition ids in column order 1..20, skipping zeros. Position k
    /// in the result is therefore the k-th non-zero column, which GetTaskSatisByCond uses as slot
    /// number k + 1. An unknown task gives an empty list.
    /// </summary>
    public List<int> GetTaskConditonList(int nTaskID)
    {
        List<int> List = new List<int>();
        CSVResProductTask.Item task = CSVResProductTask.Instance().GetItem(nTaskID);
        if(task == null)
        {
            return List;
        }

        if(task.nCond1 !=  0)
        {
            List.Add(task.nCond1);
        }

        if(task.nCond2 != 0)
        {
            List.Add(task.nCond2);
        }

        if(task.nCond3 != 0)
        {
            List.Add(task.nCond3);
        }

        if(task.nCond4 != 0)
        {
            List.Add(task.nCond4);
        }

        if(task.nCond5 != 0)
        {
            List.Add(task.nCond5);
        }

        if(task.nCond6 != 0)
        {
            List.Add(task.nCond6);
        }

        if(task.nCond7 != 0)
        {
            List.Add(task.nCond7);
        }

        if(task.nCond8 != 0)
        {
            List.Add(task.nCond8);
        }

        if(task.nCond9 != 0)
        {
            List.Add(task.nCond9);
        }

        if(task.nCond10 != 0)
        {
            List.Add(task.nCond10);
        }

        if(task.nCond11 != 0)
        {
            List.Add(task.nCond11);
        }

        if(task.nCond12 != 0)
        {
            List.Add(task.nCond12);
        }

        if(task.nCond13 != 0)
        {
            List.Add(task.nCond13);
        }

        if(task.nCond14 != 0)
        {
            List.Add(task.nCond14);
        }

        if(task.nCond15 != 0)
        {
            List.Add(task.nCond15);
        }

        if(task.nCond16 != 0)
        {
            List.Add(task.nCond16);
        }

        if(task.nCond17 != 0)
        {
            List.Add(task.nCond17);
        }

        if(task.nCond18 != 0)
        {
            List.Add(task.nCond18);
        }

        if(task.nCond19 != 0)
        {
            List.Add(task.nCond19);
        }

        if(task.nCond20 != 0)
        {
            List.Add(task.nCond20);
        }
        return List;
    }

    /// <summary>
    /// Current task refresh count from the server asset, or 0 before that asset exists.
    /// </summary>
    public int GetCurRefreshCount()
    {
        SCResourceProduceAsset kResProduceInfo = PlayerData.Instance().GetDataObject<SCResourceProduceAsset>(DataTypeIndex.DTI_Res);
        if(kResProduceInfo == null)
        {
            return 0;
        }
        return kResProduceInfo.iRefreshCount;
    }

    /// <summary>
    /// Sends an empty refresh command and starts a screen wait. The task list itself comes back
    /// through the server asset.
    /// </summary>
    public void OnReqRefreshTaskList()
    {
        CSRefreshResTask kNetCmd = new CSRefreshResTask();
        Game.Instance().GetNetMsgSender().Send(kNetCmd, ProtocolType.CS_RES_PRODUCE_REFRESH_TASK);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(501, 0.1f, 5.0f);
    }

    /// <summary>
    /// Tells listeners that resource task state changed so open views can reread the asset.
    /// </summary>
    public void OnRecTaskListUpdate()
    {
        MessageHelper.Broadcast(MessageName.MN_ResState_Update);
    }

    /// <summary>
    /// True only when every resource unit has a non-zero bValid; an empty unit list also gives
    /// true. The asset is used without a null check, so it must already be loaded.
    /// </summary>
    public bool isTaskEnable()
    {
        SCResourceProduceAsset kResProduceInfo = PlayerData.Instance().GetDataObject<SCResourceProduceAsset>(DataTypeIndex.DTI_Res);
        for (int i = 0; i < kResProduceInfo.arrUnit.Count; ++i)
        {
            if (kResProduceInfo.arrUnit[i].bValid == 0)
            {
                return false;
            }
        }

        return true;
    }

        //服务器数据
    public TaskState getTaskState( int taskId )
    {
        TaskState eState = TaskState.None;

        SCResourceProduceAsset kResProduceInfo = PlayerData.Instance().GetDataObject<SCResourceProduceAsset>(DataTypeIndex.DTI_Res);
        return eState;
    }
    //关卡条件分析
    /// 分析卡牌是否足够填满某种条件的格子 
    public  List<int> IsCardFilledCondition( List<TaskSet> taskSet,TaskCondition condition )
    {
        List<int> m_blankIndex = new List<int>();
        int prepValue = 0;
        for (int i = 0; i != taskSet.Count; ++i)
        {
            //已填入的条件 跳过
            if( taskSet[i].isEnabled )
            {
                continue;
            }
            //类型匹配
            if( taskSet[i].item.nType == (int)condition.type )
            {
                //四种条件需要特殊处理
                //职业 
                if( taskSet[i].item.nType == (int) EResTaskConditionType.ERTCT_Id )
                {
                    string[] cardId = taskSet[i].item.strValue.Split( '|' );
                    foreach (var s in cardId)
                    {
                        if ( System.Convert.ToInt32( s ) == condition.value )
                        {
                            m_blankIndex.Add( i );
                            break;
                        }
                    }
                }
                    //资格，品阶 
                else if( taskSet[i].item.nType == (int)EResTaskConditionType.ERTCT_Zhanli || taskSet[i].item.nType == (int)EResTaskConditionType.ERTCT_Quality)
                {
                    // For zhanli and quality, a slot is claimed when the value meets its threshold
                    // and the threshold is higher than the last one claimed in this call, so
                    // several slots can be taken. For example, with thresholds 10, 30, 20 and a
                    // value of 25, slots 0 and 2 are claimed and 30 is skipped.
                    int newValue = System.Convert.ToInt32( taskSet[i].item.strValue );
                    if ( condition.value >= newValue && newValue > prepValue )
                    {
                        m_blankIndex.Add( i );
                        prepValue = newValue;
                        taskSet[i].isEnabled = true;
                        continue;
                    }
                }
                else
                {
                    int newValue = System.Convert.ToInt32( taskSet[i].item.strValue );
                    if ( newValue == condition.value )
                    {
                        m_blankIndex.Add( i );
                        taskSet[i].isEnabled = true;
                        break;
                    }
                }
            }
            //第一条件满足时记录
            if (m_blankIndex.Contains(i) )
            {
                taskSet[i].isEnabled = true;
            }

        }
        return m_blankIndex;
    }
    //填入卡牌信息
    /// 计算卡牌可以填满的格数
    public int GetCardFillConditionsCount( List<TaskSet> taskSet, int m_nGuid )
    {
        int iValueCount = 0;
        List<TaskCondition> cardCondition = GetCardConditions( m_nGuid );
        for (int i = 0; i != cardCondition.Count; ++i)
        {
            if ( IsCardFilledCondition( taskSet, cardCondition[i] ).Count > 0 )
            {
                iValueCount++;
            }
        }

        return iValueCount;
    }
    //构造任务条件表
    public List<TaskSet> GetTaskConditionSet( int taskId )
    {
        List<TaskSet> taskSet = new List<TaskSet>();
        CSVResProductTask.Item line = CSVResProductTask.Instance().m_kItems[taskId];
        if ( line == null )
        {
            Debug.LogError( string.Format( "cant find taskid {0} in csv ", taskId ) );
        }
        else
        {
            int[] iCondition = new int[] {line.nCond1, line.nCond2, line.nCond3, line.nCond4, line.nCond5,
                                               line.nCond6, line.nCond7, line.nCond8, line.nCond9, line.nCond10,
                                               line.nCond11, line.nCond12, line.nCond13, line.nCond14, line.nCond15,
                                               line.nCond16, line.nCond17, line.nCond18, line.nCond19, line.nCond20 };

            for (int i = 0; i != Max_TaskCondition; ++i)
            {
                if ( iCondition[i] > 0 )
                {
                    CSVResProductTaskCondition.Item item = CSVResProductTaskCondition.Instance().m_kItems[iCondition[i]];
                    TaskSet subset = new TaskSet( item, false );
                    if ( item != null )
                    {
                        taskSet.Add( subset );
                    }
                    else
                    {
                        Debug.LogError( string.Format( "could not find conditionID {0}", iCondition[i] ) );
                    }
                }

            }
        }
        return taskSet;
    }
    //获取符合某张卡的条件(分别与任务条件比较)
    public List<TaskCondition> GetCardConditions( int m_nGuid )
    {
        List<TaskCondition> taskCondition = new List<TaskCondition>();

        if (m_nGuid == SYSCardSystem.INVALID_GUID)
        {
            return taskCondition;
        }
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        if (kCard == null)
        {
            return taskCondition;
        }

        CSVCard.Item cardLine = CSVCard.Instance().m_kItems[kCard.GetCsvId()];

        //职业
        TaskCondition condition = new TaskCondition( EResTaskConditionType.ERTCT_Id, kCard.GetCsvId() );
        taskCondition.Add( condition );
        //资格
        int iLevel;
        Dictionary<ECardBonusType, int> kCardBonusMap = new Dictionary<ECardBonusType, int>();
        // The zhanli value compared against thresholds comes from GetCardAbility with the
        // ExceptTroopAbilityBonusType option, and the bonus map it fills is not used afterwards.
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, null, ECardAbility.CA_Zhanli, out iLevel, SYSCardSystem.ExceptTroopAbilityBonusType, ref kCardBonusMap);
        condition = new TaskCondition(EResTaskConditionType.ERTCT_Zhanli, iLevel);
        taskCondition.Add(condition);
        //性别
        condition = new TaskCondition( EResTaskConditionType.ERTCT_Gender, cardLine.nGender );
        taskCondition.Add( condition );
        //品阶
        condition = new TaskCondition( EResTaskConditionType.ERTCT_Quality, cardLine.nQuality );
        taskCondition.Add( condition );
        //阵营
        condition = new TaskCondition( EResTaskConditionType.ERTCT_Nation, cardLine.nCountry );
        taskCondition.Add( condition );
        //兵种
        condition = new TaskCondition( EResTaskConditionType.ERTCT_Militype, cardLine.nMiliType );
        taskCondition.Add( condition );
        //被动技能
        if ( cardLine.nPassiveSkill1 != -1 )
        {
            condition = new TaskCondition(EResTaskConditionType.ERTCT_Passive, Singleton<SYSCardSystem>.Instance().GetPassiveSkillType(cardLine.nPassiveSkill1) );
            taskCondition.Add( condition );
        }
        if ( cardLine.nPassiveSkill2 != -1 )
        {
            condition = new TaskCondition(EResTaskConditionType.ERTCT_Passive, Singleton<SYSCardSystem>.Instance().GetPassiveSkillType(cardLine.nPassiveSkill2) );
            taskCondition.Add( condition );
        }
        if ( cardLine.nPassiveSkill3 != -1 )
        {
            condition = new TaskCondition(EResTaskConditionType.ERTCT_Passive, Singleton<SYSCardSystem>.Instance().GetPassiveSkillType(cardLine.nPassiveSkill3) );
            taskCondition.Add( condition );
        }

        //特殊卡
        int iGuid = cardLine.id; 
        // The special-card check is called with the card's CSV row id, and whatever it returns
        // becomes the value matched against special-card slots.
        int customData = Singleton<SYSCardSystem>.Instance().IsSpecialCard( iGuid );
        condition = new TaskCondition( EResTaskConditionType.ERTCT_SpecialCard, customData);
        taskCondition.Add(condition);

        return taskCondition;
    }

    /// <summary>
    ///当前任何的刷新剩余时间
    /// </summary>
    /// <param name="nCSVId">任务的CSVID</param>
    /// <param name="nStartTime">任务的开始时间  0 为没有开始</param>
    /// <returns>返回剩余时间</returns>
    public long GetTaskResetTime(int nCSVId,long nStartTime)
    {
        CSVResProductTask.Item kData = CSVResProductTask.Instance().GetItem(nCSVId);
        if (kData == null)
        {
            return -1;
        }

        if (nStartTime == 0) //任务没有开始
        {
            return kData.nLastTime * 60; 
        }
        long nFinishTime = nStartTime + kData.nLastTime * 60;
       
        long nRestTime = nFinishTime - (long)Singleton<UT_TimeSystem>.Instance().GetServerTime();
        if (nRestTime <= 0)
        {
            nRestTime = 0;
        }
        return nRestTime;
    }
    //ResProduce
    public bool GetTaskSatisByCond(int iCsvTaskId, int iCondType, int iValue, ref int iResTaskCondMap)
    {
        int iMaxSrvValue = 0;
        int iCurCondNum = 0;

        for (int i = 1; i <= Max_TaskCondition; ++i)
        {
            //已经满足了
            if ((iResTaskCondMap & (1 << i)) != 0)
            {
                continue;
            }

            List<int> kListCondValue = GetTaskConditonList(iCsvTaskId);
            // Slot numbers beyond the task's count of non-zero conditions have no row and are
            // skipped.
            if (i > kListCondValue.Count)
            {
                continue;
            }
            CSVResProductTaskCondition.Item kResItem = CSVResProductTaskCondition.Instance().GetItem(kListCondValue[(i -1)]);
            if (kResItem == null)
            {
                continue;
            }

            int iTaskCondType = (int)kResItem.nType;
            //类型不符合
            if (iCondType != iTaskCondType)
            {
                continue;
            }

            string[] strVal = kResItem.strValue.Split('|');
            List<int> kValList = new List<int>();
            for (int j = 0; j < strVal.Length; ++j)
            {
                kValList.Add(int.Parse(strVal[j]));
            }

            if (kValList.Count <= 0)
            {
                continue;
            }
            if (iCondType == (int)EResTaskConditionType.ERTCT_Zhanli || iCondType == (int)EResTaskConditionType.ERTCT_Quality)
            {
                //判定状态是否适配
                if (iValue >= kValList[0] && kValList[0] > iMaxSrvValue)
                {
                    iMaxSrvValue = kValList[0];
                    iCurCondNum = i;
                }
            }
            else
            {
                if (kValList.Contains(iValue))
                {
                    iCurCondNum = i;
                    break;
                }
            }
        }

        //记录满足条件
        if (iCurCondNum == 0)
        {
            return false;
        }
        // The & 0x1f keeps the shift below 32. Since iCurCondNum is at most 20 here, it leaves the
        // value unchanged.
        iResTaskCondMap = iResTaskCondMap | (1 << (iCurCondNum & 0x1f));
        return true;
    }

    /// <summary>
    /// Applies every attribute from GetCardConditions to the shared map, in order, and sets iCount
    /// to how many of them claimed a new slot. It always returns true, and a card with no
    /// attributes gives a count of 0.
    /// </summary>
    public bool GetTaskSatisByCard(int iCardGuid, int iCsvTaskId, ref int iResTaskCondMap, ref int iCount)
    {
        iCount = 0;
        //需要满足的卡牌条件列表
        List<TaskCondition> kListCardCond = GetCardConditions(iCardGuid);

        //逐条比较
        for (int i = 0; i < kListCardCond.Count; ++i)
        {
            if (GetTaskSatisByCond(iCsvTaskId, (int)kListCardCond[i].type, kListCardCond[i].value, ref iResTaskCondMap))
            {
                iCount = iCount + 1;
            }
        }
        return true;
    }

    //排序函数
    int CompareCondCountFunc(GUID_COND_NODE m1, GUID_COND_NODE m2)
    {
        // Orders nodes by descending match count. With the small counts involved, the subtraction
        // cannot overflow.
        return m2.iCondCount - m1.iCondCount;
    }

    //发送请求
    public void OnReqStartTask(List<int> kList, int nTaskID)
    {
        CSStartResTask kNetCmd = new CSStartResTask();
        kNetCmd.arrCardGuid = new List<int>();
        for (int i = 0; i < kList.Count; ++i)
        {
            kNetCmd.arrCardGuid.Add(kList[i]);
        }

        kNetCmd.iTaskId = nTaskID;
        Game.Instance().GetNetMsgSender().Send(kNetCmd, ProtocolType.CS_RES_PRODUCE_START_TASK);

        //出发通告
        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_ResProduceNotice12);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(501, 0.1f, 5.0f);
          
    }

    /// <summary>
    /// The argument is sent as the task id of the finish request.
    /// </summary>
    public void OnReqTaskReward(int nGuid)
    {
        CSFinishResTask kNetCmd = new CSFinishResTask();
        kNetCmd.iTaskId = nGuid;
        Game.Instance().GetNetMsgSender().Send(kNetCmd, ProtocolType.CS_RES_PRODUCE_FINISH_TASK);
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg(501, 0.1f, 5.0f);
    }

    //客户端推荐卡
    public bool ResTaskGetRcommendCard(int iCsvTaskId, int iResTaskCondMap, ref List<int> rUsedCards, ref int iRecCard)
    { 
        List<int> kListGuids = Singleton<SYSCardSystem>.Instance().GetAllNormalCardGuid();

        List<GUID_COND_NODE> kListCondMapQueue = new List<GUID_COND_NODE>();

        //统计所有卡牌对应满足条件
        for (int i = 0; i < kListGuids.Count; ++i)
        {
             //已经派遣过的武将
            if (rUsedCards.Contains(kListGuids[i]))
            {
                continue;
            }
            int iCount =0;
            int iCurCondMap = iResTaskCondMap;
            GetTaskSatisByCard(kListGuids[i], iCsvTaskId, ref iCurCondMap, ref iCount);
            if (iCount != 0)
            {
                GUID_COND_NODE kuid = new GUID_COND_NODE();
                kuid.iGuid = kListGuids[i];
                kuid.iCondCount = iCount;
                kListCondMapQueue.Add(kuid);
            }
        }

        //排序
        kListCondMapQueue.Sort(CompareCondCountFunc);

        //推荐对应的卡牌
        if (kListCondMapQueue.Count > 0)
        {
            iRecCard = kListCondMapQueue[0].iGuid;
        }
        else
        {
            iRecCard = 0;
        }

        return true;
    }
    /// <summary>
    /// Runs every given card against one shared map, starting empty, then turns the set bits 1..20
    /// into zero-based slot indices. For example, bits 1 and 3 give [0, 2].
    /// </summary>
    public List<int> GetCardFillConditionsIndex(List<int> kListCard, int iCsvTaskId)
    {
        List<int> kListCond = new List<int>();
        int iCardCondMap = 0;
        for (int i = 0; i < kListCard.Count; ++i)
        {
            int iCount =  0;
            GetTaskSatisByCard(kListCard[i], iCsvTaskId, ref iCardCondMap, ref iCount);
        }

        if (iCardCondMap == 0)
        {
            return kListCond;
        }

        for (int i = (int)EResTaskCommonDef.RPT_MIN_COND_NUM; i <= (int)EResTaskCommonDef.RPT_MAX_COND_NUM; ++i)
        {
            if ((iCardCondMap & (1 << i)) == 0)
            {
                continue;
            }
            kListCond.Add(i - 0x01);
        }

        return kListCond;
    }

    //任务推荐
    public bool ResTaskGetRcommendCards(int iCsvTaskId, ref int rResTaskCondMap, ref List<int> rRecCards)
    {
        rRecCards.Clear();
      
        List<int> kListGuids = Singleton<SYSCardSystem>.Instance().GetAllNormalCardGuid();

        //条件满足的对应关比，清0
        int iResTaskCondMap = 0;
        int iFillMap = 0x1FFFFE;
         
        //已分配的卡牌
        List<int> kListUsedCard = GetCurTaskCard();

        //开始解卡牌
        for (int i = 0; i < Max_TaskWarrior_Count; ++i)
        {
            int iRecCard = 0;
            ResTaskGetRcommendCard(iCsvTaskId, iResTaskCondMap, ref kListUsedCard, ref iRecCard);
            if (iRecCard == 0)
            {
                break;
            }

            int iCount = 0;
            GetTaskSatisByCard(iRecCard, iCsvTaskId, ref iResTaskCondMap, ref iCount);

            rRecCards.Add(iRecCard);

            //把置顶卡牌加入已使用队列
            kListUsedCard.Add(iRecCard);

            //所有条件已经满足了
            if (iResTaskCondMap == iFillMap)
            {
                break;
            }
        }
        rResTaskCondMap = iResTaskCondMap;

        return true;
    }

    //获取当前任务卡牌列表
    public List<int> GetCurTaskCard()
    {
        List<int> kListCurTaskCards = new List<int>();

        //获取进行中的任务
        SCResourceProduceAsset kResProduceInfo = PlayerData.Instance().GetDataObject<SCResourceProduceAsset>(DataTypeIndex.DTI_Res);
        if (kResProduceInfo == null || kResProduceInfo.arrTask == null)
        {
            return kListCurTaskCards;
        }
        for (int i = 0; i < kResProduceInfo.arrTask.Count; ++i)
        {
            if (kResProduceInfo.arrTask[i].arrResCard == null)
            {
                continue;
            }

            for (int j = 0; j < kResProduceInfo.arrTask[i].arrResCard.Count; ++j)
            {
                if (!kListCurTaskCards.Contains(kResProduceInfo.arrTask[i].arrResCard[j].iGuid))
                {
                    kListCurTaskCards.Add(kResProduceInfo.arrTask[i].arrResCard[j].iGuid);
                }
            }
        }
        return kListCurTaskCards;
    }

    /// <summary>
    /// Returns true as soon as any started task has no time left. GetResTaskByType has already
    /// dropped tasks without a CSV row, so the -1 result never reaches the cast, and the unsigned
    /// test holds only at exactly 0.
    /// </summary>
    public bool IsMyTaskFinished()
    {
        List<ResTask> kListTask = GetResTaskByType(ETaskShowType.ETST_Process);
        ResTask kTask = null;
        for (int i = 0; i < kListTask.Count; ++i)
        {
             kTask = kListTask[i]; 
            ulong uResetTime = (ulong)Singleton<SysResProduce>.Instance().GetTaskResetTime(kTask.iCsvTaskId, kTask.iStartTime);

            if (uResetTime <= 0)
            {
                return true;
            }
        }
        return false;

    }

    public string GetRandomTalk(ETaskShowType eType)
    {
        string str = string.Empty;
        // Unity's integer Random.Range excludes its upper bound, so the index is 1, 2 or 3 and
        // selects one of three lines per group.
        int iIndex = Random.Range(1, 4);
        switch (eType)
        {
            case ETaskShowType.ETST_Free:
                {
                    switch (iIndex)
                    {
                        case 1: 
                            {
                                str = ConstString.UI_ResProduceNotice23;
                            }
                            break;
                        case 2:
                            {
                                str = ConstString.UI_ResProduceNotice24;
                            }break;
                        default:
                             {
                                 str = ConstString.UI_ResProduceNotice25;
                             }break;
                    }
                }break;
            case ETaskShowType.ETST_Process:
                {
                    switch (iIndex)
                    {
                        case 1:
                            {
                                str = ConstString.UI_ResProduceNotice26;
                            }
                            break;
                        case 2:
                            {
                                str = ConstString.UI_ResProduceNotice27;
                            } break;
                        default:
                            {
                                str = ConstString.UI_ResProduceNotice28;
                            } break;
                    }
                }break;
            // Any type other than free or in-progress, ETST_Finish included, uses the third group
            // of lines.
            default:
                {
                    switch (iIndex)
                    {
                        case 1:
                            {
                                str = ConstString.UI_ResProduceNotice29;
                            }
                            break;
                        case 2:
                            {
                                str = ConstString.UI_ResProduceNotice30;
                            } break;
                        default:
                            {
                                str = ConstString.UI_ResProduceNotice31;
                            } break;
                    }
                }break;
        }

        return str;
    }

    /// <summary>
    /// Same check as IsMyTaskFinished, kept as a signed value. Any started task whose remaining
    /// time has reached 0 turns on the reward red dot used by HasNotice.
    /// </summary>
    public bool HasTaskRewardNotice()
    {
        List<ResTask> kListTask = GetResTaskByType(ETaskShowType.ETST_Process);
        ResTask kTask = null;
        for (int i = 0; i < kListTask.Count; ++i)
        {
            kTask = kListTask[i];
            long uResetTime = Singleton<SysResProduce>.Instance().GetTaskResetTime(kTask.iCsvTaskId, kTask.iStartTime);

            if (uResetTime <= 0)
            {
                return true;
            }
        }
        return false;
    }
}
