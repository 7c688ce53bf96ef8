/*
 * Holds arena ladder UI flags, battle records and broadcast texts for a singleton system. Init
 * registers four game-event handlers and four broadcast parsers. The handlers read the current
 * GameEvent from PlayerData and either post notices or set flags for other code to read. Update
 * turns a pending open request into opening the arena UI once the main UI is up.
 * OnBroadcastArenaInfo queues formatted texts, and PopOneBroadcastText drains them oldest first.
 * OnArenaBattleRecord rebuilds the record list from PlayerData.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using sanguoprotocol;
using pb = sanguoprotocol;

public class SYSArenaSystem : Singleton<SYSArenaSystem>
{  
    public bool m_bShowUIArena = false; // 是否显示天梯界面的标记
    public bool m_bShowUIArenaInfo = false; // 是否显示天梯军事情报界面
    /// <summary>
    /// Set to the level number received by OnEventLevelUp, together with m_bShowFX.
    /// </summary>
    public int m_iShowLevelUp = 0; // 显示天梯升级UI
    public bool m_bShowFX = false; // 显示天梯升级的特效
    public bool m_bShowOutLineFX = false; // 显示是否启用升级天梯grid的外框

	/// <summary>
	/// Replaced wholesale on each OnArenaBattleRecord call that finds data.
	/// </summary>
	public List<ArenaBattleRecordData> m_iArenaInfoList = new List<ArenaBattleRecordData>(); // 天梯记录数据
    /// <summary>
    /// Used as a first-in first-out queue: appended at the end by OnBroadcastArenaInfo and taken
    /// from the front by PopOneBroadcastText.
    /// </summary>
    public List<string> m_iArenaNoticeList = new List<string>(); // 天梯通知数据

    public SYSArenaSystem()
    {

    }

    /// <summary>
    /// All four broadcast ids go to the same parser, which branches on the id it receives.
    /// </summary>
    public void Init()
    {
        MessageDispatcher.Instance().RegeditEventFunc((int)EGameEvent.GEVENT_ARENGETCHANCE, OnEventArenChance);
        MessageDispatcher.Instance().RegeditEventFunc((int)EGameEvent.GEVENT_ARENGETITEM, OnEventArenGift);
        MessageDispatcher.Instance().RegeditEventFunc((int)EGameEvent.GEVENT_ARENLEVELUP, OnEventLevelUp);
        MessageDispatcher.Instance().RegeditEventFunc((int)EGameEvent.GEVENT_ARENABATTLERECORD, OnEventArenaInfo);

        // 天梯广播文字处理
        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc((int)EBroadcastText.BROADCAST_ARENA_BATTLE_STREAKWIN, OnBroadcastArenaInfo);
        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc((int)EBroadcastText.BROADCAST_ARENA_ALL_STREAKWIN, OnBroadcastArenaInfo);
        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc((int)EBroadcastText.BROADCAST_ARENA_BATTLE_LEVELUP, OnBroadcastArenaInfo);
        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc((int)EBroadcastText.BROADCAST_ARENA_ALL_LEVELUP, OnBroadcastArenaInfo);
    }

    public void OnArenaAesstUpdate()
    {
    }
    public void OnArenaBattleInfoUpdate()
    {
    }
    public void OnArenaTotalRankUpdate()
    {
        MessageHelper.Broadcast(MessageName.MN_Rank_RefreshArenaData, 2);
    }
    /// <summary>
    /// The open request waits until the main UI is open. The info flag is set before showing, and
    /// the request is cleared afterwards, so each request opens the arena UI once.
    /// </summary>
    public void Update()
    {
        // 标记检测
        if (m_bShowUIArena && Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_MAIN))
        {
            // 打开天梯界面
            m_bShowUIArenaInfo = true;
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_ARENA);
            m_bShowUIArena = false;
        }
    }

    private void OnEventArenChance()
    {
        GameEvent gameEvent = PlayerData.Instance().GetGameEvent();

        int iRes;
        // With no int parameter, no notice is posted at all.
        if (gameEvent.intparam.Count < 1)
        {
            return;
        }
        iRes = gameEvent.intparam[0];

        // A result of 1 selects the max-chance notice; any other value gets the generic one.
        if (1 == iRes)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.ArenaCantBuyMaxChance);
            return;
        }
        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.ArenaCantBuyChance);
    }

    private void OnEventArenGift()
    {
        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.ArenaCantGetGift);
    }

    /// <summary>
    /// Needs table rows for both the new level and the one below it. For example, level 5 needs
    /// rows 5 and 4, and a level with no row below it sets no flags.
    /// </summary>
    private void OnEventLevelUp()
    {
        GameEvent gameEvent = PlayerData.Instance().GetGameEvent();

        int iNowLevel;
        if (gameEvent.intparam.Count < 1)
        {
            return;
        }
        iNowLevel = gameEvent.intparam[0];

        // 我直接根据服务器传递过来的等级数值 获取具体 级别和类型吧~
        CSVArenaLevel.Item iNowItem = CSVArenaLevel.Instance().GetItem(iNowLevel);
        if (iNowItem == null)
        {
            return;
        }

        int iLastLevel = iNowLevel - 1;
        CSVArenaLevel.Item iLastItem = CSVArenaLevel.Instance().GetItem(iLastLevel);
        if (iLastItem == null)
        {
            return;
        }

        // 显示等级升级界面
        m_bShowFX = true;
        m_iShowLevelUp = iNowLevel;

        // 显示升级天梯grid外框特效, 只在黄金白银青铜的时候显示~
        if(iLastItem.nType != iNowItem.nType)
            m_bShowOutLineFX = true;
    }

    private void OnEventArenaInfo()
    {
    }

    /// <summary>
    /// Both null checks run before the list is cleared, so missing data keeps the previous records.
    /// </summary>
    public void OnArenaBattleRecord()
    {
        // 解析出来 战斗记录数据
        pb::ArenaBattleRecordInfo kBattleRecord = PlayerData.Instance().GetDataObject<pb::ArenaBattleRecordInfo>(DataTypeIndex.DTI_ArenaBattleRecord);
        if (kBattleRecord == null)
            return;

        if (kBattleRecord.kBattleInfo == null)
            return;

        // 先清除 
        m_iArenaInfoList.Clear();

        // 读取数据
        for (int i = 0; i < kBattleRecord.kBattleInfo.Count; ++i )
        {
            if(kBattleRecord.kBattleInfo[i] == null)
                continue;

            int id = kBattleRecord.kBattleInfo[i].iID;
            // Null entries and non-positive ids are skipped, so ids 3, 0, 7 yield two records.
            if (id <= 0)
                continue;

            ArenaBattleRecordData iArenaInfo = new ArenaBattleRecordData();
            iArenaInfo.m_iID = kBattleRecord.kBattleInfo[i].iID;
            iArenaInfo.m_iRankIndex = kBattleRecord.kBattleInfo[i].iRankIndex;
            iArenaInfo.m_iPoint = kBattleRecord.kBattleInfo[i].iPoint;
            iArenaInfo.m_iTargetPID = kBattleRecord.kBattleInfo[i].iTargetPID;
            iArenaInfo.m_iCardSoul = kBattleRecord.kBattleInfo[i].iCardSoul;
            iArenaInfo.m_iTicket = kBattleRecord.kBattleInfo[i].iTicket;
            iArenaInfo.m_iStone1 = kBattleRecord.kBattleInfo[i].iStone1;
            iArenaInfo.m_iStone2 = kBattleRecord.kBattleInfo[i].iStone2;
            iArenaInfo.m_iStone3 = kBattleRecord.kBattleInfo[i].iStone3;
            iArenaInfo.m_iStone4 = kBattleRecord.kBattleInfo[i].iStone4;
            iArenaInfo.m_strTargetName = kBattleRecord.kBattleInfo[i].strName;
            iArenaInfo.m_iSmritiTicket = kBattleRecord.kBattleInfo[i].iSmritiTicket;

            m_iArenaInfoList.Add(iArenaInfo);
        }
    }

    // 广播 天梯数据 用逗号分开名字 因为名字可能会和数字一样 而成为有效ID
    public bool OnBroadcastArenaInfo(int nBroadcastID, List<string> strParam, List<int> intParam, out string strOutput)
    {
        strOutput = null;

        // 先弄好广播的数据 再返回
        if(intParam.Count < 1)
        {
            return false;
        }

        if (strParam.Count != 1)
        {
            return false;
        }

        string iName = strParam[0];
        int iLevel = intParam[0];

        // QA给出的 转义表格已经配置好了 只需要把对应的字段数据 串接进去就可以了..
        // 只需要启动对应的广播数据

        string iText = string.Empty;

        if (nBroadcastID == (int)EBroadcastText.BROADCAST_ARENA_BATTLE_STREAKWIN)
        {
            iText = string.Format(ConstString.ArenaStreakWin, iName, iLevel.ToString());
        }
        else if (nBroadcastID == (int)EBroadcastText.BROADCAST_ARENA_ALL_STREAKWIN)
        {
            iText = string.Format(ConstString.ArenaTotalWin, iName, iLevel.ToString());
        }
        else if (nBroadcastID == (int)EBroadcastText.BROADCAST_ARENA_BATTLE_LEVELUP)
        {
            CSVArenaLevel.Item iItem = CSVArenaLevel.Instance().GetItem(iLevel);
            if (iItem == null)
                return false;
            iText = string.Format(ConstString.ArenaBattleLevelUp, iName, iItem.strName);
        }
        else if (nBroadcastID == (int)EBroadcastText.BROADCAST_ARENA_ALL_LEVELUP)
        {
            iText = string.Format(ConstString.ArenaTotalLevelUp, iName, iLevel.ToString());
        }

        // An unmatched broadcast id, or a format that yields an empty string, leaves iText empty,
        // so nothing is queued.
        if (iText != string.Empty)
        {
            // 收集天梯所有广播数据
            m_iArenaNoticeList.Add(iText);
        }

        // false的时候 不走公共UI文字显示
        return false;
    }

    /// <summary>
    /// Returns false with strText set to empty when the queue is empty. Otherwise it removes and
    /// returns the oldest text.
    /// </summary>
    public bool PopOneBroadcastText(ref string strText)
    {
        strText = string.Empty;
        if (m_iArenaNoticeList.Count == 0)
            return false;

        strText = m_iArenaNoticeList[0];
        m_iArenaNoticeList.RemoveAt(0);

        return true;
    }

    public int GetSeasonNum()
    {
        pb::ArenaAesst aesst = PlayerData.Instance().GetDataObject<pb::ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
        // Returns 0 when no arena asset data is present.
        if (aesst == null)
            return 0;

        return aesst.iCurSeasonID;
    }

}
