/*
 * Lists the player's cards in a pool of reused UIPlayerCard views, in one of three states set
 * through SetData: browsing (every card), decomposing (free, unlocked cards only) or the core view
 * (commander cards only). The list is rebuilt whenever SetData runs or the card system's dirty
 * flag changes, which Update polls each frame. Ticks live in UISelectItemCard's static selection,
 * so this screen switches multi-select on and off and clears it. RefreshGain listens for
 * MN_CardSelectChange and sums the card soul and blood the ticked cards would give, which the
 * decompose button then sends.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's card collection. Browsing (the default) lists every card, strongest first, and a
/// click sets the card shown on the player's name card; decomposing lists the free, unlocked cards
/// to tick (UISelectItemCard keeps the ticks), shows the card soul and blood they give, and the
/// decompose button sends them; the core view lists the cards leading troops.
/// </summary>
public class UICardBrowse : MonoBehaviour
{
    public UIGrid m_kGrid;
    public GameObject m_kBtnClose;
    public GameObject m_kBtnDecompose;          // switches to decomposing
    public GameObject m_kBtnDecomposeConfirm;
    public GameObject m_kBtnBack;               // back to browsing
    public GameObject m_kPanelDecompose;
    public UILabel m_kLabCount;
    public UILabel m_kLabGetCardSoul;
    public UILabel m_kLabGetBlood;
    public SpringPanel m_kSpring;

    private EBrowseState m_eState = EBrowseState.BS_Default;
    private List<UIPlayerCard> m_kCards = new List<UIPlayerCard>();
    /// <summary>
    /// Starts at -1, so the first Update rebuilds the list unless the card system's flag is also
    /// -1.
    /// </summary>
    private int m_nCardDirty = -1;

    void Start()
    {
        if (m_kBtnClose != null) UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        if (m_kBtnDecompose != null) UIEventListener.Get(m_kBtnDecompose).onClick += OnToDecompose;
        if (m_kBtnDecomposeConfirm != null) UIEventListener.Get(m_kBtnDecomposeConfirm).onClick += OnDecompose;
        if (m_kBtnBack != null) UIEventListener.Get(m_kBtnBack).onClick += OnBack;
        MessageHelper.AddListener(MessageName.MN_CardSelectChange, RefreshGain);
    }

    void OnDestroy()
    {
        // UISelectItemCard's selection and multi-select mode are static, so they are reset here;
        // without this the next screen using those items would start with this screen's ticks.
        MessageHelper.RemoveListener(MessageName.MN_CardSelectChange, RefreshGain);
        UISelectItemCard.SetMilt(false);
        UISelectItemCard.ClearSelected();
    }

    void Update()
    {
        int nDirty = Singleton<SYSCardSystem>.Instance().GetDirtyFlag();
        if (nDirty != m_nCardDirty)
        {
            m_nCardDirty = nDirty;
            RefreshList();
        }
    }

    public void SetData(EBrowseState eState)
    {
        m_eState = eState;
        // Clearing before switching modes means ticks made in one state never carry into the
        // other, so the gain labels read 0 after RefreshGain below.
        UISelectItemCard.ClearSelected();
        UISelectItemCard.SetMilt(eState == EBrowseState.BS_Decompose);
        if (m_kPanelDecompose != null)
        {
            m_kPanelDecompose.SetActive(eState == EBrowseState.BS_Decompose);
        }
        if (m_kBtnDecompose != null)
        {
            m_kBtnDecompose.SetActive(eState == EBrowseState.BS_Default);
        }
        if (m_kSpring != null)
        {
            // Springs the scroll panel back to the top, so a new state opens at its first card.
            m_kSpring.target.y = 0f;
            m_kSpring.enabled = true;
        }
        RefreshList();
        RefreshGain();
    }

    private CardListGenerator MakeGenerator()
    {
        // The browsing state adds no filter, so every card passes.
        CardFilterController kFilter = new CardFilterController();
        if (m_eState == EBrowseState.BS_Decompose)
        {
            CardUsingFilter kUsing = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP, false);
            kUsing.AddUsingState(ECardUsingState.CUS_Free);
            kFilter.AddFilter(kUsing);
            kFilter.AddFilter(new CardLockedFilter(CardLockedFilter.LOCK_FILTER_TYPE.CFT_REMOVE));
        }
        else if (m_eState == EBrowseState.BS_Core)
        {
            CardUsingFilter kUsing = new CardUsingFilter(CardUsingFilter.USING_FILTER_TYPE.UFT_KEEP, false);
            kUsing.AddUsingState(ECardUsingState.CUS_Commander);
            kFilter.AddFilter(kUsing);
        }

        // Comparers are added in this order: quality, then power, then level, each with the
        // largest first.
        CardSorter kSorter = new CardSorter();
        kSorter.AddComparer(new CardQualityComparer(CardQualityComparer.QUALITY_SORT_TYPE.QST_BIG_IN_FRONT));
        kSorter.AddComparer(new CardAbilityComparer(ECardAbility.CA_Zhanli, CardAbilityComparer.ABILITY_SORT_TYPE.ZST_BIG_IN_FRONT));
        kSorter.AddComparer(new CardLevelComparer(CardLevelComparer.LEVEL_SORT_TYPE.LST_BIG_IN_FRONT));

        CardListGenerator kGenerator = new CardListGenerator();
        kGenerator.SetFitlerController(kFilter);
        kGenerator.SetSorter(kSorter);
        return kGenerator;
    }

    private void RefreshList()
    {
        if (m_kGrid == null)
        {
            return;
        }
        List<int> kGuids = MakeGenerator().Run();
        // The pool only grows: going from 10 cards to 7 leaves 10 views, with the last 3 hidden by
        // the loop below.
        while (m_kCards.Count < kGuids.Count)
        {
            UIPlayerCard kCard = UICardFactory.GetUIPlayerCard();
            UIManager.AddChild(m_kGrid.gameObject, kCard.gameObject);
            if (kCard.GetComponent<UISelectItemCard>() == null)
            {
                // Each pooled view needs UISelectItemCard so it can be ticked; it is added once,
                // when the view is first made.
                kCard.gameObject.AddComponent<UISelectItemCard>();
            }
            m_kCards.Add(kCard);
        }
        for (int i = 0; i < m_kCards.Count; ++i)
        {
            if (i < kGuids.Count)
            {
                m_kCards[i].SetCardGuid(kGuids[i], null, EBigCardDisplayType.DT_Small);
            }
            else
            {
                m_kCards[i].gameObject.SetActive(false);
            }
        }
        m_kGrid.repositionNow = true;
        if (m_kLabCount != null)
        {
            m_kLabCount.text = kGuids.Count.ToString();
        }
    }

    private void RefreshGain()
    {
        int nSoul = 0;
        int nBlood = 0;
        // Sums over every ticked guid; for example, two cards giving 10 and 20 soul show 30. With
        // nothing ticked both labels show 0.
        foreach (int nGuid in UISelectItemCard.GetSelectedList())
        {
            nSoul += Singleton<SYSCardSystem>.Instance().DecomposeCardSoul(nGuid);
            nBlood += Singleton<SYSCardSystem>.Instance().DecomposeBlood(nGuid);
        }
        if (m_kLabGetCardSoul != null)
        {
            m_kLabGetCardSoul.text = nSoul.ToString();
        }
        if (m_kLabGetBlood != null)
        {
            m_kLabGetBlood.text = nBlood.ToString();
        }
    }

    private void OnToDecompose(GameObject kGo)
    {
        SetData(EBrowseState.BS_Decompose);
    }

    private void OnBack(GameObject kGo)
    {
        SetData(EBrowseState.BS_Default);
    }

    private void OnDecompose(GameObject kGo)
    {
        // A copy is taken before the selection is cleared below; the list itself is rebuilt later
        // by Update, when the card system's dirty flag changes.
        List<int> kList = new List<int>(UISelectItemCard.GetSelectedList());
        if (kList.Count == 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Card_OperationNotice01);
            return;
        }
        Singleton<SYSCardSystem>.Instance().Decompose(kList);
        UISelectItemCard.ClearSelected();
        RefreshGain();
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CARD_BROWSE);
    }
}
