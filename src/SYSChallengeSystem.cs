/*
 * Tracks the boss challenge mode. It answers questions about levels, item counts and best records
 * from the player's ChallengeDataAsset, and caches per-nation card lists built from the card
 * tables. Init must run first: it registers the event and message handlers, fills the notice
 * strings and builds the JueXing and DuoTian lists that the later getters read. A challenge event
 * stores the target card and raises a flag, which Update acts on once the main UI is open. Repeat
 * challenges are sent by onReqRepeatChallenge, and the reply arrives in OnRecRepeatResult, which
 * keeps the last result for GetRepeatResult.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;
using System.IO;


public class SYSChallengeSystem : Singleton<SYSChallengeSystem>
{
    #region Const Vars
    public const int MAX_LEVEL_NUM = 15; //每种类型15关
    /// <summary>
    /// Upper bound for challenge indices in the per-index getters; any index outside 0..299 returns
    /// that getter's default.
    /// </summary>
    public const int MAX_LEVEL_COUNT = 300;
    public const int MAX_LEVEL_TYPE = 5; //五种类型
    public const int Max_Challenge_Count = 15;
    /// <summary>
    /// Mask that keeps the low five bits of a level record, so the level read from it ranges over
    /// 0..31.
    /// </summary>
    private const int Bit_Level = 0x1F; //和位运算相关，1F的二进制为11111
    #endregion

    #region Public vars
    /// <summary>
    /// Set by OnRecieveChallengeEvent and cleared by Update once the challenge UI has been opened,
    /// so the UI opens only once per event.
    /// </summary>
    public bool m_bShowChallengeUI = false;
    public int m_nItemsNum = 0;
    /// <summary>
    /// Cleared by Update just before the challenge UI opens from an event; SetInitItemFlag is the
    /// only other writer.
    /// </summary>
    public bool bInitItem = true;
    public int m_nChallengeLevelType = 0;
    public string m_strItemInfo;
    public int m_nLastCardId;
    /// <summary>
    /// Card ID resolved from the last challenge event; Update passes it to
    /// UIChallenge.ShowLevelPanel.
    /// </summary>
    public int m_nCardId;
    #endregion

    #region Private vars
    /// <summary>
    /// Stays -1 until SetChallengeIndex is called; SendChangeIndexRequest sends whatever value it
    /// holds.
    /// </summary>
    public int m_nChallengeIndex = -1;
    /// <summary>
    /// One flag per level type: Init resets every entry to 0 and SetLevelTypeIndex can only raise
    /// an entry to 1.
    /// </summary>
    public int[] m_nLevelType = new int[MAX_LEVEL_TYPE];
    public string[] m_strNotice = new string[MAX_LEVEL_TYPE];
    #endregion

    #region Max Cards
    /// <summary>
    /// Slots 0..3 hold the counts for Wei, Shu, Wu and Other, in that order; the same slot order
    /// applies to the three arrays below.
    /// </summary>
    int[] MaxJueXingCount = new int[4];
    int[] MaxDuoTianCount = new int[4];
    List<int>[] m_kJueXinglist = new List<int>[4];
    List<int>[] m_kDuoTianlist = new List<int>[4];
    #endregion

    #region Methods

    /// <summary>
    /// The counters and lists are reset here before the Init*CardNum builders run, because those
    /// builders only ever add to them. The counts are never rebuilt after this, so the card tables
    /// and SYSCardSystem must already return data when Init is called.
    /// </summary>
    public void Init()
    {
        // Both handlers must be registered before any challenge event or repeat reply can reach
        // this system.
        MessageDispatcher.Instance().RegeditEventFunc((int)EGameEvent.EGE_ChallengeInfo, OnRecieveChallengeEvent);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.CS_Challenge_RepeatLevel, OnRecRepeatResult);

        for (int i = 0; i < MAX_LEVEL_TYPE; i++)
        {
            m_nLevelType[i] = 0;
        }

        // Notice slots follow the level type order, so GetLevelNotice(n) returns the notice for
        // type n.
        m_strNotice[0] = ConstString.UI_Challenge_EnterNotice01;
        m_strNotice[1] = ConstString.UI_Challenge_EnterNotice02;
        m_strNotice[2] = ConstString.UI_Challenge_EnterNotice03;
        m_strNotice[3] = ConstString.UI_Challenge_EnterNotice04;
        m_strNotice[4] = ConstString.UI_Challenge_EnterNotice05;

        for (int i = 0; i < 4; i++)
        {
            MaxJueXingCount[i] = 0;
            MaxDuoTianCount[i] = 0;
            m_kJueXinglist[i] = new List<int>();
            m_kDuoTianlist[i] = new List<int>();
        }
        InitMaxJueXingCardNum();
        InitMaxDuoTianCardNum();
    }

    /// <summary>
    /// The challenge UI is deferred until the main UI is open. When a challenge event arrives
    /// during another screen, the flag stays set and each later call checks again.
    /// </summary>
    public void Update()
    {
        if (m_bShowChallengeUI)
        {
            if (UIManager.Instance().IsUIOpen(FULLSCREENUI.UI_MAIN))
            {
                // The item flag is cleared before ShowUI, so a UI that reads bInitItem while it
                // opens sees false for event-driven entry.
                SetInitItemFlag(false);
                GameObject uiInstanceComp = UIManager.Instance().ShowUI(FULLSCREENUI.UI_BOSS_CHALLENGE);
                m_bShowChallengeUI = false;
                uiInstanceComp.GetComponent<UIChallenge>().ShowLevelPanel(m_nCardId);
            }
        }
    }

    //挑战开始
    void OnRecieveChallengeEvent()
    {
        // The handler takes no arguments, so it reads the current event from PlayerData and
        // rejects events of another type or events with no integer parameter.
        GameEvent evt = PlayerData.Instance().GetGameEvent();
        if (evt.eventtype != (int)EGameEvent.EGE_ChallengeInfo) return;
        if (evt.intparam.Count < 1) return;

        int nIndex = evt.intparam[0];           //ChallengeIndex
        m_bShowChallengeUI = true;
        // The event carries a CSVChallenge index, not a card ID; GetCardIDByIndex turns it into a
        // card ID, or 0 if none is found.
        m_nCardId = GetCardIDByIndex(nIndex);
    }

    //得到对应Index的级别
    public int GetChallengeLevel(int nIndex)
    {
        // Level 1 is returned when the data asset, the index or the list is missing, and when no
        // record matches the index.
        int nLevel = 1;

        ChallengeDataAsset ChallengeData = PlayerData.Instance().GetDataObject<ChallengeDataAsset>(DataTypeIndex.DTI_Challenge);
        if (ChallengeData == null) return nLevel;

        //每个关卡唯一的Index
        if (nIndex < 0 || nIndex >= MAX_LEVEL_COUNT) return nLevel;
        if (ChallengeData.ChallengeLevels == null) return nLevel;

        // The loop does not stop at the first match, so if several records share an index the last
        // one decides.
        for (int i = 0; i < ChallengeData.ChallengeLevels.Count; i++)
        {
            if (ChallengeData.ChallengeLevels[i].iIndex == nIndex)
            {
                // Only the low five bits count as the level. For example, an iValue of 0x47 (71)
                // gives 71 & 31 = 7.
                nLevel = ChallengeData.ChallengeLevels[i].iValue & Bit_Level;
            }
        }

        return nLevel;
    }
    /// <summary>
    /// Returns 0 when the challenge data asset has not been loaded.
    /// </summary>
    public int GetChallengeCount()
    {
        ChallengeDataAsset ChallengeData = PlayerData.Instance().GetDataObject<ChallengeDataAsset>(DataTypeIndex.DTI_Challenge);
        if (ChallengeData == null) return 0;

        return ChallengeData.iChallengeCount;
    }

    /// <summary>
    /// Returns the iValue of the last ChallengeItems record whose index matches, or 0 if the data,
    /// list or match is missing or the index is out of range.
    /// </summary>
    public int GetChallengeItems(int nIndex)
    {
        int dwItemCount = 0;
        ChallengeDataAsset ChallengeData = PlayerData.Instance().GetDataObject<ChallengeDataAsset>(DataTypeIndex.DTI_Challenge);
        if (ChallengeData == null) return dwItemCount;

        //每个关卡唯一的Index
        if (nIndex < 0 || nIndex >= MAX_LEVEL_COUNT) return dwItemCount;
        if (ChallengeData.ChallengeItems == null) return dwItemCount;

        for (int i = 0; i < ChallengeData.ChallengeItems.Count; i++)
        {
            if (ChallengeData.ChallengeItems[i].iIndex == nIndex)
            {
                dwItemCount = ChallengeData.ChallengeItems[i].iValue;
            }
        }

        return dwItemCount;
    }

    /// <summary>
    /// Same lookup pattern as GetChallengeItems, but over ChallengeMaxLevelRecords; the result is 0
    /// when nothing matches.
    /// </summary>
    public int GetChallengeMaxLevelIndex(int nIndex)
    {
        int dwItemCount = 0;
        ChallengeDataAsset ChallengeData = PlayerData.Instance().GetDataObject<ChallengeDataAsset>(DataTypeIndex.DTI_Challenge);
        if (ChallengeData == null) return dwItemCount;

        //每个关卡唯一的Index
        if (nIndex < 0 || nIndex >= MAX_LEVEL_COUNT) return dwItemCount;
        if (ChallengeData.ChallengeMaxLevelRecords == null) return dwItemCount;

        for (int i = 0; i < ChallengeData.ChallengeMaxLevelRecords.Count; i++)
        {
            if (ChallengeData.ChallengeMaxLevelRecords[i].iIndex == nIndex)
            {
                dwItemCount = ChallengeData.ChallengeMaxLevelRecords[i].iValue;
            }
        }

        return dwItemCount;
    }
    //得到上一次挑战到的cardID
    public void SetLastCardID(int nId)
    {
        m_nLastCardId = nId;
    }

    public int GetLastCardID()
    {
        return m_nLastCardId;
    }

    //判断是否需要初始化Item及Level,只有在从开始UI进入挑战时才需要初始化
    public void SetInitItemFlag(bool bFlag)
    {
        bInitItem = bFlag;
    }

    //进入挑战界面会传入一个CSVChallenge表内的index.(通过index可得到挑战得卡牌ID)
    public void SetChallengeIndex(int nIndex)
    {
        m_nChallengeIndex = nIndex;
    }

    //得到挑战前进入挑战界面时选中的index
    public int GetChallengeIndex()
    {
        return m_nChallengeIndex;
    }

    /// <summary>
    /// Sends the stored index as it is, even the initial -1, and always reports true because it
    /// does not wait for a reply.
    /// </summary>
    public bool SendChangeIndexRequest()
    {
        Singleton<SYSEventSystem>.Instance().SendGameEvent((int)EGameEvent.EGE_ChangeChallengeIndex, m_nChallengeIndex);
        return true;
    }

    //通过CSVChallenge表格内的Index得到CardID
    public int GetCardIDByIndex(int nIndex)
    {
        // The challenge row stores a material ID in nCardID, so the card is found by a linear scan
        // over every CSVCard item. The first card in dictionary enumeration order whose
        // nMaterialID matches wins, and 0 means no row or no match.
        CSVChallenge.Item ChallengeItem = CSVChallenge.Instance().GetItem(nIndex);
        if (ChallengeItem == null) return 0;

        //ChallengeItem.nCardID为挑战卡牌的材料ID.
        foreach (KeyValuePair<int, CSVCard.Item> pair in CSVCard.Instance().m_kItems)
        {
            CSVCard.Item CardItem = pair.Value;
            if (CardItem.nMaterialID == ChallengeItem.nCardID)
            {
                return CardItem.id;
            }
        }

        Debug.LogWarning("do find card by material");
        return 0;
    }

    //主界面会显示五星夺天和觉醒按钮的可挑战状态
    public int GetLevelTypeIndex(int nIndex)
    {
        // Returns -1 for an out-of-range type; otherwise 0 (still locked) or 1 (set by
        // SetLevelTypeIndex).
        if (nIndex < 0 || nIndex >= MAX_LEVEL_TYPE)
        {
            return -1;
        }

        return m_nLevelType[nIndex];
    }

    //设置五种类型栏是否可点击
    public void SetLevelTypeIndex(int nIndex)
    {
        if (nIndex < 0 || nIndex >= MAX_LEVEL_TYPE)
        {
            return;
        }
        m_nLevelType[nIndex] = 1;
    }

    //提示还每种类型需要通关的下一个类型
    public string GetLevelNotice(int nIndex)
    {
        // An out-of-range index returns a fixed text rather than throwing.
        if (nIndex < 0 || nIndex >= MAX_LEVEL_TYPE)
        {
            return "error index";
        }
        return m_strNotice[nIndex];
    }

    #region Max Num
    /// <summary>
    /// Counts challenge cards whose material card has nUncommon 2. Gold cards are scanned first,
    /// then diamond cards. Each card goes to the slot of its nation, and a card of any other nation
    /// is not counted.
    /// </summary>
    private void InitMaxJueXingCardNum()
    {
        List<int> m_kGoldlist = Singleton<SYSCardSystem>.Instance().GetChallengeCardListByQuality(ECardQuality.CQ_Gold);
        List<int> m_kDiamondlist = Singleton<SYSCardSystem>.Instance().GetChallengeCardListByQuality(ECardQuality.CQ_Diamond);
        int num = m_kGoldlist.Count;

        for (int i = 0; i < num; i++)
        {
            CSVCard.Item goldItem = CSVCard.Instance().GetItem(m_kGoldlist[i]);
            if (goldItem == null)
            {
                return;
            }
            int mId = goldItem.nMaterialID;
            CSVCard.Item MaterialItem = CSVCard.Instance().GetItem(mId);
            if (MaterialItem == null)
            {
                return;
            }
            if (MaterialItem.nUncommon == 2)
            {
                if ((ENation)goldItem.nCountry == ENation.N_Wei)
                {
                    MaxJueXingCount[0]++;
                    m_kJueXinglist[0].Add(m_kGoldlist[i]);
                }
                if ((ENation)goldItem.nCountry == ENation.N_Shu)
                {
                    MaxJueXingCount[1]++;
                    m_kJueXinglist[1].Add(m_kGoldlist[i]);
                }
                if ((ENation)goldItem.nCountry == ENation.N_Wu)
                {
                    MaxJueXingCount[2]++;
                    m_kJueXinglist[2].Add(m_kGoldlist[i]);
                }
                if ((ENation)goldItem.nCountry == ENation.N_Other)
                {
                    MaxJueXingCount[3]++;
                    m_kJueXinglist[3].Add(m_kGoldlist[i]);
                }
            }
        }

        for (int i = 0; i < m_kDiamondlist.Count; i++)
        {
            CSVCard.Item diamondItem = CSVCard.Instance().GetItem(m_kDiamondlist[i]);
            if (diamondItem == null)
            {
                return;
            }
            int mId = diamondItem.nMaterialID;
            CSVCard.Item MaterialItem = CSVCard.Instance().GetItem(mId);
            if (MaterialItem == null)
            {
                return;
            }
            // Diamond cards that have a CSVCardSpecial entry are left out of the counts and lists.
            CSVCardSpecial.Item diamondSpecialItem = CSVCardSpecial.Instance().GetItem(m_kDiamondlist[i]);
            if (diamondSpecialItem != null)
            {
                continue;
            }
            if (MaterialItem.nUncommon == 2)
            {
                if ((ENation)diamondItem.nCountry == ENation.N_Wei)
                {
                    MaxJueXingCount[0]++;
                    m_kJueXinglist[0].Add(m_kDiamondlist[i]);
                }
                if ((ENation)diamondItem.nCountry == ENation.N_Shu)
                {
                    MaxJueXingCount[1]++;
                    m_kJueXinglist[1].Add(m_kDiamondlist[i]);
                }
                if ((ENation)diamondItem.nCountry == ENation.N_Wu)
                {
                    MaxJueXingCount[2]++;
                    m_kJueXinglist[2].Add(m_kDiamondlist[i]);
                }
                if ((ENation)diamondItem.nCountry == ENation.N_Other)
                {
                    MaxJueXingCount[3]++;
                    m_kJueXinglist[3].Add(m_kDiamondlist[i]);
                }
            }
        }
    }
    /// <summary>
    /// Mirrors InitMaxJueXingCardNum but keeps cards whose material card has nUncommon 3, filling
    /// the DuoTian counters and lists.
    /// </summary>
    private void InitMaxDuoTianCardNum()
    {
        List<int> m_kGoldlist = Singleton<SYSCardSystem>.Instance().GetChallengeCardListByQuality(ECardQuality.CQ_Gold);
        List<int> m_kDiamondlist = Singleton<SYSCardSystem>.Instance().GetChallengeCardListByQuality(ECardQuality.CQ_Diamond);
        int num = m_kGoldlist.Count;

        for (int i = 0; i < num; i++)
        {
            CSVCard.Item goldItem = CSVCard.Instance().GetItem(m_kGoldlist[i]);
            if (goldItem == null)
            {
                return;
            }
            int mId = goldItem.nMaterialID;
            CSVCard.Item MaterialItem = CSVCard.Instance().GetItem(mId);
            if (MaterialItem == null)
            {
                return;
            }
            if (MaterialItem.nUncommon == 3)
            {
                if ((ENation)goldItem.nCountry == ENation.N_Wei)
                {
                    MaxDuoTianCount[0]++;
                    m_kDuoTianlist[0].Add(m_kGoldlist[i]);
                }
                if ((ENation)goldItem.nCountry == ENation.N_Shu)
                {
                    MaxDuoTianCount[1]++;
                    m_kDuoTianlist[1].Add(m_kGoldlist[i]);
                }
                if ((ENation)goldItem.nCountry == ENation.N_Wu)
                {
                    MaxDuoTianCount[2]++;
                    m_kDuoTianlist[2].Add(m_kGoldlist[i]);
                }
                if ((ENation)goldItem.nCountry == ENation.N_Other)
                {
                    MaxDuoTianCount[3]++;
                    m_kDuoTianlist[3].Add(m_kGoldlist[i]);
                }
            }
        }

        for (int i = 0; i < m_kDiamondlist.Count; i++)
        {
            CSVCard.Item diamondItem = CSVCard.Instance().GetItem(m_kDiamondlist[i]);
            if (diamondItem == null)
            {
                return;
            }
            int mId = diamondItem.nMaterialID;
            CSVCard.Item MaterialItem = CSVCard.Instance().GetItem(mId);
            if (MaterialItem == null)
            {
                return;
            }
            CSVCardSpecial.Item diamondSpecialItem = CSVCardSpecial.Instance().GetItem(m_kDiamondlist[i]);
            if (diamondSpecialItem != null)
            {
                continue;
            }
            if (MaterialItem.nUncommon == 3)
            {
                if ((ENation)diamondItem.nCountry == ENation.N_Wei)
                {
                    MaxDuoTianCount[0]++;
                    m_kDuoTianlist[0].Add(m_kDiamondlist[i]);
                }
                if ((ENation)diamondItem.nCountry == ENation.N_Shu)
                {
                    MaxDuoTianCount[1]++;
                    m_kDuoTianlist[1].Add(m_kDiamondlist[i]);
                }
                if ((ENation)diamondItem.nCountry == ENation.N_Wu)
                {
                    MaxDuoTianCount[2]++;
                    m_kDuoTianlist[2].Add(m_kDiamondlist[i]);
                }
                if ((ENation)diamondItem.nCountry == ENation.N_Other)
                {
                    MaxDuoTianCount[3]++;
                    m_kDuoTianlist[3].Add(m_kDiamondlist[i]);
                }
            }
        }
    }
    /// <summary>
    /// Maps a nation to its counter slot; any nation outside the four cases gives 0.
    /// </summary>
    public int GetMaxJueXingCountByCountry(ENation eType)
    {
        int num = 0;
        switch (eType)
        {
            case ENation.N_Wei:
                {
                    num = MaxJueXingCount[0];
                }
                break;
            case ENation.N_Shu:
                {
                    num = MaxJueXingCount[1];
                }
                break;
            case ENation.N_Wu:
                {
                    num = MaxJueXingCount[2];
                }
                break;
            case ENation.N_Other:
                {
                    num = MaxJueXingCount[3];
                }
                break;
        }
        return num;
    }

    public int GetMaxDuoTianCountByCountry(ENation eType)
    {
        int num = 0;
        switch (eType)
        {
            case ENation.N_Wei:
                {
                    num = MaxDuoTianCount[0];
                }
                break;
            case ENation.N_Shu:
                {
                    num = MaxDuoTianCount[1];
                }
                break;
            case ENation.N_Wu:
                {
                    num = MaxDuoTianCount[2];
                }
                break;
            case ENation.N_Other:
                {
                    num = MaxDuoTianCount[3];
                }
                break;
        }
        return num;
    }

    /// <summary>
    /// For the four handled nations this returns the cached list itself, not a copy, so a caller
    /// that changes it changes the cache. Any other nation gets a new empty list.
    /// </summary>
    public List<int> GetJueXingCardListByCountry(ENation eType)
    {
        List<int> num = new List<int>();
        switch (eType)
        {
            case ENation.N_Wei:
                {
                    num = m_kJueXinglist[0];
                }
                break;
            case ENation.N_Shu:
                {
                    num = m_kJueXinglist[1];
                }
                break;
            case ENation.N_Wu:
                {
                    num = m_kJueXinglist[2];
                }
                break;
            case ENation.N_Other:
                {
                    num = m_kJueXinglist[3];
                }
                break;
        }
        return num;
    }

    public List<int> GetDuoTianCardListByCountry(ENation eType)
    {
        List<int> num = new List<int>();
        switch (eType)
        {
            case ENation.N_Wei:
                {
                    num = m_kDuoTianlist[0];
                }
                break;
            case ENation.N_Shu:
                {
                    num = m_kDuoTianlist[1];
                }
                break;
            case ENation.N_Wu:
                {
                    num = m_kDuoTianlist[2];
                }
                break;
            case ENation.N_Other:
                {
                    num = m_kDuoTianlist[3];
                }
                break;
        }
        return num;
    }

    /// <summary>
    /// Returns the largest count over the four nations. For example, counts {3, 5, 2, 0} give 5; if
    /// every count is 0, the result is 0.
    /// </summary>
    public int GetMaxJueXingCount()
    {
        int max = 0;
        for (int i = 0; i < 4; i++)
        {
            if (MaxJueXingCount[i] > max)
            {
                max = MaxJueXingCount[i];
            }
        }
        return max;
    }

    public int GetMaxDuoTianCount()
    {
        int max = 0;
        for (int i = 0; i < 4; i++)
        {
            if (max < MaxDuoTianCount[i])
            {
                max = MaxDuoTianCount[i];
            }
        }
        return max;
    }
    #endregion

    /// <summary>
    /// Looks up the card named by the challenge row's nCardID directly. Its nUncommon chooses
    /// between the JueXing and DuoTian wording, so any value other than CT_BossJueXing falls back
    /// to DuoTian. A missing row or card, or an unhandled level type, yields an empty string.
    /// </summary>
    public string GetLevelNameFront(int nChallengeIndex, int nLevelType)
    {
        CSVChallenge.Item item = CSVChallenge.Instance().GetItem(nChallengeIndex);
        if (item == null)
            return string.Empty;

        CSVCard.Item cardItem = CSVCard.Instance().GetItem(item.nCardID);
        if (cardItem == null)
            return string.Empty;

        int nChallengeType = cardItem.nUncommon;
        string strLevelName = string.Empty;

        switch (nLevelType)
        {
            case (int)ChallengeLevelType.CLT_Yong:      //勇
                strLevelName = (nChallengeType == (int)ChallengeType.CT_BossJueXing ? ConstString.UI_Challenge_JueXing_Yong : ConstString.UI_Challenge_DuoTian_Yong);
                break;

            case (int)ChallengeLevelType.CLT_Zhi:       //智
                strLevelName = (nChallengeType == (int)ChallengeType.CT_BossJueXing ? ConstString.UI_Challenge_JueXing_Zhi : ConstString.UI_Challenge_DuoTian_Zhi);
                break;

            case (int)ChallengeLevelType.CLT_Li:        //力
                strLevelName = (nChallengeType == (int)ChallengeType.CT_BossJueXing ? ConstString.UI_Challenge_JueXing_Li : ConstString.UI_Challenge_DuoTian_Li);
                break;

            case (int)ChallengeLevelType.CLT_Ti:        //体
                strLevelName = (nChallengeType == (int)ChallengeType.CT_BossJueXing ? ConstString.UI_Challenge_JueXing_Ti : ConstString.UI_Challenge_DuoTian_Ti);
                break;

            case (int)ChallengeLevelType.CLT_Xin:       //心
                strLevelName = (nChallengeType == (int)ChallengeType.CT_BossJueXing ? ConstString.UI_Challenge_JueXing_Xin : ConstString.UI_Challenge_DuoTian_Xin);
                break;
        }

        return strLevelName;
    }

    public string GetMaxLevelIndexName(int nIndex)
    {
        string ret = string.Empty;

        // 0 and 15 (MAX_LEVEL_NUM) get fixed texts. Any other value goes into the format string;
        // for example, 7 is formatted into UI_Challenge_LevelCount.
        switch (nIndex)
        {
            case 0:
                ret = ConstString.UI_Challenge_NeverFight;
                break;
            case 15:
                ret = ConstString.UI_Challenge_Finish;
                break;
            default:
                ret = string.Format(ConstString.UI_Challenge_LevelCount, nIndex);
                break;
        }
        return ret;
    }

    /// <summary>
    /// The request carries only the challenge index inside a GameEvent. The reply is handled by
    /// OnRecRepeatResult, which Init registered for the same protocol type.
    /// </summary>
    public void onReqRepeatChallenge(int nChallengeIndex)
    {
        GameEvent evt = new GameEvent();
        evt.intparam = new List<int>();
        evt.intparam.Add(nChallengeIndex);
        Game.Instance().GetNetMsgSender().Send(evt, ProtocolType.CS_Challenge_RepeatLevel);

        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.CS_Challenge_RepeatLevel, 0.1f, 5.0f);
    }

    #region Repeat Challenge
    /// <summary>
    /// Replaced on every reply, even when deserialization yields null, so GetRepeatResult may
    /// return null after a failed reply.
    /// </summary>
    RepeatChallengeResultList ResultInfo = new RepeatChallengeResultList();
    public void OnRecRepeatResult(int iMsgType, MemoryStream kStream)
    {
        ResultInfo = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(RepeatChallengeResultList)) as RepeatChallengeResultList;
        // The result UI and the dirty flag are touched only when the reply holds at least one
        // result.
        if (ResultInfo != null && ResultInfo.kResult != null && ResultInfo.kResult.Count > 0)
        {
            GameObject uiInstanceComp = UIManager.Instance().ShowRepeatResult();
            UIRepeatResult repeatResultHandle = uiInstanceComp.GetComponent<UIRepeatResult>();
            // Without a UIRepeatResult component the method returns before the dirty flag is
            // raised.
            if (repeatResultHandle == null)
            {
                return;
            }

            repeatResultHandle.SetData(Singleton<SYSRepeat>.Instance().GetRepeatResultData(ResultInfo));

            // Raising the dirty flag after SetData marks the repeat data as changed for whatever
            // watches DTI_ChallengeRepeat.
            PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_ChallengeRepeat);
        }
    }
    public RepeatChallengeResultList GetRepeatResult()
    {
        return ResultInfo;
    }
    #endregion

    // 每种挑战项目的 具体资源路径
    public string GetChallengeItemPath(int nIndex)
    {
        string strPath = string.Empty;

        // Indices 0..4 follow the same level type order as the notices; any other index returns an
        // empty path.
        switch (nIndex)
        {
            case 0://勇
                strPath = "UI/Challenge/Icon_Bravery_Tex";
                break;
            case 1://智
                strPath = "UI/Challenge/Icon_Wisdom_Tex";
                break;
            case 2://力
                strPath = "UI/Challenge/Icon_Power_Tex";
                break;
            case 3://体
                strPath = "UI/Challenge/Icon_Soma_Tex";
                break;
            case 4://心
                strPath = "UI/Challenge/Icon_Heart_Tex";
                break;
            default:
                break;
        }
        return strPath;
    }

    /// <summary>
    /// Groups the player's ChallengeItems by the challenge row's nCardID into a map from challenge
    /// index to item value. Records whose challenge row is missing are skipped. The result is
    /// returned sorted by total value.
    /// </summary>
    public List<KeyValuePair<int, Dictionary<int, int>>> GetSortedListCardId2Dict()
    {
        List<KeyValuePair<int, Dictionary<int, int>>> list = new List<KeyValuePair<int, Dictionary<int, int>>>();
        ChallengeDataAsset challengeData = PlayerData.Instance().GetDataObject<ChallengeDataAsset>(DataTypeIndex.DTI_Challenge);
        if (challengeData == null || challengeData.ChallengeItems == null) return list;

        Dictionary<int, Dictionary<int, int>> dictMap = new Dictionary<int, Dictionary<int, int>>();
        for (int i = 0; i < challengeData.ChallengeItems.Count; i++)
        {
            int nIndex = challengeData.ChallengeItems[i].iIndex;
            int nValue = challengeData.ChallengeItems[i].iValue;
            CSVChallenge.Item csvItem = CSVChallenge.Instance().GetItem(nIndex);
            if (csvItem == null) continue;

            // The first record for a card creates that card's inner map with its index and value.
            if (!dictMap.ContainsKey(csvItem.nCardID))
            {
                Dictionary<int, int> subDict = new Dictionary<int, int>();
                subDict.Add(nIndex, nValue);
                dictMap.Add(csvItem.nCardID, subDict);
            }
            else
            {
                if (!dictMap[csvItem.nCardID].ContainsKey(csvItem.nTypeIndex))
                {
                    dictMap[csvItem.nCardID].Add(nIndex, nValue);
                }
            }
        }
        // The list is copied from the dictionary before sorting, because a dictionary has no order
        // of its own to sort.
        list = new List<KeyValuePair<int, Dictionary<int, int>>>(dictMap);
        list.Sort(SortChallengeTotalValueFunc);
        return list;
    }

    /// <summary>
    /// Sorts by descending total value, then by ascending card ID. For example, cards 20 and 10
    /// with total 8 and card 5 with total 3 sort as 10, 20, 5.
    /// </summary>
    private int SortChallengeTotalValueFunc(KeyValuePair<int, Dictionary<int, int>> item1,
                                          KeyValuePair<int, Dictionary<int, int>> item2)
    {
        if (CalculateTotalValue(item1.Value) > CalculateTotalValue(item2.Value))
            return -1;
        if (CalculateTotalValue(item1.Value) < CalculateTotalValue(item2.Value))
            return 1;
        return item1.Key - item2.Key;
    }

    /// <summary>
    /// Sums every value in the inner map; an empty map totals 0.
    /// </summary>
    private int CalculateTotalValue(Dictionary<int, int> dict)
    {
        int nValue = 0;
        foreach (int iTmp in dict.Values)
        {
            nValue += iTmp;
        }
        return nValue;
    }
    #endregion

}
