/*
 * Client-wide helper kept as one lazily created instance. Init registers handlers for server game
 * events and protocol messages, and Update must then be called regularly. Handlers and callers
 * fill queues of reward notices, confirm prompts, message-box texts and guide notices, and each
 * Update shows at most one item from each queue, only while its UI, loading and guide checks pass.
 * Update also compares data change counters with stored copies to recompute the combat power
 * level, title and order limit. OnMyAssetDataUpdate caches asset counts in the same way for the
 * many getters. The remaining methods look up names, icons and counts from CSV tables and other
 * systems, build client log reports and validate text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;

using sanguoprotocol;

public class SYSInfoSystem
{
    /// <summary>
    /// Upper bound on how many gain-source ids GetResSourceList reads from one common resource row.
    /// </summary>
    private const int MAX_RES_GAIN_MEYHOD_COUNT = 5;
    /// <summary>
    /// Number of click counters AddClientLog writes into the click count log, so
    /// m_nMainUIBtnClickCount must hold at least this many entries.
    /// </summary>
    private const int Listen_Btn_Num = 10;

    /// <summary>
    /// The single instance, created on the first Instance call and reused afterwards.
    /// </summary>
    static private SYSInfoSystem ms_kInfoSystem = null;
    /// <summary>
    /// Compared with the Logic_EvaluateFlag config value in Init. A match sets m_bEvaluate, which
    /// stops Update from raising the evaluate prompt.
    /// </summary>
    public static int ms_iEvaluate = 2;

    /// <summary>
    /// Order limit taken from the combat power table. Update resets it to 90 when the stored power
    /// is zero or less, and otherwise sets it from the highest row whose threshold lies below the
    /// stored power.
    /// </summary>
    public int m_iMaxJunLinLimit = 90;
    // for notice
    private int m_iTroopDirtyFlag;
    /// <summary>
    /// Last seen values of the PlayerData and card system change counters. Update compares each
    /// with the current counter and recomputes combat power data when any one differs.
    /// </summary>
    private int m_iTechDirtyFlag;
    /// <summary>
    /// Holds the last seen reserved value 0, which is also the stored combat power, so a change of
    /// that value alone triggers the recomputation.
    /// </summary>
    private int m_iOldDirtyFlag;
    private int m_iCardDirtyFlag;
    /// <summary>
    /// Base asset counter last seen by updateAssetOsslog. It is kept apart from m_nAssetsDirtyFlag
    /// so the log and the asset cache each track changes on their own.
    /// </summary>
    private int m_iAssetDirtyflag;
    private int m_iWeaponDirtyFlag;
    private int m_iTrainingDirtyFlag;
    private int m_iEquipmentDirtyFlag;
    /// <summary>
    /// Incremented on every equipment asset message, so callers can poll GetEquipmentAssetFlag to
    /// notice a change.
    /// </summary>
    private int m_iEquipmentAssertDirtyFlag = 0;
    /// <summary>
    /// Roster power total from SYSBuduiSystem, taken on the last recomputation in Update.
    /// </summary>
    public int m_iCurZhanli = 0;
    /// <summary>
    /// The three values below are copied from the last GE_ZhanLi event. m_bNewLevelUpZhanli is set
    /// together with them and is left for other code to read and clear.
    /// </summary>
    public int m_iNewZhanli = 0;
    public int m_iNewZhanliLevel;
    public int m_iZhanliLevel = 0;
    /// <summary>
    /// Level id derived in Update from the live roster power, without waiting for the server's
    /// level event.
    /// </summary>
    public int m_iUnsureZhanliLevel = 0;
    public bool m_bNewLevelUpZhanli = false;
    public bool m_bShowSpecialUI = false;
    public bool m_bFirstLogin = true;
    public bool bFirstLogin = true;
    public string m_strTitleName = String.Empty;
    /// <summary>
    /// Created by CreatNoticeUI on first use. While its game object is active, both the notice
    /// queue and the confirm queue wait.
    /// </summary>
    public UIRewardMsg m_kObjNoticeUI = null;
    /// <summary>
    /// Notices here are shown as soon as the general checks pass. The delayed list below is shown
    /// only after this list is empty and while the main UI is open.
    /// </summary>
    public List<NoticeInfo> m_kImmediateNoticeList = new List<NoticeInfo>();
    public List<NoticeInfo> m_kDelaryNoticeList = new List<NoticeInfo>();
    /// <summary>
    /// Confirm prompts, deduplicated by their text in AddConfirmObj and shown one at a time.
    /// </summary>
    public List<ConfirmAskInfo> m_kImmediateConfirmList = new List<ConfirmAskInfo>();

    /// <summary>
    /// The delegates are kept in fields so Exit can pass the same instances when it unregisters
    /// them.
    /// </summary>
    public MessageDispatcher.GameEventFunc m_FuncOpen = null;
    public MessageDispatcher.GameEventFunc m_FuncValue = null;
    public MessageDispatcher.GameEventFunc m_FuncZhanliLevel = null;
    public MessageDispatcher.GameEventFunc m_FuncAssetAddInfo = null;
    public MessageDispatcher.GameEventFunc m_FuncFirstRecharge = null;
    public MessageDispatcher.GameEventFunc m_FuncInviteInfo = null;
    public MessageDispatcher.GameEventFunc m_FuncChangeName = null;

    //message box
    public List<string> m_kMessageBoxStringList = new List<string>();
    /// <summary>
    /// One click counter per EBtnClickCount value, indexed by the enum value and filled with zeros
    /// in Init.
    /// </summary>
    private List<int> m_nMainUIBtnClickCount = new List<int>();
    /// <summary>
    /// m_bEvaluate turns the evaluate check off. m_bEvaluateShow is the pending prompt flag that
    /// ResetShowEvaluteUI consumes.
    /// </summary>
    private bool m_bEvaluate = false;
    private bool m_bEvaluateShow = false;
    /// <summary>
    /// Base asset counter at the last copy made by OnMyAssetDataUpdate. The value -1 means no copy
    /// has been made yet, and every cached asset value below starts at -1 for the same reason.
    /// </summary>
    private int m_nAssetsDirtyFlag = -1;
    private int m_nCardSoul = -1;
    private int m_nMoney = -1;
    private int m_nTechPower = -1;
    private int m_nMilitaryOrder = -1;
    private int m_nFreeLotteryCount = -1;
    private int m_nGodLotteryValue = -1;
    private int m_nLotStoneCount = -1;
    private int m_nLotStoneTicket = -1;
    private int m_nLotLuckPoint = -1;
    private int m_nGoldCoin = -1;
    private int m_nSilverCoin = -1;
    private int m_nSmritiReel = -1;
    private int m_nJade = -1;
    private int m_nBlood = -1;

    /// <summary>
    /// Client log slots indexed by position. AddClientLog writes slots 3 to 8, and GetClientLog
    /// returns null for any slot never written.
    /// </summary>
    private String[] m_strClientLog = new String[9];

    public bool m_bFirstRecharge = false;
    public bool bFistTimeGetCharInfo = true;
    public bool m_bToolBarState = true;
    public bool m_bInteredGift = false;
    /// <summary>
    /// Share and invite state, filled by OnEventInvite and read through the share and invite
    /// getters.
    /// </summary>
    private bool m_bSocialShared = false;
    private int m_nSocialShareReward = 0;
    private bool m_bSocialInvited = false;
    private int m_nSocialInviteReward = 0;
    private ELevel ELastScene = ELevel.LVL_Jinzhou;
    /// <summary>
    /// Start time for the play-time achievement. A value of 0 means no timing is in progress.
    /// </summary>
    private ulong m_nLoginStartTime = 0;
    /// <summary>
    /// Last values that caused an achievement call in ListenAchievement, so an unchanged value does
    /// not call again on every Update.
    /// </summary>
    private int m_nOldForceValue = -1;
    private int m_nOldTroopNum = -1;
    private bool m_bFirstReward = true;
    private int m_nGoldKey = -1;
    private int m_nSilverKey = -1;
    private int m_nBaodiQuan = -1;
    private int m_nRenown = -1;
    private int m_hammer = -1;
    private int m_gear = -1;
    private int m_cardTransBlood = -1;
    private int m_todayHammerBeatCount = -1;
    private int m_zhangong = -1;
    private int m_yupai = -1;
    /// <summary>
    /// Last equipment resource message received. It is null until the first one arrives, and the
    /// equipment getters return 0 until then.
    /// </summary>
    private sanguoprotocol.EquipmentResourceAsset m_kEquipmentResourceAsset = null;

    /// <summary>
    /// Set while a guide notice is on screen. _updateGuideNotice waits until other code clears it
    /// through SetGuideNoticeFlag(false).
    /// </summary>
    private bool m_bGuideNoticeOpen = false;
    private bool m_bDailyDiamond = false;
    /// <summary>
    /// Set when a message box is shown. The message queue holds until SetShowUIManage(false) clears
    /// the flag.
    /// </summary>
    private bool m_bShowUIMessage = false;
    private float m_fShowUIMessageTime = 0;
    /// <summary>
    /// These "unknown" defaults stay until OnVersionInfo fills in the real versions.
    /// </summary>
    public String m_strClinetVersion = "unknown";
    public String m_strServerVersion = "unknown";
    public String m_strServerCsvVersion = "unknown";
    private List<GuideNotice> m_kGuideNoticeList = new List<GuideNotice>();

    /// <summary>
    /// Private so that instances are only obtained through Instance.
    /// </summary>
    private SYSInfoSystem()
    {
    }

    /// <summary>
    /// Creates the instance on the first call and returns the same object on every later call. No
    /// locking is done.
    /// </summary>
    static public SYSInfoSystem Instance()
    {
        if (ms_kInfoSystem == null)
        {
            ms_kInfoSystem = new SYSInfoSystem();
        }
        return ms_kInfoSystem;
    }

    /// <summary>
    /// Must run before Update and before AddBtnCount. It registers the event and message handlers,
    /// reads the evaluate thresholds and sizes the click counter list.
    /// </summary>
    public void Init()
    {
        m_FuncOpen = new MessageDispatcher.GameEventFunc(OnEventLimitOpen);
        MessageDispatcher.Instance().RegeditEventFunc(
            (int)GameEvent.EName.GE_LIMIT_OPEN, m_FuncOpen);

        m_FuncValue = new MessageDispatcher.GameEventFunc(OnEventLimitValue);
        MessageDispatcher.Instance().RegeditEventFunc(
            (int)GameEvent.EName.GE_LIMIT_VALUE, m_FuncValue);

        m_FuncZhanliLevel = new MessageDispatcher.GameEventFunc(OnEventZhanliLevel);
        MessageDispatcher.Instance().RegeditEventFunc(
            (int)GameEvent.EName.GE_ZhanLi, m_FuncZhanliLevel);

        m_FuncAssetAddInfo = new MessageDispatcher.GameEventFunc(OnEventAssetAddInfo);
        MessageDispatcher.Instance().RegeditEventFunc(
            (int)GameEvent.EName.GE_ASSET_ADD_INFO, m_FuncAssetAddInfo);

        m_FuncFirstRecharge = new MessageDispatcher.GameEventFunc(OnEventFirstRecharge);
        MessageDispatcher.Instance().RegeditEventFunc(
            (int)GameEvent.EName.GE_FIRST_RECHARGE, m_FuncFirstRecharge);

        m_FuncInviteInfo = new MessageDispatcher.GameEventFunc(OnEventInvite);
        MessageDispatcher.Instance().RegeditEventFunc(
            (int)GameEvent.EName.GE_SHARE_INVITE, m_FuncInviteInfo);

        m_FuncChangeName = new MessageDispatcher.GameEventFunc(OnEventChangeName);
        MessageDispatcher.Instance().RegeditEventFunc(
            (int)GameEvent.EName.GE_CHANGENAME, m_FuncChangeName);

        MessageDispatcher.Instance().RegeditEventFunc((int)GameEvent.EName.GE_GET_VERSION_INFO,
            OnVersionInfo);
        MessageDispatcher.Instance().RegeditEventFunc((int)GameEvent.EName.GE_SHOW_TIME,
            OnEventShowTime);
        // These protocol handlers ignore the stream and only queue a fixed message-box text.
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_VESION_ERROR, OnRecieve_SCVesionError);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_SERVERBUSY, OnRecieve_SCServerBusy);

        // Broadcast id 5001 is turned into display text by OnBroadcastZhanliChange, which checks
        // the id again.
        Singleton<SYSBroadcastSystem>.Instance().RegisterParseFunc(5001, OnBroadcastZhanliChange);

        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_EQUIPMENT_RES_ASSET_UPDATE, OnRecEquipmentAssetRefresh);

        // When the config value matches ms_iEvaluate, Update no longer looks for thresholds
        // crossed by a power rise.
        int iEvaluateItemID = Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.Logic_EvaluateFlag);
        m_bEvaluate = (iEvaluateItemID == ms_iEvaluate);

        // Row 0 must exist. Its strZhanliLimit is a '|' separated list, so "1000|5000" gives
        // thresholds 1000 and 5000. Convert.ToInt32 throws on any part that is not a number,
        // including the empty part left by a trailing '|'.
        CSVEvaluateConfig.Item PromoteItem = CSVEvaluateConfig.Instance().GetItem(0);
        String[] eLevelLimit = PromoteItem.strZhanliLimit.Split('|');
        m_lEvaluateZhanli.Clear();
        foreach (String str in eLevelLimit)
        {
            int iPrumote = Convert.ToInt32(str);
            m_lEvaluateZhanli.Add(iPrumote);
        }
        // Each call appends another EBCC_MAX zeros to the counter list.
        for (int i = 0; i < (int)EBtnClickCount.EBCC_MAX; ++i)
        {
            m_nMainUIBtnClickCount.Add(0);
        }
    }

    /// <summary>
    /// Removes handlers registered by Init, passing the stored delegate instances, then clears
    /// those fields.
    /// </summary>
    public void Exit()
    {
        MessageDispatcher.Instance().UnRegeditEventFunc(
            (int)GameEvent.EName.GE_LIMIT_OPEN, m_FuncOpen);
        m_FuncOpen = null;

        MessageDispatcher.Instance().UnRegeditEventFunc(
            (int)GameEvent.EName.GE_LIMIT_VALUE, m_FuncValue);
        m_FuncValue = null;

        MessageDispatcher.Instance().UnRegeditEventFunc(
           (int)GameEvent.EName.GE_ZhanLi, m_FuncZhanliLevel);
        m_FuncZhanliLevel = null;

        MessageDispatcher.Instance().UnRegeditEventFunc(
            (int)GameEvent.EName.GE_FIRST_RECHARGE, m_FuncFirstRecharge);
        m_FuncFirstRecharge = null;

        MessageDispatcher.Instance().UnRegeditEventFunc(
            (int)GameEvent.EName.GE_SHARE_INVITE, m_FuncInviteInfo);
        m_FuncInviteInfo = null;

        MessageDispatcher.Instance().UnRegeditMsgFunc((int)ProtocolType.SC_VESION_ERROR, OnRecieve_SCVesionError);
        MessageDispatcher.Instance().UnRegeditMsgFunc((int)ProtocolType.SC_SERVERBUSY, OnRecieve_SCServerBusy);
    }

    /// <summary>
    /// On each call it first recomputes combat power data if any tracked counter changed. It then
    /// advances each display queue by at most one item and runs the log and achievement checks.
    /// </summary>
    public void Update()
    {
        // The counters are read fresh on every call. Only a difference from the stored copies
        // matters, not their actual values.
        int iTroopDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
        int iTechDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Tech);
        int iOldDirtyFlag = PlayerData.Instance().GetReservedInt32Value(0);
        int iCardDirtyFlag = Singleton<SYSCardSystem>.Instance().GetDirtyFlag();
        int iWeaponDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
        int iTrainingDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TrainingCardUpdate);
        int iEquipmentDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_EquipmentAsset);

        // Any single change updates all stored copies together, so the next call compares against
        // the new state.
        if ( iTroopDirtyFlag != m_iTroopDirtyFlag 		
        ||   m_iTechDirtyFlag != iTechDirtyFlag 
        || iCardDirtyFlag != m_iCardDirtyFlag 
        || iOldDirtyFlag != m_iOldDirtyFlag 
        || m_iWeaponDirtyFlag != iWeaponDirtyFlag 
        || iTrainingDirtyFlag != m_iTrainingDirtyFlag
        || iEquipmentDirtyFlag != m_iEquipmentDirtyFlag)
        {
            m_iTroopDirtyFlag = iTroopDirtyFlag;
            m_iTechDirtyFlag = iTechDirtyFlag;
            m_iCardDirtyFlag = iCardDirtyFlag;
            m_iOldDirtyFlag = iOldDirtyFlag;
            m_iWeaponDirtyFlag = iWeaponDirtyFlag;
            m_iTrainingDirtyFlag = iTrainingDirtyFlag;
            m_iEquipmentDirtyFlag = iEquipmentDirtyFlag;
            
            // Live roster total compared with the highest value kept in reserved slot 0. The
            // comparison below detects a rise.
            int tempZhanli = SYSBuduiSystem.GetTotalBattleWarriorZhanli();
            int nOldForceValue = PlayerData.Instance().GetReservedInt32Value( 0 );
            
            int tempLevel = 0;

            // With a stored power of zero or less, the loop below finds no row under it, so the
            // default limit is set here.
            if (nOldForceValue <= 0)
            {
                m_iMaxJunLinLimit = 90;
            }

            m_iCurZhanli = tempZhanli;

            // Rows are read in the dictionary's enumeration order, which the loop treats as
            // ascending nZhanliLimit.
            Dictionary<int, CSVZhanliLevel.Item> levelDic = CSVZhanliLevel.Instance().m_kItems;;
            if (null == levelDic) return;
            String titleName = String.Empty;
            // Example with thresholds 100, 500 and 1000, current power 600 and stored power 400.
            // Row 100 sets the level and the title. Row 500 sets level 2 only. Row 1000 is above
            // both values and ends the loop, so the result is level 2 with the title of row 100.
            foreach ( KeyValuePair<int, CSVZhanliLevel.Item> levelData in levelDic)
            {
                CSVZhanliLevel.Item item = levelData.Value;

                // The comparison is strict, so a power equal to a threshold stays at the previous
                // level here.
                if (item.nZhanliLimit < tempZhanli)
                {
                    tempLevel = item.id;
                }

                if (item.nZhanliLimit < nOldForceValue)
                {
                    m_iMaxJunLinLimit = item.nOrderLimit;
                    titleName = item.strTitle;
                }
                    
                // The loop stops only once a row is above both values, so both searches are
                // complete by then.
                if (item.nZhanliLimit > nOldForceValue&& item.nZhanliLimit > tempZhanli)
                {
                    break;
                }
            }
            m_strTitleName = titleName;

            m_iUnsureZhanliLevel = tempLevel;

            // Only a rise above the stored value sends CS_ZHANLI_CHANGE, with an empty GameEvent
            // body.
            if (tempZhanli > nOldForceValue)
            {
                sanguoprotocol.GameEvent kTemp = new sanguoprotocol.GameEvent();
                Game.Instance().GetNetMsgSender().Send(kTemp, ProtocolType.CS_ZHANLI_CHANGE);

                // Any threshold t with stored <= t <= current raises the prompt flag. For example,
                // stored 900, current 1200 and threshold 1000 raise it.
                if(!m_bEvaluate)
                {
                    foreach (int iPromote in m_lEvaluateZhanli)
                    {
                        if (iPromote <= tempZhanli && iPromote >= nOldForceValue)
                        {
                            m_bEvaluateShow = true;
                        }
                    }
                }
            }
        }

        // These steps run on every Update call, whether or not the counters changed.
        UpdataNoticeInfo();
        UpdataConfirmInfo();
        UpdataUIMessageNoticeInfo();
        updateAssetOsslog();
        RecordLoginTime();
        ListenAchievement();
		_updateGuideNotice();
    }
    /// <summary>
    /// Logs the card soul count whenever the base asset counter changes. It reads the value cached
    /// by OnMyAssetDataUpdate, so it reports -1 if that method has not run yet.
    /// </summary>
    private void updateAssetOsslog() {
        if (m_iAssetDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets)) {
            int iCard = GetCardSoul();
            OSSLog.Card.Soul(0, iCard);
            m_iAssetDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);
        }
    }
    /// <summary>
    /// Finds the threshold band around iZhanli: min is the last threshold not above it and max the
    /// first threshold above it. Thresholds 0, 100 and 500 with power 250 give 100 and 500. Power
    /// 600 gives 500 and 0, since no row is above it. Returns false only when the table is missing.
    /// </summary>
    public bool GetNextLevelZhanli(int iZhanli, ref int nZhanliMin, ref int nZhanliMax)
    {
        Dictionary<int, CSVZhanliLevel.Item> levelDic = CSVZhanliLevel.Instance().m_kItems;
        if (null == levelDic)
        {
            return false;
        }
        int bottomZhanli = 0;
        int upZhanli = 0;
        foreach (KeyValuePair<int, CSVZhanliLevel.Item> pair in levelDic)
        {
            CSVZhanliLevel.Item item = pair.Value;
            if (item.nZhanliLimit > iZhanli)
            {
                upZhanli = item.nZhanliLimit;
                break;
            }
            bottomZhanli = item.nZhanliLimit;
        }

        nZhanliMin = bottomZhanli;
        nZhanliMax = upZhanli;

        return true;
    }

    /// <summary>
    /// Uses the stored power in reserved slot 0, not the live roster total.
    /// </summary>
    public string GetMyZhanliLevelTitle()
    {
        int tempZhanli = PlayerData.Instance().GetReservedInt32Value(0);
        return GetZhanliTitle(tempZhanli);
    }

    public int GetZhanliLevel()
    {
        int tempZhanli = PlayerData.Instance().GetReservedInt32Value(0);

        return GetZhanliLevel(tempZhanli);
    }

    public int GetMaxZhanli(){ 
        return PlayerData.Instance().GetReservedInt32Value(0);
    }

    /// <summary>
    /// Returns the id of the last row whose threshold is at most iZhanli. It returns 0 when the
    /// first row is already above it or the table is missing. A power equal to a threshold counts
    /// as reaching that level.
    /// </summary>
    public int GetZhanliLevel(int iZhanli)
    {
        Dictionary<int, CSVZhanliLevel.Item> levelDic = CSVZhanliLevel.Instance().m_kItems;
        if (null == levelDic)
        {
            return 0;
        }
        int id = 0;
        foreach (KeyValuePair<int, CSVZhanliLevel.Item> pair in levelDic)
        {
            CSVZhanliLevel.Item item = pair.Value;
            if (item.nZhanliLimit > iZhanli)
            {
                break;
            }
            id = item.id;
        }
        return id;
    }
    /// <summary>
    /// Same walk as GetZhanliLevel, but returns the row's title, or an empty string when no row
    /// qualifies.
    /// </summary>
    public string GetZhanliTitle(int iZhanli)
    {
        string sTitle = String.Empty;
        Dictionary<int, CSVZhanliLevel.Item> levelDic = CSVZhanliLevel.Instance().m_kItems;
        if (null == levelDic)
        {
            return sTitle;
        }
        foreach (KeyValuePair<int, CSVZhanliLevel.Item> pair in levelDic)
        {
            CSVZhanliLevel.Item item = pair.Value;
            if (item.nZhanliLimit > iZhanli)
            {
                break;
            }
            sTitle = item.strTitle;
        }
        return sTitle;
    }

    /// <summary>
    /// Looks the row up directly by level id rather than by power.
    /// </summary>
    public string GetZhanliLevelTitle(int iZhanliLevel)
    {
        string sTitle = String.Empty;
        CSVZhanliLevel.Item item = CSVZhanliLevel.Instance().GetItem(iZhanliLevel);
        if (item != null)
        {
            sTitle = item.strTitle;
        }
        return sTitle;
    }

    /// <summary>
    /// A nonzero first parameter sets the first recharge state, and zero clears it.
    /// </summary>
    private void OnEventFirstRecharge()
    {
        sanguoprotocol.GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        m_bFirstRecharge = (gameEvent.intparam[0] == 0) ? false : true;
    }

    /// <summary>
    /// The first int selects the target: 1 updates the invite state and any other value updates the
    /// share state. A second int of 1 sets the flag, and the third int is the reward index. With
    /// fewer than three ints, neither state changes.
    /// </summary>
    private void OnEventInvite()
    {
        sanguoprotocol.GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        if (gameEvent.intparam.Count < 3) return;
        if (gameEvent.intparam[0] == 1)
        {
            m_bSocialInvited = (gameEvent.intparam[1] == 1);
            m_nSocialInviteReward = gameEvent.intparam[2];
        }
        else
        {
            m_bSocialShared = (gameEvent.intparam[1] == 1);
            m_nSocialShareReward = gameEvent.intparam[2];
        }
    }

    /// <summary>
    /// The first int is the result code. Codes 0 and 1 queue error texts. Code 2 queues a success
    /// text and stores the new name from the first string. Other codes do nothing.
    /// </summary>
    private void OnEventChangeName()
    {
        sanguoprotocol.GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        if (gameEvent.strparam.Count < 1) return;
        switch(gameEvent.intparam[0])
        {
            case 0:
                AddUIMessageNotice(ConstString.PlayerNameExsit);
                break;
            case 1:
                AddUIMessageNotice(ConstString.InvalidName);
                break;
            case 2:
                AddUIMessageNotice(ConstString.UI_Char_Info_DoSuccess);
                string strName = gameEvent.strparam[0];
                PlayerData.Instance().SetPlayerName(strName);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Queues the first string as a message box. A text already waiting in the queue is not added
    /// twice.
    /// </summary>
    private void OnEventShowTime()
    {
        sanguoprotocol.GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        string strMsg = gameEvent.strparam[0];
        AddUIMessageNotice(strMsg);
    }

    /// <summary>
    /// Needs at least two strings: the first is the server CSV version and the second the server
    /// version. The client version comes from row 0 of the local version table, and the old value
    /// stays if that row is missing.
    /// </summary>
    private void OnVersionInfo()
    {
        sanguoprotocol.GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        if (gameEvent.strparam.Count < 2) return;
        m_strServerCsvVersion = gameEvent.strparam[0];
        m_strServerVersion = gameEvent.strparam[1];
        CSVVersion.Item item = CSVVersion.Instance().GetItem(0);
        if (item != null)
        {
            m_strClinetVersion = item.strID;
        }
    }
    /// <summary>
    /// Forwards the first int to MN_TaskLevelOpen listeners as the opened type.
    /// </summary>
    private void OnEventLimitOpen()
    {
        sanguoprotocol.GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        int nType = gameEvent.intparam[0];
        MessageHelper.Broadcast(MessageName.MN_TaskLevelOpen, nType);
    }

    /// <summary>
    /// The subtype is the first int and the value the third; the second int is not read. Subtype 11
    /// becomes a reward text notice, 12 becomes a message box, and any other subtype is ignored.
    /// </summary>
    private void OnEventLimitValue()
	{
        sanguoprotocol.GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        int nSubType = gameEvent.intparam[0];
        int nValue = gameEvent.intparam[2];

        if (nSubType == 11)
        {
            AddNoticeText(1, string.Format(ConstString.AssetAddTextFormat10, nValue));
        }
        else if (nSubType == 12)
        {
            AddUIMessageNotice(string.Format(ConstString.AssetAddTextFormat9, nValue));
        }
	}

    /// <summary>
    /// The ints carry the new power, the new level and the level, in that order. The order limit of
    /// the new level is queued as an immediate text notice when that level row exists.
    /// </summary>
    private void OnEventZhanliLevel()
    {
        sanguoprotocol.GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        m_iNewZhanli = gameEvent.intparam[0];
        m_iNewZhanliLevel = gameEvent.intparam[1];
        m_iZhanliLevel = gameEvent.intparam[2];
        m_bNewLevelUpZhanli = true;

        OSSLog.Player.PowerUp(m_iNewZhanli);

        CSVZhanliLevel.Item item = CSVZhanliLevel.Instance().GetItem(m_iNewZhanliLevel);
        if (item != null)
        {
            AddNoticeText(1, string.Format(ConstString.UI_Junlin_Limit, item.nOrderLimit));
        }

    }

    /// <summary>
    /// Two layouts are accepted. More than three ints means type, subtype, value and source.
    /// Otherwise the ints are type, value and source, with subtype 0. At least three ints are
    /// needed in either case.
    /// </summary>
    private void OnEventAssetAddInfo()
    {
        sanguoprotocol.GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        int iRewardType;
        int iRewardValue;
        int iRewardSubType = 0;
        int iRewardSourceType;
        if (gameEvent.intparam.Count > 3)
        {
            iRewardType = gameEvent.intparam[0];
            iRewardSubType = gameEvent.intparam[1];
            iRewardValue = gameEvent.intparam[2];
            iRewardSourceType = gameEvent.intparam[3];
        }
        else
        {
            iRewardType = gameEvent.intparam[0];
            iRewardValue = gameEvent.intparam[1];
            iRewardSourceType = gameEvent.intparam[2];
        }

        //策划要求一部分显示，一部分不显示，所以去掉下面的这一部分，由客户端自行添加
        if (iRewardSourceType == 0)
        {
            // Source types 0 and 5 are not shown from this event, although AddNotice still accepts
            // 5 from other callers.
            return;
        }

        //策划要求一部分显示，一部分不显示，所以去掉下面的这一部分，由客户端自行添加
        if (iRewardSourceType == 5)
        {
            return;
        }

        // AddNotice then decides from the source type whether the notice is immediate, delayed or
        // dropped.
        AddNotice(iRewardType, iRewardValue, iRewardSourceType, iRewardSubType);
    }

    /// <summary>
    /// Ignores null and any prompt whose text equals one already queued, so a repeated request does
    /// not stack a second prompt.
    /// </summary>
    public void AddConfirmObj(ConfirmAskInfo objInfo)
    {
        if (objInfo == null) return;

        for (int i = 0; i < m_kImmediateConfirmList.Count; ++i)
        {
            if (m_kImmediateConfirmList[i].m_strNotice == objInfo.m_strNotice)
                return;
        }

        m_kImmediateConfirmList.Add(objInfo);
    }

	//清除确认对话框信息
	public void ClearConfirmList()
	{
		m_kImmediateConfirmList.Clear();
	}
	
    /// <summary>
    /// Shows the first queued prompt when no reward notice, scene load, guide, dialog or other
    /// confirm prompt is showing. Only one prompt is shown per call.
    /// </summary>
    private void UpdataConfirmInfo()
    {
        if (m_kObjNoticeUI 
		    && m_kObjNoticeUI.gameObject.activeSelf) 
        {
            return;
        }

	if (Game.Instance().IsLoadingScene())
	{
		return;
	}

        if (UIMain.IsOnGuideUI())
        {
            return;
        }

        if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
        {
            return;
        }
	
        if (Singleton<UIManager>.Instance().IsConfirmAskUIOpen())
        {
            return;
        }
	
        if (m_kImmediateConfirmList.Count > 0)
        {
            // Stores the prompt's first parameter as the team id before the prompt opens, so its
            // confirm and refuse callbacks can read it.
            Singleton<SYSGuildTeamBattleSystem>.Instance().SetTeamId(m_kImmediateConfirmList[0].m_nParam1);
            Singleton<UIManager>.Instance().ShowConfirmAskUI(m_kImmediateConfirmList[0].m_strNotice,
                                                            m_kImmediateConfirmList[0].m_fConfirm,
                                                             m_kImmediateConfirmList[0].m_fRefuse);
            // The prompt is removed right after it is shown, so it does not appear again on the
            // next call.
            m_kImmediateConfirmList.RemoveAt(0);
            return;
        }
    }

    /// <summary>
    /// Null is ignored. Immediate notices have their own list so they are shown before any delayed
    /// one.
    /// </summary>
    private void AddNoticeObj(NoticeInfo objInfo, bool bImmediate)
    {
        if (objInfo == null) return;

        if (bImmediate)
        {
            m_kImmediateNoticeList.Add(objInfo);
        }
        else
        {
            m_kDelaryNoticeList.Add(objInfo);
        }
    }

	/// <summary>
	/// Text notices set only the source type and the content. ShowNoticeInfo uses the text form
	/// whenever the content is not null.
	/// </summary>
	public void AddNoticeText(int iRewardSourceType,string strContent)
	{
		NoticeInfo objInfo = new NoticeInfo();
		objInfo.m_iRewardSourceType = iRewardSourceType;
		objInfo.m_strContent = strContent;

		AddNoticeObj(objInfo, true);
	}

    /// <summary>
    /// Skips AddNotice's source type filter, so a notice with any source type can be queued here.
    /// </summary>
    public void AddNoticeImmediate(int iRewardType, int iRewardValue, int iRewardSourceType, bool bImmediate) 
    {
        NoticeInfo objInfo = new NoticeInfo();
        objInfo.m_iRewardType = iRewardType;
        objInfo.m_iRewardValue = iRewardValue;
        objInfo.m_iRewardSourceType = iRewardSourceType;

        AddNoticeObj(objInfo, bImmediate);
    }

    /// <summary>
    /// Source types in the first case group are queued as immediate and those in the second group
    /// as delayed. Any other source type is dropped. The subclass is stored in m_iRewardValue2.
    /// </summary>
    public void AddNotice( int iRewardType, int iRewardValue, int iRewardSourceType,int iRewardSubClass = 0 )
    {
        bool bImmediate = false;
        switch (iRewardSourceType)
        {
            case 3:
            case 5:
            case 10:
            case 12:
            case 14:
            case 15:
            case 16:
            case 18:
            case 19:
            case 20:
            case 24:
            case 25:
            case 26:
            case 27:
                bImmediate = true;
                break;
            case 1:
            case 2:
            case 7:
            case 9:
            case 29:
            case 30:
                bImmediate = false;
                break;
            default:
                return;
        }
        NoticeInfo objInfo = new NoticeInfo();
        objInfo.m_iRewardType = iRewardType;
        objInfo.m_iRewardValue = iRewardValue;
        objInfo.m_iRewardSourceType = iRewardSourceType;
        objInfo.m_iRewardValue2 = iRewardSubClass;

        AddNoticeObj(objInfo, bImmediate);
    }
	
    /// <summary>
    /// Creates the notice UI on first use. The title comes from the source type, and then either
    /// the text or the reward type, value and second value are passed to the UI.
    /// </summary>
    private void ShowNoticeInfo(NoticeInfo objInfo)
    {
        if (objInfo == null) return;

        CreatNoticeUI(); 

		String strTitle = UTF8String.GetAssetAddTitle(objInfo.m_iRewardSourceType);
		if (objInfo.m_strContent != null)
		{
        	m_kObjNoticeUI.SetRewardText(strTitle, objInfo.m_strContent); 
		}
		else
		{
        	m_kObjNoticeUI.SetRewardInfo(strTitle, objInfo.m_iRewardType, objInfo.m_iRewardValue, objInfo.m_iRewardValue2); 
		}
    }

    /// <summary>
    /// Shows one notice per call once the notice UI is hidden and no scene load, guide or dialog is
    /// in progress. Immediate notices go first, and a delayed notice also needs the main UI to be
    /// open.
    /// </summary>
    private void UpdataNoticeInfo()
    {
        if (m_kObjNoticeUI
            && m_kObjNoticeUI.gameObject.activeSelf)
        {
            return;
        }

        if (Game.Instance().IsLoadingScene())
        {
            return;
        }

        if (UIMain.IsOnGuideUI())
        {
            return;
        }

        if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
        {
            return;
        }

	if (m_kImmediateNoticeList.Count > 0)
	{
		ShowNoticeInfo(m_kImmediateNoticeList[0]);
		m_kImmediateNoticeList.RemoveAt(0);
		return;
	}

	if (m_kDelaryNoticeList.Count > 0)
	{
            if (!Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_MAIN))
            {
                return;
            }

            if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
            {
                return;
            }

            ShowNoticeInfo(m_kDelaryNoticeList[0]);

            m_kDelaryNoticeList.RemoveAt(0);
            return;
        }
    }

    /// <summary>
    /// Passing false lets UpdataUIMessageNoticeInfo show the next queued message.
    /// </summary>
    public void SetShowUIManage(bool bSetShow)
    {
        m_bShowUIMessage = bSetShow;
    }

    /// <summary>
    /// Shows the first queued text when none is showing and no dialog is open. It then records the
    /// show time and holds the queue until SetShowUIManage(false).
    /// </summary>
    private void UpdataUIMessageNoticeInfo()
    {
        if (m_kMessageBoxStringList.Count > 0
            && !m_bShowUIMessage)
        {
            if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
            {
                return;
            }

            string strInfo = m_kMessageBoxStringList[0];
            Singleton<UIManager>.Instance().ShowMessageUI(strInfo);
            m_kMessageBoxStringList.RemoveAt(0);
            m_fShowUIMessageTime = UnityEngine.Time.time;
            m_bShowUIMessage = true;
        }
    }

    /// <summary>
    /// Skips a text equal to one still waiting. A text already shown is no longer in the list, so
    /// it can be queued again.
    /// </summary>
    public void AddUIMessageNotice(string str)
    {
        if (!m_kMessageBoxStringList.Contains(str))
        {
            m_kMessageBoxStringList.Add(str);
        }
    }

    /// <summary>
    /// Adds the text only when bFlag is true, and unlike the other overload it allows duplicates.
    /// </summary>
    public void AddUIMessageNotice(string str, bool bFlag)
    {
        if (bFlag)
        {
            m_kMessageBoxStringList.Add(str);
        }
    }

    /// <summary>
    /// Loads the notice prefab on the first call and keeps its UIRewardMsg, hidden, in
    /// m_kObjNoticeUI. Later calls reuse that object.
    /// </summary>
    public void CreatNoticeUI()
    {
        if (m_kObjNoticeUI == null)
        {
            GameObject objPrefebs = ResourceMgr.LoadUIResources("UI/UI_REWARD_MSG_Prefab");
            m_kObjNoticeUI = objPrefebs.GetComponent<UIRewardMsg>();
            m_kObjNoticeUI.gameObject.SetActive(false);
        }
    }

    private void OnRecieve_SCVesionError(int iMsgType, MemoryStream kStream)
    {
        AddUIMessageNotice(ConstString.VesionError);
    }

    private void OnRecieve_SCServerBusy(int iMsgType, MemoryStream kStream)
    {
        AddUIMessageNotice(ConstString.ServerBusyError);
    }

    /// <summary>
    /// Accepts only id 5001 with exactly one string, the user name, and at least one int, the
    /// power. On success strOutput holds the formatted EB_ZhanLi text. Otherwise strOutput stays
    /// null and the method returns false.
    /// </summary>
    public bool OnBroadcastZhanliChange(int nBroadcastID, List<string> strParam, List<int> intParam, out string strOutput)
    {
        strOutput = null;

        if (nBroadcastID != 5001)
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

        string strUserName = strParam[0];
        int iZhanli = intParam[0];

        String content = UTF8String.BroadcastFormatter(EBroadcastType.EB_ZhanLi);
        strOutput = String.Format(content, strUserName, iZhanli);

        return true;
    }
    
    /// <summary>
    /// Copies all base asset values into the cached fields when the PlayerData counter differs from
    /// the last copy. A missing asset object leaves both the cache and the counter unchanged, so
    /// the next call tries again.
    /// </summary>
    public void OnMyAssetDataUpdate()
    {
        if (m_nAssetsDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets))
        {
            SCDataMyAssets kDataAssets = PlayerData.Instance().GetDataObject<SCDataMyAssets>(DataTypeIndex.DTI_Base_Assets);
            if (kDataAssets == null)
            {
                return;
            }

            // The tech power log is skipped on the first copy, while the counter is still -1, so
            // only later changes are logged.
            if (m_nTechPower != kDataAssets.nTechPower
                && m_nAssetsDirtyFlag != -1)
            {
                OSSLog.Tech.Points(0, kDataAssets.nTechPower);
            }
            m_nCardSoul = kDataAssets.cardsoul;
            m_nMoney = kDataAssets.money;
            m_nTechPower = kDataAssets.nTechPower;
            m_nMilitaryOrder = kDataAssets.nMilitaryOrder;
            m_nFreeLotteryCount = kDataAssets.lotcardcount;
            m_nGodLotteryValue = kDataAssets.godvalue;
            m_bDailyDiamond = kDataAssets.bDailyDiamond != 0;
            m_nSmritiReel = kDataAssets.nSmritiReel;
            m_nLotStoneCount = kDataAssets.nLotStoneCount;
            m_nLotStoneTicket = kDataAssets.nLotStoneTicket;
            m_nLotLuckPoint = kDataAssets.nLotLuckPoint;
            m_nGoldCoin = kDataAssets.nGoldCoin;
            m_nSilverCoin = kDataAssets.nSilverCoin;
            m_nJade = kDataAssets.nJade;
            m_nBlood = kDataAssets.nBlood;
            m_nGoldKey = kDataAssets.nGoldKey;
            m_nSilverKey = kDataAssets.nSilverKey;
            m_hammer = kDataAssets.nHammer;
            m_gear = kDataAssets.nGear;
            m_cardTransBlood = kDataAssets.nCardTotalTransferdBlood;
            m_todayHammerBeatCount = kDataAssets.nTodayHammerBeatCount;
            m_zhangong = kDataAssets.nZhangong;
            m_yupai = kDataAssets.nYupai;
            m_nBaodiQuan = kDataAssets.nBaodiquan;

            // The counter is stored last, after the copy, so an early return above records no
            // update.
            m_nAssetsDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);
        } 
    }

    /// <summary>
    /// Callers can compare this value with one they saw earlier to tell whether the cached assets
    /// changed.
    /// </summary>
    public int GetAssetDirty()
    {
        return m_nAssetsDirtyFlag;
    }

    /// <summary>
    /// This getter and the plain asset getters below return the cache from OnMyAssetDataUpdate, so
    /// they give -1 until its first copy.
    /// </summary>
    public int GetCardSoul()
    {
        return m_nCardSoul;
    }

    public int GetMoney()
    {
        return m_nMoney;
    }

    public int GetTechPower()
    {
        return m_nTechPower;
    }

    public int GetMilitaryOrder()
    {
        return m_nMilitaryOrder;
    }

    public int GetFreeLotteryCount()
    {
        return m_nFreeLotteryCount;
    }

    public int GetGodLotteryValue()
    {
        return m_nGodLotteryValue;
    }

    /// <summary>
    /// True when the server's daily diamond value was nonzero at the last copy.
    /// </summary>
    public bool GetDialyDiamondUsed()
    {
        return m_bDailyDiamond;
    }

    public int GetDialyLotteryStoneCount()
    {
        return m_nLotStoneCount;
    }

    public int GetLotteryStoneTicket()
    {
        return m_nLotStoneTicket;
    }

    public int GetSmritiReel()
    {
        return m_nSmritiReel;
    }

    public int GetLotLuckPoint()
    {
        return m_nLotLuckPoint;
    }

    public int GetGoldCoin()
    {
        return m_nGoldCoin;
    }

    public int GetSilverCoin()
    {
        return m_nSilverCoin;
    }

    public int GetJade()
    {
        return m_nJade;
    }

    public int GetBlood()
    {
        return m_nBlood;
    }

    /// <summary>
    /// The equipment getters read the last equipment resource message and return 0 before any
    /// message arrives.
    /// </summary>
    public int GetEquipTicket()
    {
        if( m_kEquipmentResourceAsset == null )
            return 0;

        return m_kEquipmentResourceAsset.Ticket;
    }

    public int GetEquipStone()
    {
        if( m_kEquipmentResourceAsset == null )
            return 0;

        return m_kEquipmentResourceAsset.Stone;
    }

    public int GetEquipStoneMid()
    {
        if (m_kEquipmentResourceAsset == null)
            return 0;

        return m_kEquipmentResourceAsset.StoneMid;
    }

    public int GetEquipStoneSuper()
    {
        if (m_kEquipmentResourceAsset == null)
            return 0;

        return m_kEquipmentResourceAsset.StoneSuper;
    }

    public int GetEquipWood()
    {
        if( m_kEquipmentResourceAsset == null )
            return 0;

        return m_kEquipmentResourceAsset.Wood;
    }
    
    public int GetEquipWoodMid()
    {
        if (m_kEquipmentResourceAsset == null)
            return 0;

        return m_kEquipmentResourceAsset.WoodMid;
    }

    public int GetEquipWoodSuper()
    {
        if (m_kEquipmentResourceAsset == null)
            return 0;

        return m_kEquipmentResourceAsset.WoodSuper;
    }

    public int GetHammer()
    {
        return m_hammer;
    }

    public int GetGear()
    {
        return m_gear;
    }

    public int GetTodayBeatCount()
    {
        return m_todayHammerBeatCount;
    }

    public int GetZhangong()
    {
        return m_zhangong;
    }

    public int GetYupai()
    {
        return m_yupai;
    }

    public int GetBaodiQuan()
    {
        return m_nBaodiQuan;
    }

    /// <summary>
    /// Returns true once for each raised flag and clears it, so the evaluate prompt is offered a
    /// single time per qualifying rise.
    /// </summary>
    public bool ResetShowEvaluteUI()
    {
        if (!m_bEvaluateShow)
        {
            return false;
        }
        m_bEvaluateShow = false;
        return true;
    }

    public void SetFirstLogin(bool flag)
    {
        bFirstLogin = flag;
    }

    /// <summary>
    /// Power thresholds from row 0 of the evaluate config, parsed in Init.
    /// </summary>
    private List<int> m_lEvaluateZhanli = new List<int>();

    public bool GetFirstRecharge()
    {
        return m_bFirstRecharge;
    }

    public bool GetShared()
    {
        return m_bSocialShared;
    }

    public int GetShareIndex()
    {
        return m_nSocialShareReward;
    }

    public bool GetInvited()
    {
        return m_bSocialInvited;
    }

    public int GetInviteIndex()
    {
        return m_nSocialInviteReward;
    }

    public int GetGoldKey()
    {
        return m_nGoldKey;
    }

    public int GetSilverKey()
    {
        return m_nSilverKey;
    }

    /// <summary>
    /// Looks up a display name by reward type. For the listed types, subType picks the row in that
    /// type's table, and a negative subType leaves the name empty. All other types use the
    /// resources table keyed by the enum value, with the title localized.
    /// </summary>
    public String GetResourceName( ERewardType eType, int subType = -1,int nCardParam1 = 0  )
    {
        String strName = String.Empty;
        switch (eType)
        {
            case ERewardType.RT_TrainingBook:
                if (subType >= 0)
                {
                    string strNameId = string.Empty;
                    CSVTrainingBookInfo.Instance().GetName( subType,out strNameId );
                    strName =  ConstString.Lan(strNameId);
                }
                break;
            // A card name gets the advancement prefix and a separator when nCardParam1 names an
            // advancement row: prefix P and name N give P + CardNameDot + N.
            case ERewardType.RT_Card:
                if (subType >= 0)
                {
                    String strCardName = String.Empty;
                    CSVCard.Item itemCard = CSVCard.Instance().GetItem(subType);
                    if( itemCard == null )
                    {
                        return String.Empty;
                    }
                    strCardName = itemCard.strName;
                    String strPrefix = String.Empty;
                    CSVCardAdvanced.Item itemCardAdv = CSVCardAdvanced.Instance().GetItem(nCardParam1);
                    if (itemCardAdv != null)
                    {
                        strPrefix = itemCardAdv.strPrefix + ConstString.CardNameDot;
                    }
                    strName = strPrefix + strCardName;
                }
                break;
            case ERewardType.RT_Weapon:
                if (subType >= 0)
                {
                    string strWeaponName = string.Empty;
                    CSVMagicWeapon.Item weaponItem = CSVMagicWeapon.Instance().GetItem(subType);

                    if (weaponItem == null)
                    {
                        return String.Empty;
                    }
                    
                    strWeaponName = weaponItem.strName;
                    strName = strWeaponName;
                }
                break;
            case ERewardType.RT_WeaponItem:
                if (subType >= 0)
                {
                    string strItem = string.Empty;
                    CSVMagicWeaponMaterial.Item materialItem = CSVMagicWeaponMaterial.Instance().GetItem(subType);
                    if (materialItem == null)
                    {
                        return String.Empty;
                    }

                    strItem = materialItem.strName;
                    strName = strItem;
                }
                break;
            case ERewardType.RT_ChallengeItems:
                if (subType >= 0)
                {
                    CSVChallenge.Item item = CSVChallenge.Instance().GetItem(subType);
                    if (item != null)
                    {
                        strName = item.strItemName;
                    }
                }
                break;
            // The default case handles every type without its own table, and gives an empty name
            // when the resources row is missing.
            default:
                {
                    CSVResources.Item item = CSVResources.Instance().GetItem((int)eType);
                    if (item != null)
                    {
                        strName = ConstString.Lan(item.strTitle);
                    }
                }
                break;
        }
        return strName;
    }

    /// <summary>
    /// nParam1 is not read; the description comes straight from the resources row.
    /// </summary>
    public String GetRresourceDesc(int nType, int nParam1 = 0)
    {
        CSVResources.Item item = CSVResources.Instance().GetItem(nType);
        if( item == null )
        {
            return String.Empty;
        }

        return item.strDesc;
    }

    /// <summary>
    /// Same pattern as GetRresourceDesc, but reads the consume description from the common resource
    /// table.
    /// </summary>
    public String GetCommonResConsumeDesc( int nType, int nParam1 = 0 )
    {
        CSVCommonRes.Item item = CSVCommonRes.Instance().GetItem(nType);
        if ( item == null )
        {
            return String.Empty;
        }

        return item.strConSumeDesc;
    }

    /// <summary>
    /// Returns the count the player holds for a reward type. Some types read the asset cache, which
    /// is -1 before the first copy. Others ask the owning system or a PlayerData object. An unknown
    /// type or a missing object gives 0.
    /// </summary>
    public int GetResourceNum(ERewardType eType, int nParam1 = 0)
    {
        int countNum = 0;
        switch (eType)
        {
            case ERewardType.RT_Card:
                countNum = (int)Singleton<SYSCardSystem>.Instance().GetFreeCardCountByCsvID(nParam1);
                break;
            case ERewardType.RT_CardSoul:
                countNum = (int)GetCardSoul();
                break;
            case ERewardType.RT_Junling:
                countNum = (int)GetMilitaryOrder();
                break;
            case ERewardType.RT_Money:
                countNum = (int)GetMoney();
                break;
            case ERewardType.RT_LotCardCount:
                countNum = (int)GetFreeLotteryCount();
                break;
            case ERewardType.RT_GodValue:
                countNum = (int)GetGodLotteryValue();
                break;
            case ERewardType.RT_TechPower:
                countNum = (int)GetTechPower();
                break;
            case ERewardType.RT_DragonStone:
                countNum = (int)Singleton<SYSCardSystem>.Instance().GetStoneCount((int)ECardType.CT_DRAGON);
                break;
            case ERewardType.RT_TigerStone:
                countNum = (int)Singleton<SYSCardSystem>.Instance().GetStoneCount((int)ECardType.CT_TIGER);
                break;
            case ERewardType.RT_Rosefinch:
                countNum = (int)Singleton<SYSCardSystem>.Instance().GetStoneCount((int)ECardType.CT_ROSEFINCH);
                break;
            case ERewardType.RT_Redtortoise:
                countNum = (int)Singleton<SYSCardSystem>.Instance().GetStoneCount((int)ECardType.CT_REDTORTOISE);
                break;
            // Both the friend asset object and its inner object must exist before the value is
            // read. The KK variant below needs only the outer object.
            case ERewardType.RT_FriendValue:
                {
                    sanguoprotocol.FriendAesst kData = PlayerData.Instance().GetDataObject<sanguoprotocol.FriendAesst>(
                    DataTypeIndex.DTI_FriendAsset);
                    if (kData == null) break;
                    if (kData.kFriendAesst == null) break;
                    countNum = (int)kData.iFriendValue;
                }
                break;
            case ERewardType.RT_FriendValue_KK:
                {
                    sanguoprotocol.FriendAesst kData = PlayerData.Instance().GetDataObject<sanguoprotocol.FriendAesst>(
                        DataTypeIndex.DTI_FriendAsset);
                    if (kData != null)
                    {
                        countNum = (int)kData.iFriendValue_KK;
                    }
                }
                break;
            case ERewardType.RT_ChallengeCount:
                {
                    countNum = (int)Singleton<SYSChallengeSystem>.Instance().GetChallengeCount();
                }
                break;
            case ERewardType.RT_ArenaCount:
                {
                    // A missing arena object leaves the count at 0.
                    sanguoprotocol.ArenaAesst kArenaAssert = 
                        PlayerData.Instance().GetDataObject<sanguoprotocol.ArenaAesst>(DataTypeIndex.DTI_ArenaAesst);
                    if (kArenaAssert == null) break;
                    countNum = kArenaAssert.iBattleCount;
                }
                break;
            case ERewardType.RT_SmritiReel:
                {
                    countNum = (int)GetSmritiReel();
                }
                break;
            case ERewardType.RT_LotTicket:
                {
                    countNum = (int)GetLotteryStoneTicket();
                }
                break;
            case ERewardType.RT_GoldCoin:
                {
                    countNum = GetGoldCoin();
                }
                break;
            case ERewardType.RT_SilverCoin:
                {
                    countNum = GetSilverCoin();
                }
                break;
            case ERewardType.RT_Jade:
                {
                    countNum = (int)GetJade();
                }
                break;
            case ERewardType.RT_Blood:
                {
                    countNum = (int)GetBlood();
                }
                break;
            case ERewardType.RT_ChallengeItems:
                {
                    countNum = (int)Singleton<SYSChallengeSystem>.Instance().GetChallengeItems(nParam1);
                }
                break;
            case ERewardType.RT_LuckPoint:
                {
                    countNum = GetLotLuckPoint();
                }
                break;
            case ERewardType.RT_GoldKey:
                {
                    countNum = GetGoldKey();
                    break;
                }
            case ERewardType.RT_SilverKey:
                {
                    countNum = GetSilverKey();
                    break;
                }
            case ERewardType.RT_Weapon:
                {
                    countNum = Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Count;
                    break;
                }
            case ERewardType.RT_WeaponItem:
                {
                    countNum = Singleton<SYSMagicWeapon>.Instance().GetMaterialValue(nParam1);
                    break;
                }
            case ERewardType.RT_GuildContribution:
                {
                    countNum = Singleton<SYSGuild>.Instance().GetDonateNum();
                    break;
                }
            case ERewardType.RT_Renown:
                {
                    countNum = Singleton<SysDispatch>.Instance().GetRenown();
                    break;
                }
            case ERewardType.RT_Hammer:
                {
                    countNum = GetHammer();
                    break;
                }
            case ERewardType.RT_Gear:
                {
                    countNum = GetGear();
                    break;
                }
            case ERewardType.RT_TodayHammerBeatCount:
                {
                    countNum = GetTodayBeatCount();
                    break;
                }
            case ERewardType.RT_Equip_Ticket:
                {
                    countNum = GetEquipTicket();
                    break;
                }
            case ERewardType.RT_Equip_Stone:
                {
                    countNum = GetEquipStone();
                    break;
                }
            case ERewardType.RT_Equip_Stone_Mid:
                {
                    countNum = GetEquipStoneMid();
                    break;
                }
            case ERewardType.RT_Equip_Stone_Super:
                {
                    countNum = GetEquipStoneSuper();
                    break;
                }
            case ERewardType.RT_Equip_Wood:
                {
                    countNum = GetEquipWood();
                    break;
                }
            case ERewardType.RT_Equip_Wood_Mid:
                {
                    countNum = GetEquipWoodMid();
                    break;
                }
            case ERewardType.RT_Equip_Wood_Super:
                {
                    countNum = GetEquipWoodSuper();
                    break;
                }
            case ERewardType.RT_GlobalContribution:
                {
                    countNum = Singleton<SYSGlobalBattleSystem>.Instance().m_iGlobalHonor;
                    break;
                }
            case ERewardType.RT_Zhangong:
                {
                    countNum = GetZhangong();
                    break;
                }
            case ERewardType.RT_Yupai:
                {
                    countNum = GetYupai();
                    break;
                }
            case ERewardType.RT_BaodiQuan:
                {
                    countNum = GetBaodiQuan();
                    break;
                }
            case ERewardType.RT_TrainingBook:
                {
                    countNum = Singleton<SysTrainingWarrior>.Instance().GetTrainingBookCount();
                    break;
                }
            default:
                break;
        }
        return countNum;
    }

    /// <summary>
    /// Border texture name from the resources row, or an empty string when the row is missing.
    /// </summary>
    public String GetResourceTextureBorder( ERewardType eType )
    {
        string strName = string.Empty;

        CSVResources.Item item = CSVResources.Instance().GetItem((int)eType);
        if (item != null)
        {
            strName = item.strBorder;
        }

        return strName;
    }

    /// <summary>
    /// Returns a texture path for a reward type. Cards with a positive sub type and challenge items
    /// are resolved through their own tables and return at once. Other types, and cards without a
    /// sub type, use the resources row and pick the field by texture type.
    /// </summary>
    public String GetResourceTextureName(ERewardType eType, int nTextureType = 0, int iSubType = -1 ,int nParam1 = 0)
    {
        string strName = string.Empty;
        // The same int nTextureType selects both the card border mode and the resources field
        // chosen below.
        EResIconType type = (EResIconType)nTextureType;
        switch (eType)
        {
            case ERewardType.RT_Card:
                if (iSubType > 0)
                {
                    CSVCard.Item itemCard = CSVCard.Instance().GetItem(iSubType);
                    if (itemCard == null)
                    {
                        return strName;
                    }

                    if (itemCard.nUncommon == (int)EItemUncommonType.IUT_6
                        && type == EResIconType.ERI_Small)
                    {
                        type = EResIconType.EBI_Holiday;
                    }

                    // In border mode the path is built from the card quality, so quality 3 gives
                    // Common/ResouceIcon/Border/icon_cardborder3_Tex.
                    if (nTextureType == (int)UIResIcon.E_RES_ICON_TYPE.ERIT_1 && itemCard != null)
                    {
                        int nQuality       = itemCard.nQuality;
                        return "Common/ResouceIcon/Border/icon_cardborder" + nQuality + "_Tex";
                    }
                    else if (itemCard.nUncommon == (int)EItemUncommonType.IUT_2    // 副将碎片 ，显示为英雄卡
                    || itemCard.nUncommon == (int)EItemUncommonType.IUT_3)     // 君主碎片，显示为帝姬卡
                    {
                        // A fragment card shows the sprite of the card it makes, and if no such
                        // card is found an empty name is returned.
                        int iFinalCardId = Singleton<SYSCardSystem>.Instance().GetFinalCardByMaterial(iSubType);
                        if (iFinalCardId != SYSCardSystem.INVALID_GUID)
                        {
                            strName = CSVCard.Instance().GetItem(iFinalCardId).strSprite;
                        }
                        return strName;
                    }
                    else
                    {
                        return itemCard.strSprite;
                    }
                }
                break;
            // Border mode uses one fixed path. Any other mode asks the challenge system for the
            // path of the item's type index.
            case ERewardType.RT_ChallengeItems:
                 if (type == EResIconType.ERI_Border)
                 {
                     strName = "Common/ResouceIcon/Border/icon_redbg_Tex";
                 }
                 else
                 {
                    CSVChallenge.Item challengeItem = CSVChallenge.Instance().GetItem(iSubType);
                    if(challengeItem == null)
                    {
                        return strName;
                    }
                    int nTypeIndex = challengeItem.nTypeIndex;	
                    strName = Singleton<SYSChallengeSystem>.Instance().GetChallengeItemPath(nTypeIndex);				
                }
                return strName;
        }

        CSVResources.Item item = CSVResources.Instance().GetItem((int)eType);
        if (item == null)
        {
            return String.Empty;
        }
        // Holiday, big and border modes each choose their own field, small mode has special cases,
        // and any other value falls back to the small icon.
        switch (type)
        {
            case EResIconType.EBI_Holiday:
                strName = item.strIconHoliday;
                break;
            case EResIconType.EBI_Big:
                strName = item.strIconBig;
                break;
            case EResIconType.EBI_Small:
                // Training books with a nonzero nParam1 take the icon from the training book row.
                // If that row is missing the name stays empty rather than falling back.
                if (eType == ERewardType.RT_TrainingBook && nParam1 != 0)
                {
                    CSVTrainingBookInfo.Item typeItem = CSVTrainingBookInfo.Instance().GetItem(iSubType);
                    if (typeItem != null)
                    {
                        strName = typeItem.strIcon;
                    }
                }
                else if (eType == ERewardType.RT_WeaponItem)
                {
                    // Weapon material icons get the UI/Weapon/ folder prefix. A missing row logs
                    // an error and leaves the name empty.
                    CSVMagicWeaponMaterial.Item materialItem = CSVMagicWeaponMaterial.Instance().GetItem(iSubType);
                    if (materialItem != null)
                    {
                        strName =  "UI/Weapon/" + materialItem.strIcon;
                    }
                    else
                    {
                        UnityEngine.Debug.LogError(string.Format("error weapon material Csvid: {0}", iSubType));
                    }
                }
                else
                {
                    strName = item.strIconSmall;
                }
                break;
            // Only a training book with nParam1 equal to 2 uses the training book border field.
            case EResIconType.ERI_Border:
                if (eType == ERewardType.RT_TrainingBook && nParam1 == 2)
                {
                    CSVTrainingBookInfo.Item exerciseitem = CSVTrainingBookInfo.Instance().GetItem(iSubType);
                    if (exerciseitem != null)
                    {
                        strName = exerciseitem.strBroder;
                    }
                }
                else
                {
                    strName = item.strBorder;
                }                            
                break;
            default:
                strName = item.strIconSmall;
                break;
        }
        // An empty field is returned as String.Empty and a null field is returned as null.
        if (strName != null && strName.Length == 0)
            return String.Empty;
        return strName;
    }

    /// <summary>
    /// Maps a character type to its large texture path. Any other value gives an empty string.
    /// </summary>
    public String GetCharBigTexName( int nType )
    {
        String strName = String.Empty;
        switch( nType )
        {
            case (int)E_AVALIABLE_CHARACTER.EAC_Male1:
                strName = "Players/Male1BigTex";
                break;
            case (int)E_AVALIABLE_CHARACTER.EAC_Male2:
                strName = "Players/Male2BigTex";
                break;
            case (int)E_AVALIABLE_CHARACTER.EAC_Male3:
                strName = "Players/Male3BigTex";
                break;
            case (int)E_AVALIABLE_CHARACTER.EAC_Female1:
                strName = "Players/Female1BigTex";
                break;
            case (int)E_AVALIABLE_CHARACTER.EAC_Female2:
                strName = "Players/Female2BigTex";
                break;
            case (int)E_AVALIABLE_CHARACTER.EAC_Female3:
                strName = "Players/Female3BigTex";
                break;
        }

        return strName;
    }

    /// <summary>
    /// Head icon paths exist for values 0 to 5. Other values give an empty string.
    /// </summary>
    public String GetCharBigHeadTexName( int nType )
    {
        String strName = String.Empty;
        switch( nType )
        {
            case 0:
                strName = "Players/PlayerIcon0";
                break;
            case 1:
                strName = "Players/PlayerIcon1";
                break;
            case 2:
                strName = "Players/PlayerIcon2";
                break;
            case 3:
                strName = "Players/PlayerIcon3";
                break;
            case 4:
                strName = "Players/PlayerIcon4";
                break;
            case 5:
                strName = "Players/PlayerIcon5";
                break;
        }

        return strName;
    }

    /// <summary>
    /// Maps a digit character to its sprite name. Any character other than '1' to '9', including
    /// '0' and non-digits, gives the zero sprite.
    /// </summary>
    public String GetNumSprString( char cNum )
    {
        switch( cNum )
        {
            case '1':
                return "One1_Tex";
            case '2':
                return "Two2_Tex";
            case '3':
                return "Three3_Tex";
            case '4':
                return "Four4_Tex";
            case '5':
                return "Five5_Tex";
            case '6':
                return "Six6_Tex";
            case '7':
                return "Seven7_Tex";
            case '8':
                return "Eight8_Tex";
            case '9':
                return "Nine9_Tex";
            default:
                {
                    return "Zero0_Tex";
                }
               
        }
    }

    /// <summary>
    /// Digits 0 to 9 map to UNum sprites, and other values fall back to the zero sprite.
    /// </summary>
    public String GetNum6SprString(int nNum)
    {
        switch (nNum)
        {
            case 0:
                return "UNum0";
            case 1:
                return "UNum1";
            case 2:
                return "UNum2";
            case 3:
                return "UNum3";
            case 4:
                return "UNum4";
            case 5:
                return "UNum5";
            case 6:
                return "UNum6";
            case 7:
                return "UNum7";
            case 8:
                return "UNum8";
            case 9:
                return "UNum9";
            default:
                {
                    return "UNum0";
                }

        }
    }

    /// <summary>
    /// Same mapping with B names, where out-of-range values give the zero name.
    /// </summary>
    public String GetNumSet04Atlas(int nNum)
    {
        switch (nNum)
        {
            case 0:
                return "B0";
            case 1:
                return "B1";
            case 2:
                return "B2";
            case 3:
                return "B3";
            case 4:
                return "B4";
            case 5:
                return "B5";
            case 6:
                return "B6";
            case 7:
                return "B7";
            case 8:
                return "B8";
            case 9:
                return "B9";
            default:
                {
                    return "B0";
                }

        }
    }

    /// <summary>
    /// Needs Init to have filled the counter list. Every click also rebuilds the click count log
    /// slot.
    /// </summary>
    public void AddBtnCount(EBtnClickCount eType)
    {
        m_nMainUIBtnClickCount[(int)eType] += 1;
        AddClientLog(EClientLogType.ECLT_ClickBtnCount,string.Empty);
    }

    public String GetClientLog( EClientLogType eType )
    {
        return m_strClientLog[(int)eType];
    }

    /// <summary>
    /// Slots 3, 5 and 6 collect entries, each followed by '|'. Slots 7 and 8 keep only the latest
    /// text, and slot 4 is rebuilt from the counters. The network and download activity types are
    /// ignored.
    /// </summary>
    public void AddClientLog(EClientLogType eType, String newlog)
    {
        switch( eType )
        {
            case EClientLogType.ECLT_ErrorLog:
                m_strClientLog[5] += newlog + "|";
                break;
            case EClientLogType.ECLT_ClickBtnCount:
                {
                    m_strClientLog[4] = String.Empty;
                    // Builds "c0*c1*...c9*" from the first ten counters, so counts 2, 0 and 1
                    // followed by zeros give "2*0*1*0*0*0*0*0*0*0*". The inner check holds for
                    // every i this loop reaches.
                    for (int i = 0; i < Listen_Btn_Num; ++i)
                    {
                        if( i <= 9 )
                        {
                            m_strClientLog[4] += m_nMainUIBtnClickCount[i] + "*";
                        }
                    }
                }
                break;
            case EClientLogType.ECLT_BrokenReason:
                m_strClientLog[3] += newlog + "|";
                break;
            case EClientLogType.ECLT_NetwordState:
            case EClientLogType.ECLT_DownLoadActivity:
            case EClientLogType.ECLT_HasDownActivitySuccessed:
                // do nothing
                break;
            case EClientLogType.ECLT_LoadingTime:
                m_strClientLog[6] += newlog + "|";
                break;
            case EClientLogType.ECLT_DownLoad:
                m_strClientLog[7] = newlog;
                break;
            case EClientLogType.ECLT_BattleVerify:
                m_strClientLog[8] = newlog;
                break;
        }
    }

    /// <summary>
    /// Builds a GET URL for one log slot, or returns an empty string when the slot is empty. The
    /// log server string is followed directly by the type number, so it must end with the text that
    /// comes before that value.
    /// </summary>
    public String GetClientLogURL( EClientLogType eType )
    {
        string server = Singleton<SdkInterface>.Instance().Data.ClientLogUrl;
        string platform = Singleton<SdkInterface>.Instance().Data.SdkType.ToString();
        string account = Singleton<SdkInterface>.Instance().Data.SdkUId;
        int nGameServerID = Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.Account_GameServerID);
        string server_log = nGameServerID.ToString();
        string uid = PlayerData.Instance().GetPlayerID().ToString();
        string log = GetClientLog(eType);
        if (string.IsNullOrEmpty(log))
        {
            return string.Empty;
        }

        //检测字节数
        int nLen = System.Text.Encoding.GetEncoding("utf-8").GetBytes(log).Length;
        // Only logs longer than 1024 UTF-8 bytes are shortened, to their first 1024 characters.
        if (nLen > 1024)
        {
            log = log.Substring(0, Math.Min(log.Length, 1024));
        }
        
        // The sign is the lowercase MD5 hex of type, platform, account, server id and player id
        // joined with no separators. The log text itself is not part of the signed string.
        string sign = GetMD5String(((int)eType).ToString() + platform + account + server_log + uid);
        string strUrl = server + ((int)eType).ToString() + "&platform=" + platform +
            "&account=" + account + "&server=" + server_log + "&uid=" + uid + "&stat_info=" + log + "&sign=" + sign;

        return strUrl;
    }

    /// <summary>
    /// Carries the same fields as the URL form, but as a key-value map. Returns null when the slot
    /// is empty, and a null or empty account becomes an empty string.
    /// </summary>
    public Dictionary<string, string> GetCrashReportInfo(EClientLogType eType)
    {
        string platform = Singleton<SdkInterface>.Instance().Data.SdkType.ToString();
        string account = Singleton<SdkInterface>.Instance().Data.SdkUId;
        int nGameServerID = Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.Account_GameServerID);
        string server_log = nGameServerID.ToString();
        string uid = PlayerData.Instance().GetPlayerID().ToString();
        string log = GetClientLog(eType);
        if (string.IsNullOrEmpty(log))
        {
            return null;
        }

        string sign = GetMD5String(((int)eType).ToString() + platform + account + server_log + uid);
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("stat_type", ((int)eType).ToString());
        dict.Add("platform", platform);
        dict.Add("server", server_log);
        dict.Add("uid", uid);
        dict.Add("stat_info", log);
        if (string.IsNullOrEmpty(account))
        {            
            dict.Add("account", string.Empty);
        }
        else
        {
            dict.Add("account", account);
        }

        return dict;
    }

    /// <summary>
    /// Hashes the UTF-8 bytes and appends each byte as two lowercase hex digits, so the 16-byte
    /// digest gives a 32-character string.
    /// </summary>
    public string GetMD5String(string strInput)
    {
        // 创建MD5密码服务生成器
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] data = System.Text.Encoding.GetEncoding("utf-8").GetBytes(strInput); 

        byte[] result = md5.ComputeHash(data);
        string strResult = string.Empty;
        for (int i = 0; i < result.Length; ++i )
        {
            strResult += result[i].ToString("x2");
        }
        return strResult;
    }

    public void SetLastScene(ELevel eLevel)
    {
        ELastScene = eLevel;
    }

    public ELevel GetLastScene()
    {
        return ELastScene;
    }

    /// <summary>
    /// Runs on every Update, but only for the five listed channel types and only when the SDK
    /// reports the Google service as present and available. The calls depend on the stored power
    /// and the troop limit value.
    /// </summary>
    private void ListenAchievement()
    {
        SdkSource sdkType = Singleton<SdkInterface>.Instance().Data.ChannelType;
        if (sdkType != SdkSource.SelteNor_Thailand_GooglePlay && 
            sdkType != SdkSource.SelteNor_Thailand_ThirdParty && 
            sdkType != SdkSource.SelteNor_English_GooglePlay && 
            sdkType != SdkSource.SelteNor_English_ThirdParty && 
            sdkType != SdkSource.SelteNor_Japan_GooglePlay)
        {
            return;
        }

        if (Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.HasGoogleService))
        {
            if (Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.IsGoogleServiceAvailable))
            {
                int iForceValue = PlayerData.Instance().GetReservedInt32Value(0);
                int nTroopValue = PlayerData.Instance().GetIndexLimitValue(0);

                // Stored power bands: 1000 to 4999 unlocks index 0, 5000 to 9999 index 3, and
                // 10000 or more index 4. The last value is remembered, so a repeat call happens
                // only when the power changes. For example, 1200 and then 1300 call index 0 twice.
                if (iForceValue >= 1000 && iForceValue < 5000 && m_nOldForceValue != iForceValue)
                {
                    Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.UnlockAchievement, 0);
                    m_nOldForceValue = iForceValue;
                }

                // A troop limit value of 2 or more unlocks index 1, again once for each changed
                // value.
                if (nTroopValue >= 2 && nTroopValue != m_nOldTroopNum)
                {
                    Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.UnlockAchievement, 1);
                    m_nOldTroopNum = nTroopValue;
                }

                if (iForceValue >= 5000 && iForceValue < 10000 && m_nOldForceValue != iForceValue)
                {
                    Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.UnlockAchievement, 3);
                    m_nOldForceValue = iForceValue;
                }

                if (iForceValue >= 10000 && m_nOldForceValue != iForceValue)
                {
                    Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.UnlockAchievement, 4);
                    m_nOldForceValue = iForceValue;
                }
            }
        }
    }

    /// <summary>
    /// Runs for the same channel types and only after the first login flag is cleared. Once the
    /// server time is at least 1200 past the stored start, it unlocks index 2 and clears the start,
    /// so the unlock fires once per start.
    /// </summary>
    private void RecordLoginTime()
    {
        SdkSource sdkType = Singleton<SdkInterface>.Instance().Data.ChannelType;
        if (sdkType != SdkSource.SelteNor_Thailand_GooglePlay &&
            sdkType != SdkSource.SelteNor_Thailand_ThirdParty &&
            sdkType != SdkSource.SelteNor_English_GooglePlay && 
            sdkType != SdkSource.SelteNor_English_ThirdParty && 
            sdkType != SdkSource.SelteNor_Japan_GooglePlay)
        {
            return;
        }

        if (Singleton<SdkInterface>.Instance().CallSdkMethodReturnBool(SdkExtensionMethod.HasGoogleService))
        {
            if (!bFirstLogin)
            {
                if (m_nLoginStartTime != 0)
                {
                    ulong nLoginEndTime = Singleton<UT_TimeSystem>.Instance().GetServerTime();
                    // The stored start and GetServerTime must use the same clock and units for
                    // this difference to hold.
                    if (nLoginEndTime - m_nLoginStartTime >= 1200)
                    {
                        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.UnlockAchievement, 2);
                        m_nLoginStartTime = 0;
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Does nothing once the AchievementIndex03 config is true. Otherwise it starts or restarts
    /// timing from nTime.
    /// </summary>
    public void SetLoginStartTime(System.UInt64 nTime)
    {
        if (Singleton<ConfigSystem>.Instance().GetBool(ConfigSystem.ConfigType.AchievementIndex03, false))
        {
            //领取过奖励就不计时啦
            return;
        }
        m_nLoginStartTime = nTime;
    }

    /// <summary>
    /// Returns the UIResIcon of a loaded prefab. It uses LoadResources, while the other prefab
    /// getters here use LoadUIResources.
    /// </summary>
    public UIResIcon GetResIcon()
    {
        GameObject prefebs = ResourceMgr.LoadResources("UI/UIResIcon_Prefab");
        UIResIcon objItem = prefebs.GetComponent<UIResIcon>();

        return objItem;
    }

    /// <summary>
    /// Collects every run of decimal digits as an int, so "x12y3" gives 12 and 3. Text with no
    /// digits gives an empty list, and a run too large for int makes Convert.ToInt32 throw.
    /// </summary>
    public static List<int> ExtractString(String content)
    {
        MatchCollection mc = Regex.Matches(content, @"\d+");
        List<int> resList = new List<int>();
        foreach (Match m in mc)
        {
            resList.Add(Convert.ToInt32(m.Groups[0].Value));
        }
        return resList;
    }

    /// <summary>
    /// A missing or closed row means not open. Indices 1 to 30 then depend only on the server bit
    /// for that index. Other indices check stored power, task progress and stage progress, each
    /// only when its limit is set.
    /// </summary>
    public bool IsOpened(int limitIndex)
    {
        CSVSystemLimit.Item item = CSVSystemLimit.Instance().GetItem(limitIndex);
        if (item == null)
        {
            return false;
        }

        bool bOpen = (item.bOpen != 0);

        if (!bOpen)
        {
            return false;
        }

        if ( limitIndex >= 1 && limitIndex < 31 )
        {
            sanguoprotocol.LimitAsset limitAssert = PlayerData.Instance().GetDataObject<sanguoprotocol.LimitAsset>(
		    DataTypeIndex.DTI_Limit);

            if (limitAssert == null)
            {
                return false;
            }

            return BitOperator.GetBitFlag(limitAssert.bitFlag, limitIndex);
        }
        else
        {
            if (item.zhanliLimit > 0)
            {
                int nTech = PlayerData.Instance().GetReservedInt32Value(0);
                if (nTech < item.zhanliLimit)
                {
                    return false;
                }	
            }

            if (item.taskLimit > 0)
            {
                if (Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex() < item.taskLimit)
                {
                    return false;
                }
            }

            // guanQiaLimit holds the value passed to GetMaxOpenedIndex and the index it must
            // reach. For example, 3 and 5 requires GetMaxOpenedIndex(3) to return at least 5.
            if (item.guanQiaLimit[0] > 0 || item.guanQiaLimit[1] > 0)
            {
                if (PlayerData.Instance().GetMaxOpenedIndex(item.guanQiaLimit[0]) < item.guanQiaLimit[1])
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Avatar ids 0 to 5 map to head sprites. Other ids give an empty string.
    /// </summary>
    public string GetHeadSprite(int iAvatarID)
    {
        switch (iAvatarID)
        {
            case 0:
                return "M1_mani_head";
            case 1:
                return "M2_mani_head";
            case 2:
                return "M3_mani_head";
            case 3:
                return "W1_mani_head";
            case 4:
                return "W2_mani_head";
            case 5:
                return "W3_mani_head";
            default:
                return String.Empty;
        }
    }

    /// <summary>
    /// Unlike GetZhanliTitle the comparison is strict, so a power equal to a threshold gets the
    /// previous row's title. Thresholds 100 and 500 with power 500 give the title of row 100.
    /// </summary>
    public String ZhanliLevelTitle(int zhanli)
    {
        Dictionary<int, CSVZhanliLevel.Item> kLevelDic = CSVZhanliLevel.Instance().m_kItems;
        if (null == kLevelDic)
        {
            return String.Empty;
        }
        String sTitle = String.Empty;
        int iPreId = 0;
        foreach (KeyValuePair<int, CSVZhanliLevel.Item> pair in kLevelDic)
        {
            CSVZhanliLevel.Item item = pair.Value;
            if (item.nZhanliLimit < zhanli)
            {
                iPreId = item.id;
                sTitle = item.strTitle;
            }
            else
            {
                break;
            }
        }
        return sTitle;
    }

    /// <summary>
    /// Digit names with an A prefix. Values outside 0 to 9 give an empty string, unlike the zero
    /// fallback of GetNumSet04Atlas.
    /// </summary>
    public String GetNumSet02Atlas(int nNum)
    {
        switch (nNum)
        {
            case 0:
                return "A0";
            case 1:
                return "A1";
            case 2:
                return "A2";
            case 3:
                return "A3";
            case 4:
                return "A4";
            case 5:
                return "A5";
            case 6:
                return "A6";
            case 7:
                return "A7";
            case 8:
                return "A8";
            case 9:
                return "A9";
            default:
                {
                    return String.Empty;
                }
        }
    }

    /// <summary>
    /// Digits as plain text. Values outside 0 to 9 give an empty string.
    /// </summary>
    public String GetNumSet03Atlas(int nNum)
    {
        switch (nNum)
        {
            case 0:
                return "0";
            case 1:
                return "1";
            case 2:
                return "2";
            case 3:
                return "3";
            case 4:
                return "4";
            case 5:
                return "5";
            case 6:
                return "6";
            case 7:
                return "7";
            case 8:
                return "8";
            case 9:
                return "9";
            default:
                {
                    return String.Empty;
                }
        }
    }

    /// <summary>
    /// Returns an empty string when the held count reaches nNeedNum, and otherwise the not-enough
    /// text with the resource name. nParam1 is used both for the count lookup and as the name's sub
    /// type.
    /// </summary>
    public string CheckResource(int nNeedNum, ERewardType eType, int nParam1 = 0)
    {
        string strError = string.Empty;

        int nNum = GetResourceNum(eType, nParam1);
        if (nNeedNum <= nNum)
        {
            return strError;
        }
        return string.Format(ConstString.UI_ResourceNotEnough, GetResourceName(eType, nParam1));
    }

    public string GetEquipmentNameByType(int nType)
    {
        string strTypeName = string.Empty;
        switch (nType)
        {
            case 1: // 普通装备
                strTypeName = ConstString.UI_WarEquipment_Type01;
                break;

            case 2: // 高级装备
                strTypeName = ConstString.UI_WarEquipment_Type02;
                break;

            case 3: // 稀有装备
                strTypeName = ConstString.UI_WarEquipment_Type03;
                break;
        }

        return strTypeName;
    }

    /// <summary>
    /// Replaces the cached equipment asset with the decoded message and bumps the counter, even
    /// when the as-cast yields null.
    /// </summary>
    private void OnRecEquipmentAssetRefresh(int iMsgType, System.IO.MemoryStream kStream)
    {
        m_kEquipmentResourceAsset = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.EquipmentResourceAsset)) as sanguoprotocol.EquipmentResourceAsset;
        ++m_iEquipmentAssertDirtyFlag;
    }

    public int GetEquipmentAssetFlag()
    {
        return m_iEquipmentAssertDirtyFlag;
    }

    public sanguoprotocol.EquipmentResourceAsset GetEquipmentResAsset()
    {
        return m_kEquipmentResourceAsset;
    }

    /// <summary>
    /// Player id plus avatar id times 100000000. For example, player 12345 with avatar 2 gives
    /// 200012345.
    /// </summary>
    public uint GetMyFriendID()
    {
        uint nPlayerID = PlayerData.Instance().GetPlayerID();
        uint nAvatarID = (uint)(PlayerData.Instance().GetCharAvatarID() * 100000000);
        return nPlayerID + nAvatarID;
    }

    /// <summary>
    /// Queues a guide notice. _updateGuideNotice shows queued notices in insertion order.
    /// </summary>
    public void AddGuideNotice(string strTexPath, string strName, string strContent, string strVoicePath)
    {
        GuideNotice data = new GuideNotice();
        data.m_strTexName = strTexPath;
        data.m_strTitleName = strName;
        data.m_strContent = strContent;
        data.m_strVoice = strVoicePath;

        m_kGuideNoticeList.Add(data);
    }

    public void SetGuideNoticeFlag(bool flag)
    {
        m_bGuideNoticeOpen = flag;
    }

    public bool GetGuideNoticeFlag()
    {
        return m_bGuideNoticeOpen;
    }

    /// <summary>
    /// Shows the oldest guide notice when none is open. If the prefab or its script cannot be
    /// loaded, the notice stays queued and is tried again on the next Update.
    /// </summary>
    private void _updateGuideNotice()
    {
        if (m_kGuideNoticeList.Count < 1)
        {
            return;
        }

        if (m_bGuideNoticeOpen)
        {
            return;
        }

        GuideNotice data = m_kGuideNoticeList[0];
        GameObject guideNotice = ResourceMgr.LoadUIResources("UI/UI_GuideNotice_Prefab");
        if (guideNotice == null)
        {
            return;
        }

        UIGuideNotice script = guideNotice.GetComponent<UIGuideNotice>();
        if (script == null)
        {
            return;
        }

        // The flag is set before SetData, so no second notice starts while this one is open.
        SetGuideNoticeFlag(true);
        script.SetData(data);

        m_kGuideNoticeList.RemoveAt(0);
    }

    /// <summary>
    /// Type 0 gives 2 in every language. Other types give 12 for the three listed languages and 8
    /// for all the rest.
    /// </summary>
    public int GetNameLimit(int nType)
    {
        int nLimitLen = 0;
        switch (Singleton<SdkInterface>.Instance().Data.Language)
        {
            case RegionLanguage.Thailand:
            case RegionLanguage.English:
            case RegionLanguage.Vietnam:
                nLimitLen = nType == 0 ? 2 : 12;
                break;
            default:
                nLimitLen = nType == 0 ? 2 : 8;
                break;
        }

        return nLimitLen;
    }

    public string GetTimeZoneName(ETimeZone eType)
    {
        string strName = "default";
        switch (eType)
        {
            case ETimeZone.ETZ_USA:
                break;
            case ETimeZone.ETZ_Europe:
                break;
            case ETimeZone.ETZ_Default:
                break;
        }

        return strName;
    }

    /// <summary>
    /// Name from the server list, or "default" when the id has no row.
    /// </summary>
    public string GetServerName(int nServerID)
    {
        string strName = "default";
        CSVServerList.Item item = CSVServerList.Instance().GetItem(nServerID);
        if (item == null)
        {
            return strName;
        }

        strName = item.strName;

        return strName;
    }

    /// <summary>
    /// Produces the same number as GetMyFriendID, cast to int, followed by a check letter: 'A' plus
    /// the decimal digit sum mod 26. For example, 200012345 has a digit sum of 17, giving
    /// "200012345R".
    /// </summary>
    public string GetInviteIDOnly()
    {
        string strData = string.Empty;
        uint nPlayerID = PlayerData.Instance().GetPlayerID();
        uint nAvatarID = (uint)(PlayerData.Instance().GetCharAvatarID() * 100000000);
        
        int nUIDOnly = (int)(nPlayerID + nAvatarID);

        int nUIDCount = 0;
        // A zero or negative number skips the loop, so the letter is 'A'.
        for (int i = (int)nUIDOnly; i > 0; i = i / 10)
        { 
            nUIDCount += i % 10;
        }

        char cNum = 'A';
        cNum = (char)((ushort)cNum + (ushort)(nUIDCount % 26));

        strData = nUIDOnly.ToString() + cNum;

        return strData;
    }

    /// <summary>
    /// True only for the two listed SDK types.
    /// </summary>
    public bool IsCAHsdktype()
    {
        bool bIsCAH = false;
        SdkSource sdkType = Singleton<SdkInterface>.Instance().Data.SdkType;
        switch (sdkType)
        {
            case SdkSource.CAH_America_AppStore:
            case SdkSource.CAH_America_GooglePlay:
                bIsCAH = true;
                break;
            default:
                bIsCAH = false;
                break;
        }

        return bIsCAH;
    }

    public UIItemIcon GetItemIcon()
    {
        GameObject prefebs = ResourceMgr.LoadUIResources("UI/UI_ItemIcon_Prefab");
        return prefebs.GetComponent<UIItemIcon>();
    }

    public UISmallMessage GetSmallMsg()
    {
        GameObject prefebs = ResourceMgr.LoadUIResources("UI/UI_MessageSmall_Prefab");
        return prefebs.GetComponent<UISmallMessage>();
    }

    /// <summary>
    /// Parses "type|count|param". A param with a space is read as param1 and param2 with the count
    /// unchanged, so "3|2|7 1" gives 7, 1 and count 2. A single param multiplies the count, so
    /// "3|2|50" gives param1 50 and count 100. With fewer than three parts only the type is set,
    /// and non-numeric parts make int.Parse throw.
    /// </summary>
    public ResData FillResData(string strData)
    {
        ResData data = new ResData();

        String[] strTemp = strData.Split('|');
        data.nType = int.Parse(strTemp[0]);
        if (strTemp.Length > 2)
        {
            int nTemp1 = int.Parse(strTemp[1]);
            string strTemp2 = strTemp[2];

            String[] strTemp3 = strTemp2.Split(' ');
            if (strTemp3.Length > 1)
            {
                data.nParam1 = int.Parse(strTemp3[0]);
                data.nParam2 = int.Parse(strTemp3[1]);
                data.nCount = nTemp1;
            }
            else
            {
                data.nParam1 = int.Parse(strTemp2);
                data.nParam2 = 0;

                data.nCount = nTemp1 * data.nParam1;
            }
        }

        return data;
    }

    /// <summary>
    /// Starts from the base not-open text and appends the power requirement. It then adds, on new
    /// lines, the task description when a task limit exists and the card stone note for that limit
    /// index.
    /// </summary>
    public string GetSystemOpenDesc(int nIndex)
    {
        string strText = ConstString.UI_SystemNotOpen01;
        string strText2 = string.Empty;
        string strText3 = string.Empty;

        CSVSystemLimit.Item item = CSVSystemLimit.Instance().GetItem(nIndex);
        if ( item == null )
        {
            return strText;
        }

        if (item.zhanliLimit != 0)
        {
            strText2 = string.Format(ConstString.UI_SystemNotOpen02, item.zhanliLimit);
            strText += strText2;
        }

        if (item.taskLimit != 0)
        {
            strText3 = string.Format(ConstString.UI_SystemNotOpen03, item.strOpenDesc);
            strText3 = "\n" + strText3;
            strText += strText3;
        }

        if (nIndex == (int)GameDefine_Globals.GAME_LIMIT.GAME_LIMIT_CARDSTONE)
        {
            strText += "\n" + ConstString.UI_CARD_STONELIMIT;
        }

        return strText;
    }

    /// <summary>
    /// Top team names come from their own table, with an empty string when the row is missing.
    /// Otherwise the name is read from the server system's map, keyed by the id as a string.
    /// </summary>
    public string GetAllServerName(int nServerId, bool bIsTopTeam = false)
    {
        if (bIsTopTeam)
        {
            CSVTopTeamServerList.Item item = CSVTopTeamServerList.Instance().GetItem(nServerId);
            if (item == null)
            {
                return string.Empty;
            }
            return item.strName;
        }

        Dictionary<string, string> dicServers = new Dictionary<string, string>();
        dicServers = SYSServerSystem.Instance().GetServerName();
        List<string> keyList = new List<string>();
        foreach (KeyValuePair<string, string> pair in dicServers)
        {
            if (!keyList.Contains(pair.Key))
            {
                keyList.Add(pair.Key);
            }   
        }
        string tmp = string.Empty;
        // TryGetValue leaves tmp null for an unknown id, which then gives the fallback text.
        dicServers.TryGetValue(nServerId.ToString(), out tmp);
        if (tmp == null)
        {
            return ConstString.UT_ResProduce20;
        }
        return tmp;
    }

    /// <summary>
    /// Only resource type 1 is handled, and it returns true when the card special table has a row
    /// for nParam.
    /// </summary>
    public bool GetResFlag(int nResType, int nParam)
    {
        bool bFlag = false;
        switch(nResType)
        {
            case 1:
                CSVCardSpecial.Item item = CSVCardSpecial.Instance().GetItem(nParam);
                if(item != null)
                {
                    bFlag = true;
                }
            break;
        }
        return bFlag;
    }

    /// <summary>
    /// Scales a background against a 960 by 640 design size. Screens that are taller in proportion
    /// use the UI camera's orthographic size. Wider screens scale from the height, so 1920 by 1080
    /// gives w = 1920*640/1080 = 1137 and h = 1137*640/960 = 758, with integer division.
    /// </summary>
    public void AdjustBackgroundImage(GameObject bg)
    {
        float fW = Screen.width / 960.0f;
        float fH = Screen.height / 640.0f;
        // For 1024 by 768, fW is about 1.067 and fH is 1.2, so this camera branch is taken.
        if (fW < fH)
        {
            GameObject gameCameraprefab = GameObject.Find("UI_CAMERA_Prefab");
            UISingleCamera kCamScript = (UISingleCamera)gameCameraprefab.GetComponent(typeof(UISingleCamera));
            bg.transform.localScale = new Vector3(960 * kCamScript.m_kCam.orthographicSize, 
                                                    640 * kCamScript.m_kCam.orthographicSize, 1);
        }
        else
        {
            int w = Screen.width * 640 / Screen.height;
            int h = w * 640 / 960;
            bg.transform.localScale = new Vector3(w, h, 1);
        }
    }

    /// <summary>
    /// Joins the parts with '|' in the layout FillResData reads.
    /// </summary>
    public string FormatReward(string strType, string strCount, string strParam)
    {
        return strType + '|' + strCount + '|' + strParam;
    }

    /// <summary>
    /// Builds the gain-source tips for a resource type. It reads at most MAX_RES_GAIN_MEYHOD_COUNT
    /// ids and stops at the first 0. Unknown ids are logged and skipped.
    /// </summary>
    public List<TipData> GetResSourceList(ERewardType eType)
    {
        List<TipData> results = new List<TipData>();
        CSVCommonRes.Item item = CSVCommonRes.Instance().GetItem((int)eType);
        if (item == null)
        {
            return results;
        }

        for (int i = 0; i < Mathf.Min(MAX_RES_GAIN_MEYHOD_COUNT, item.sourceIds.Length); ++i)
        {
            int nSourceId = item.sourceIds[i];
            if (nSourceId == 0)
            {
                break;
            }

            CSVCommonResSource.Item itemGain = CSVCommonResSource.Instance().GetItem(nSourceId);
            if (itemGain == null)
            {
                Debug.LogError(string.Format("Error Id in CSVCommonResSource: {0}", nSourceId));
                continue;
            }

            TipData data = new TipData();
            data.strName = itemGain.strGainUITitle;
            data.strIcon = itemGain.strGainUIIcon;
            data.strDesc = itemGain.strGainUIDesc;
            data.nSourceId = nSourceId;
            data.nLimitSys = itemGain.nGainSys;

            // Zero entries fall back to UI value 116 for the target UI and to -1 for both
            // parameters.
            data.uiType = (FULLSCREENUI)(itemGain.nGainUI[0] != 0 ? itemGain.nGainUI[0] : 116);
            data.nParam1 = itemGain.nGainUI[1] != 0 ? itemGain.nGainUI[1] : -1;
            data.nParam2 = itemGain.nGainUI[2] != 0 ? itemGain.nGainUI[2] : -1;		

            //判断是否开启系统
            if (data.nLimitSys != 0 && !Instance().IsOpened(data.nLimitSys))
            {
                // A source is marked locked only when it names a limit system that IsOpened
                // reports as closed.
                data.bLimitSysOpened = false;
            }
            else
            {
                data.bLimitSysOpened = true;
            }

            results.Add(data);
        }

        // Open sources come before locked ones, and within each group the ids ascend.
        results.Sort((TipData source1, TipData source2) =>
            {
                if( source1.bLimitSysOpened && !source2.bLimitSysOpened )
                    return -1;
                else if( !source1.bLimitSysOpened && source2.bLimitSysOpened )
                    return 1;
                return source1.nSourceId - source2.nSourceId;
            });
        return results;
    }

    /// <summary>
    /// Title text from the level row, or an empty string when the row is missing.
    /// </summary>
    public string GetTileSprText(int iLevel)
    {
        string strText = string.Empty;
        CSVZhanliLevel.Item item = CSVZhanliLevel.Instance().GetItem(iLevel);

        if (item != null)
        {
            strText = item.strTitleText;
        }

        return strText;
    }

    /// <summary>
    /// Title number text from the level row, or an empty string when the row is missing.
    /// </summary>
    public string GetTileLevelSprText(int iLevel)
    {
        string strText = string.Empty;
        CSVZhanliLevel.Item item = CSVZhanliLevel.Instance().GetItem(iLevel);

        if (item != null)
        {
            strText = item.strTitleNumber;
        }

        return strText;
    }

    /// <summary>
    /// Formats the held and needed counts, with the held count wrapped in one color tag when it is
    /// enough and another when it falls short. A need of 0 returns "0" whatever the held count.
    /// </summary>
    public String GetNeedResourceNumStringFromat(int nNeedCount, ERewardType eType, int nParam1 = 0)
    {
        int nNum = Instance().GetResourceNum(eType, nParam1);
        string str = string.Empty;
        if (nNum >= nNeedCount)
        {
            str = "[73ff72]" + nNum + "[-]";
        }
        else
        {
            str = "[f64848]" + nNum + "[-]";
        }

        if (nNeedCount == 0)
        {
            return "0";
        }
        return String.Format(ConstString.UI_CardOperation_Notice6, str, nNeedCount);
    }

    /// <summary>
    /// 刷新UI显示
    /// </summary>
    public void RefreshObj(GameObject kGo)
    {
        // Turning the object off and on makes Unity run the disable and enable callbacks of its
        // components, which refreshes the UI.
        kGo.SetActive(false);
        kGo.SetActive(true);
    }

    /// <summary>
    /// Returns an empty string when the text passes. Later checks overwrite earlier messages, so a
    /// sensitive word wins over a special character, and a special character wins over a length
    /// problem.
    /// </summary>
    public string CheckContent(string strContent, int nMin, int nMax)
    {
        string strTip = string.Empty;
        // Length is measured on the untrimmed text.
        if (strContent.Length < nMin)
        {
            strTip = string.Format(ConstString.UI_SystemNotice04, nMin, nMax);

        }
        else if (strContent.Length > nMax)
        {
            strTip = string.Format(ConstString.UI_SystemNotice04, nMin, nMax);
        }

        //验证特殊字符
        Regex regex = new Regex(@"[\s\""\'?|*/\[\]]+");
        RegionLanguage eRegion = Singleton<SdkInterface>.Instance().Data.Language;
        switch (eRegion)
        {
            // Korean uses a smaller character set that allows whitespace and square brackets.
            case RegionLanguage.Korean:
                //韩国不需要知道有没有空格的特性
                regex = new Regex(@"[\""\'?|*/]+");
                break;
        }

        // Matching runs on the trimmed text, so leading and trailing whitespace is not flagged.
        Match m = regex.Match(strContent.Trim());
        if (m.Success)
        {
            strTip = ConstString.UI_SystemNotice02;
        }

        if (Singleton<SYSSensitiveWord>.Instance().CheckSensitiveWord(strContent))
        {
            strTip = ConstString.UI_SystemNotice03;
        }

        return strTip;
    }
};
