/*
 * Decides when to offer the player a guide after losing a battle, and what that guide lists.
 * Update watches the battle system's win-state counter, records a loss that happened outside
 * replay mode, and later opens the defeat guide once the main UI is showing and no scene load or
 * dialog is in the way. Each guide entry is checked three ways: an Open check gated by unlock
 * state, a Show check that decides whether the entry appears, and a Priority check used to pick
 * the top entry. The free-card checks reuse three card generators that Init configures. Update
 * also folds troop, card and asset changes into one show counter for the UI to poll.
 */
using System.Collections.Generic;

using UnityEngine;

public class SYSDefeatGuideSystem : Singleton<SYSDefeatGuideSystem>
{
    /// <summary>
    /// Set by Update when a loss is detected, and cleared once the guide has been opened. It lets
    /// the loss be noticed in one frame and shown in a later frame.
    /// </summary>
    private bool m_bHasSomeDefeat = false;

    /// <summary>
    /// Trails the battle system's win-state counter. It advances one step per frame while the two
    /// differ.
    /// </summary>
    private int m_nStateDirtyflag = 0;

    private int m_nTroopDirtyflag = 0;
    private int m_nCardDirtyflag = 0;
    private int m_nAssetDirtyflag = 0;
    /// <summary>
    /// Bumped once whenever any of the three snapshots above goes stale.
    /// </summary>
    private int m_nShowDirtyflag = 0;

    /// <summary>
    /// These generators are replaced and configured by Init. Until Init runs, they have no filter
    /// controller.
    /// </summary>
    private CardListGenerator m_kFreeGoldGenerator = new CardListGenerator();
    private CardListGenerator m_kFreeSilveryGenerator = new CardListGenerator();
    private CardListGenerator m_kFreeBlackGenerator = new CardListGenerator();

    /// <summary>
    /// All three static helpers open the same defeat guide with its resource panel.
    /// </summary>
    public static void OnCardSoulNotEnough()
    {
        GameObject kUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_DEFEAT_GUIDE, true);
        UIDefeatGuide kUISet = kUI.GetComponent<UIDefeatGuide>() as UIDefeatGuide;
        kUISet.SetResPanel();
    }

    public static void OnTechPowerlNotEnough()
    {
        GameObject kUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_DEFEAT_GUIDE, true);
        UIDefeatGuide kUISet = kUI.GetComponent<UIDefeatGuide>() as UIDefeatGuide;
        kUISet.SetResPanel();
    }

    public static void OnCardNotEnough()
    {
        GameObject kUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_DEFEAT_GUIDE, true);
        UIDefeatGuide kUISet = kUI.GetComponent<UIDefeatGuide>() as UIDefeatGuide;
        kUISet.SetResPanel();
    }

    public void Update()
    {
        // Because the counter only steps by one per frame, a jump of three in the battle counter
        // is handled over three frames, with m_bWin re-read each time. While the system is locked
        // the counter stays behind, and it catches up after unlock.
        if (m_nStateDirtyflag != Singleton<SYSBattleSystem>.Instance().GetWinStateDirtyflag() && this.IsSystemOpend() == true)
        {
            // Replays, wins and battle type 8 never trigger the guide.
            if (false == Singleton<SYSBattleSystem>.Instance().GetModeRunning(EDllRunMode.RM_REPLAY) 
                && Singleton<SYSBattleSystem>.Instance().m_bWin == false
                && Singleton<SYSBattleSystem>.Instance().m_iBattleType != 8)
            {
                m_bHasSomeDefeat = true;
            }

            m_nStateDirtyflag++;
        }

        // The guide waits until the main UI is open, no scene is loading and no dialog is up, so a
        // loss can be shown several frames after it happened.
        if (m_bHasSomeDefeat && Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_MAIN) 
            && !Game.Instance().IsLoadingScene()
            && this.IsSystemOpend() == true
            && !Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
        {
            GameObject kGuideUI = Singleton<UIManager>.Instance().ShowDefeatUI();
            UIDefeatGuide kUISet = kGuideUI.GetComponent<UIDefeatGuide>() as UIDefeatGuide;
            // The guide opened after a loss is always centred on the tech power entry.
            kUISet.CenterToType(EBattleGuideType.BGT_TechPower);


            m_bHasSomeDefeat = false;
        }

        // If any of the three sources changed, the show counter moves once and all three snapshots
        // are refreshed together. Simultaneous changes therefore count as one.
        if (m_nTroopDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops) 
            || m_nCardDirtyflag != Singleton<SYSCardSystem>.Instance().GetDirtyFlag()
            || m_nAssetDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets))
        {
            ++m_nShowDirtyflag;

            m_nTroopDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
            m_nCardDirtyflag = Singleton<SYSCardSystem>.Instance().GetDirtyFlag();
            m_nAssetDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);
        }
    }

    public int GetShowDirtyflag()
    {
        return m_nShowDirtyflag;
    }

    /// <summary>
    /// The defeat guide unlocks once the maximum opened card index reaches 2.
    /// </summary>
    public bool IsSystemOpend()
    {
        int nMaxOpenedIndex = PlayerData.Instance().GetMaxOpenedIndex((int)EOpenedIndexType.OIT_CARD);
        return nMaxOpenedIndex >= 2;
    }

    public void Init()
    {
        // One using-state filter that keeps free cards is shared by all three controllers. Each
        // controller also gets its own quality filter: 4 for gold, 3 for silver, 2 for black.
        CardUsingFilter kCardUsingFilter = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP);
        kCardUsingFilter.AddUsingState(ECardUsingState.CUS_Free);

        CardQualityFilter kGoldFilter = new CardQualityFilter(CardQualityFilter.FILTER_TYPE.FT_KEEP);
        kGoldFilter.AddQuality(4);

        CardQualityFilter kSilverFilter = new CardQualityFilter(CardQualityFilter.FILTER_TYPE.FT_KEEP);
        kSilverFilter.AddQuality(3);

        CardQualityFilter kBlackFilter = new CardQualityFilter(CardQualityFilter.FILTER_TYPE.FT_KEEP);
        kBlackFilter.AddQuality(2);

        m_kFreeGoldGenerator = new CardListGenerator();
        m_kFreeSilveryGenerator = new CardListGenerator();
        m_kFreeBlackGenerator = new CardListGenerator();

        CardFilterController kNewGoldFilterController = new CardFilterController();
        CardFilterController kNewSilverFilterController = new CardFilterController();
        CardFilterController kNewBlackFilterController = new CardFilterController();


        kNewGoldFilterController.AddFilter(kCardUsingFilter);
        kNewSilverFilterController.AddFilter(kCardUsingFilter);
        kNewBlackFilterController.AddFilter(kCardUsingFilter);


        kNewGoldFilterController.AddFilter(kGoldFilter);
        kNewSilverFilterController.AddFilter(kSilverFilter);
        kNewBlackFilterController.AddFilter(kBlackFilter);

        m_kFreeGoldGenerator.SetFitlerController(kNewGoldFilterController);
        m_kFreeSilveryGenerator.SetFitlerController(kNewSilverFilterController);
        m_kFreeBlackGenerator.SetFitlerController(kNewBlackFilterController);
    }

    /// <summary>
    /// Entries are added in a fixed order: AdvStar, Retinue, TechPower, CardSoul, FreeCard,
    /// Warrior, Strategy. An entry is included only if both its Open and Show checks pass.
    /// </summary>
    public List<EBattleGuideType> GetDefeatGuideOpenList()
    {
        List<EBattleGuideType> kTypeList = new List<EBattleGuideType>();

        if (this.IsAdvStarShow())
        {
            kTypeList.Add(EBattleGuideType.BGT_AdvStar);
        }

        if (this.IsRetinueOpen() && this.IsRetinueShow())
        {
            kTypeList.Add(EBattleGuideType.BGT_Retinue);
        }

        if (this.IsTechPowerOpen() && this.IsTechPowerShow())
        {
            kTypeList.Add(EBattleGuideType.BGT_TechPower);
        }

        if (this.IsCardSoulOpen() && this.IsCardSoulShow())
        {
            kTypeList.Add(EBattleGuideType.BGT_CardSoul);
        }

        if (this.IsFreeCardOpen() && this.IsFreeCardShow())
        {
            kTypeList.Add(EBattleGuideType.BGT_FreeCard);
        }

        if (this.IsWarriorOpen() && this.IsWarriorShow())
        {
            kTypeList.Add(EBattleGuideType.BGT_Warrior);
        }

        if (this.IsStrategyOpen() && this.IsStrategyShow())
        {
            kTypeList.Add(EBattleGuideType.BGT_Strategy);
        }

        return kTypeList;
    }

    private bool IsAdvStarShow()
    {
        bool bRet = false;
        bool bCanUpg = false;

        int iJadeNum = SYSInfoSystem.Instance().GetJade();

        bRet = iJadeNum >= 0;
        return bCanUpg ? bRet : false;
    }

    /// <summary>
    /// Types without a description method here, such as BGT_AdvStar, get string.Empty.
    /// </summary>
    public string GetDesc(EBattleGuideType eType)
    {
        switch (eType)
        {
            case EBattleGuideType.BGT_CardSoul:
                {
                    return this.GetCardSoulDesc();
                }
            case EBattleGuideType.BGT_TechPower:
                {
                    return this.GetTechPowerDesc();
                }
            case EBattleGuideType.BGT_FreeCard:
                {
                    return this.GetFreeCardDesc();
                }
            case EBattleGuideType.BGT_Retinue:
                {
                    return this.GetRetinueDesc();
                }
            case EBattleGuideType.BGT_Warrior:
                {
                    return this.GetWarriorDesc();
                }
            case EBattleGuideType.BGT_Strategy:
                {
                    return this.GetStrategyDesc();
                }
        }

        return string.Empty;
    }

    /// <summary>
    /// The first entry that is both open and has priority wins, checked in the order listed.
    /// Warrior and Strategy priority are always true, so once the checks reach them one of those is
    /// returned whenever it is open.
    /// </summary>
    public EBattleGuideType GetTopItemType()
    {
        if(this.IsRetinueOpen() && IsRetinuePriority())
        {
            return EBattleGuideType.BGT_Retinue;
        }
        if(this.IsTechPowerOpen() && IsTechPowerPriority())
        {
            return EBattleGuideType.BGT_TechPower;
        }
        if(this.IsCardSoulOpen() && this.IsCardSoulPriority())
        {
            return EBattleGuideType.BGT_CardSoul;
        }
        if(this.IsFreeCardOpen() && IsFreeCardPriority())
        {
            return EBattleGuideType.BGT_FreeCard;
        }
        if(this.IsWarriorOpen() && IsWarriorPriority())
        {
            return EBattleGuideType.BGT_Warrior;
        }
        if(this.IsStrategyOpen() && IsStrategyPriority())
        {
            return EBattleGuideType.BGT_Strategy;
        }

        return EBattleGuideType.BGT_Warrior;
    }

    string GetCardSoulDesc()
    {
        int iNum = SYSInfoSystem.Instance().GetCardSoul();
        int iLimitValue = PlayerData.Instance().GetIndexLimitValue((int)EIndexLimitType.ILT_CardMaxLevel);
        return UTF8String.BattleDefeatCardSoulDesc(iNum.ToString(), iLimitValue.ToString());
    }

    bool IsCardSoulOpen()
    {
        return SYSInfoSystem.Instance().IsOpened((int)ETargetType.ETT_CARDSOUL);
    }

    bool IsCardSoulPriority()
    {
        return IsCardSoulShow();
    }

    /// <summary>
    /// Shows when any existing troop's chief card is below the card level cap. For example, with a
    /// cap of 60 and one chief at level 45, the result is true. Troops whose chief card cannot be
    /// found are skipped.
    /// </summary>
    bool IsCardSoulShow()
    {
        int iLimitValue = PlayerData.Instance().GetIndexLimitValue((int)EIndexLimitType.ILT_CardMaxLevel);

        int iTroopLimit = PlayerData.Instance().GetIndexLimitValue((int)EIndexLimitType.ILT_BUDUI);
        for(int iTroopIndex = 0; iTroopIndex < iTroopLimit; ++iTroopIndex)
        {
            if (SYSBuduiSystem.HasTroop(iTroopIndex))
            {
                int iGUID = SYSBuduiSystem.GetChiefGUID(iTroopIndex);
                Card pkCard = Singleton<SYSCardSystem>.Instance().FindOneCard(iGUID);
                if(null != pkCard)
                {
                    int iLv = pkCard.GetLevel();
                    if(iLv < iLimitValue)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    string GetTechPowerDesc()
    {
        return UTF8String.BattleDefeatTechPowerDesc(SYSInfoSystem.Instance().GetTechPower().ToString());
    }

    bool IsTechPowerOpen()
    {
        return SYSInfoSystem.Instance().IsOpened((int)ETargetType.ETT_TECHPOWER);
    }

    /// <summary>
    /// Priority needs any tech power at all, but showing needs at least 5. A value of 3 therefore
    /// can win the top slot yet is left out of the open list.
    /// </summary>
    bool IsTechPowerPriority()
    {
        if(SYSInfoSystem.Instance().GetTechPower() > 0)
        {
            return true;
        }

        return false;
    }

    bool IsTechPowerShow()
    {
        int iTechPower = SYSInfoSystem.Instance().GetTechPower();
        if (iTechPower >= 5)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The generators are re-run on every call, so the counts reflect the current free cards of
    /// each quality.
    /// </summary>
    string GetFreeCardDesc()
    {
        List<int> kGoldList = new List<int>();
        List<int> kSilverList = new List<int>();
        List<int> kBlackList = new List<int>();

        m_kFreeGoldGenerator.Gen(ref kGoldList);
        m_kFreeSilveryGenerator.Gen(ref kSilverList);
        m_kFreeBlackGenerator.Gen(ref kBlackList);
        int iGoldNum = kGoldList.Count;
        int iSilverNum = kSilverList.Count;
        int iBlackNum = kBlackList.Count;

        return UTF8String.BattleDefeatCardDesc(iGoldNum.ToString(), iSilverNum.ToString(), iBlackNum.ToString());
    }

    bool IsFreeCardOpen()
    {
        return SYSInfoSystem.Instance().IsOpened((int)ETargetType.ETT_OFFERCARD);
    }

    bool IsFreeCardPriority()
    {
        List<int> kGoldList = new List<int>();
        List<int> kSilverList = new List<int>();
        List<int> kBlackList = new List<int>();

        m_kFreeGoldGenerator.Gen(ref kGoldList);
        m_kFreeSilveryGenerator.Gen(ref kSilverList);
        m_kFreeBlackGenerator.Gen(ref kBlackList);
        int iGoldNum = kGoldList.Count;
        int iSilverNum = kSilverList.Count;
        int iBlackNum = kBlackList.Count;

        // Priority needs any free card of any of the three qualities. Showing, below, needs at
        // least 5 of one quality.
        if (iGoldNum > 0 || iSilverNum > 0 || iBlackNum > 0)
        {
            return true;
        }

        return false;
    }

    bool IsFreeCardShow()
    {
        List<int> kGoldList = new List<int>();
        List<int> kSilverList = new List<int>();
        List<int> kBlackList = new List<int>();

        m_kFreeGoldGenerator.Gen(ref kGoldList);
        m_kFreeSilveryGenerator.Gen(ref kSilverList);
        m_kFreeBlackGenerator.Gen(ref kBlackList);
        int iGoldNum = kGoldList.Count;
        int iSilverNum = kSilverList.Count;
        int iBlackNum = kBlackList.Count;

        if (iGoldNum >= 5 || iSilverNum >= 5 || iBlackNum >= 5)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counts empty retinue slots across all troop indexes. Only troops for which both the retinue
    /// list and the open-slot count are available contribute. For example, troops with 4 slots and
    /// 3 retinues and with 2 slots and 2 retinues give 1.
    /// </summary>
    string GetRetinueDesc()
    {
        int iTroopLimit = PlayerData.Instance().GetIndexLimitValue((int)EIndexLimitType.ILT_BUDUI);

        int iRetinueFullNum = 0;
        int iRetinueAllNum = 0;
        for (int iTroopIndex = 0; iTroopIndex < iTroopLimit; ++iTroopIndex)
        {
            List<int> kRetinueList = new List<int>();
            int iMaxRetinueNum = 0;
            if (SYSBuduiSystem.GetRetinueList(iTroopIndex, ref kRetinueList)
                && SYSBuduiSystem.GetRetinueOpenCount(iTroopIndex, ref iMaxRetinueNum))
            {
                iRetinueFullNum += kRetinueList.Count;
                iRetinueAllNum += iMaxRetinueNum;
            }
        }

        return UTF8String.BattleDefeatRetinueDesc((iRetinueAllNum - iRetinueFullNum).ToString());
    }

    bool IsAdvStarOpen()
    {
        int iMaxOpenedCardIndex = PlayerData.Instance().GetMaxOpenedIndex((int)EOpenedIndexType.OIT_CARD);
        return iMaxOpenedCardIndex >= 13;
    }

    /// <summary>
    /// The retinue entry unlocks at maximum opened card index 12.
    /// </summary>
    bool IsRetinueOpen()
    {
        int iMaxOpenedCardIndex = PlayerData.Instance().GetMaxOpenedIndex((int)EOpenedIndexType.OIT_CARD);
        return iMaxOpenedCardIndex >= 12;
    }

    bool IsRetinuePriority()
    {
        return this.IsRetinueShow();
    }

    bool IsRetinueShow()
    {
        int iTroopLimit = PlayerData.Instance().GetIndexLimitValue((int)EIndexLimitType.ILT_BUDUI);

        int iRetinueFullNum = 0;
        int iRetinueAllNum = 0;
        for (int iTroopIndex = 0; iTroopIndex < iTroopLimit; ++iTroopIndex)
        {
            List<int> kRetinueList = new List<int>();
            int iMaxRetinueNum = 0;
            if (SYSBuduiSystem.GetRetinueList(iTroopIndex, ref kRetinueList)
                && SYSBuduiSystem.GetRetinueOpenCount(iTroopIndex, ref iMaxRetinueNum))
            {
                iRetinueFullNum += kRetinueList.Count;
                iRetinueAllNum += iMaxRetinueNum;
            }
        }

        // Shows only when at least one open retinue slot is empty, using the same count as
        // GetRetinueDesc.
        if ((iRetinueAllNum - iRetinueFullNum) > 0)
        {
            return true;
        }

        return false;
    }

    string GetWarriorDesc()
    {
        return UTF8String.BattleDefeatWarriorDesc();
    }

    bool IsWarriorOpen()
    {
        return SYSInfoSystem.Instance().IsOpened((int)ETargetType.ETT_WARRIOR);
    }

    bool IsWarriorPriority()
    {
        return this.IsWarriorShow();
    }

    bool IsWarriorShow()
    {
        return true;
    }

    string GetStrategyDesc()
    {
        return UTF8String.BattleDefeatStrategyDesc();
    }

    bool IsStrategyOpen()
    {
        return true;
    }

    bool IsStrategyPriority()
    {
        return this.IsStrategyShow();
    }

    bool IsStrategyShow()
    {
        return true;
    }

    /// <summary>
    /// RPT_Card is always open, RPT_CardSoul needs card index 17 and RPT_Tech needs 20. RPT_None
    /// and any other page return false.
    /// </summary>
    public bool IsPageOpen(EResPageType ePageType)
    {
        if (ePageType == EResPageType.RPT_None)
        {
            return false;
        }

        int iMaxOpenedCardIndex = PlayerData.Instance().GetMaxOpenedIndex((int)EOpenedIndexType.OIT_CARD);
        if (ePageType == EResPageType.RPT_Card)
        {
            return true;
        }
        else if (ePageType == EResPageType.RPT_CardSoul)
        {
            return iMaxOpenedCardIndex >= 17;
        }
        else if (ePageType == EResPageType.RPT_Tech)
        {
            return iMaxOpenedCardIndex >= 20;
        }

        return false;
    }


    /// <summary>
    /// Every listed item type needs maximum opened card index 22. RIT_None and unlisted types
    /// return false.
    /// </summary>
    public bool IsItemOpen(EResItemType eItemType)
    {
        if (eItemType == EResItemType.RIT_None)
        {
            return false;
        }

        int iMaxOpenedCardIndex = PlayerData.Instance().GetMaxOpenedIndex((int)EOpenedIndexType.OIT_CARD);
        if (eItemType == EResItemType.RIT_Activity)
        {
            return iMaxOpenedCardIndex >= 22;
        }
        else if (eItemType == EResItemType.RIT_Challenge)
        {
            return iMaxOpenedCardIndex >= 22;
        }
        else if (eItemType == EResItemType.RIT_Decompose)
        {
            return iMaxOpenedCardIndex >= 22;
        }
        else if (eItemType == EResItemType.RIT_Hero)
        {
            return iMaxOpenedCardIndex >= 22;
        }
        else if (eItemType == EResItemType.RIT_LevelByCardSoul)
        {
            return iMaxOpenedCardIndex >= 22;
        }
        else if (eItemType == EResItemType.RIT_LevelByWarrior)
        {
            return iMaxOpenedCardIndex >= 22;
        }
        else if (eItemType == EResItemType.RIT_Lottery)
        {
            return iMaxOpenedCardIndex >= 22;
        }
        else if (eItemType == EResItemType.RIT_Mall)
        {
            return iMaxOpenedCardIndex >= 22;
        }
        else if (eItemType == default(EResItemType))
        {
            return iMaxOpenedCardIndex >= 22;
        }

        return false;
    }
}
