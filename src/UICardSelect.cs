using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Card picker opened by UIManager.ShowSelectCardUI: lists the cards the caller's generator
/// gives, lets one (single mode) or up to a maximum (multi mode) be picked, and hands the picked
/// guids to m_eventOnCardSelect on confirm, or the list it was opened with to
/// m_eventOnCardSelectCancel on close. UICardData tells it whose card is being chosen and which
/// ability to show on each card.
/// </summary>
public class UICardSelect : MonoBehaviour
{
    /// <summary>
    /// What the pick is for: the commander (guid or ECommanderDefine) and the ability shown on each
    /// card, or the battle troop group whose leader is being chosen and the filter it applies.
    /// </summary>
    public class UICardData
    {
        public int commonderid = 0;
        public ECardAbility eType = ECardAbility.CA_None;
        public EBattleType eBattleType = EBattleType.EBT_None;
        public int nTroopGroupIndex = 0;
        public BuduiFilterType nFilterType = BuduiFilterType.E_NO_FILTER;
        public float fFilterValue = 0f;
    }

    public GameObject m_kGrid;
    public GameObject m_kItemTemplate;      // a small card (UISmallCardByGuid) with a "Selected" mark
    public GameObject m_kBtnConfirm;
    public GameObject m_kBtnClose;
    public UILabel m_kLabDesc;
    public UILabel m_kLabCount;
    public GameObject m_kEmptyNotice;

    public event OnListItemSelect m_eventOnCardSelect;
    public event OnListItemSelectCancel m_eventOnCardSelectCancel;

    private CardListGenerator m_kGenerator;
    private ESelectMode m_eSelectMode = ESelectMode.SM_Single;
    private ESelectSortType m_eSortType = ESelectSortType.SST_None;
    private bool m_bShowAbility = false;
    private int m_nMaxCount = 1;
    private string m_strMaxNotice = string.Empty;
    private UICardData m_kCardData;

    private List<int> m_kCardList = new List<int>();
    private List<int> m_kSelected = new List<int>();
    private List<int> m_kOpenSelected = new List<int>();
    private List<GameObject> m_kItems = new List<GameObject>();
    private bool m_bAnswered = false;

    void Awake()
    {
        if (m_kItemTemplate != null)
        {
            m_kItemTemplate.SetActive(false);
        }
    }

    void Start()
    {
        if (m_kBtnConfirm != null)
        {
            UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;
        }
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
    }

    void OnDestroy()
    {
        // Closing by any way still answers the caller once, as a cancel.
        if (!m_bAnswered)
        {
            m_bAnswered = true;
            if (m_eventOnCardSelectCancel != null)
            {
                m_eventOnCardSelectCancel(new List<int>(m_kOpenSelected));
            }
        }
        Singleton<UIManager>.Instance().OnCloseSelectCardUI();
    }

    public void SetCommonderId(UICardData kData)
    {
        m_kCardData = kData;
    }

    public void SetParams(CardListGenerator kGenerator, ESelectMode eMode)
    {
        SetParams(kGenerator, eMode, ESelectSortType.SST_None, false, null);
    }

    public void SetParams(CardListGenerator kGenerator, ESelectMode eMode, ESelectSortType eSortType)
    {
        SetParams(kGenerator, eMode, eSortType, false, null);
    }

    public void SetParams(CardListGenerator kGenerator, ESelectMode eMode, ESelectSortType eSortType, bool bShowAbility)
    {
        SetParams(kGenerator, eMode, eSortType, bShowAbility, null);
    }

    /// <summary>
    /// bShowAbility puts the ability of UICardData (the card's power when none is set) on each
    /// card; strDesc is the line shown above the list.
    /// </summary>
    public void SetParams(CardListGenerator kGenerator, ESelectMode eMode, ESelectSortType eSortType, bool bShowAbility, string strDesc)
    {
        SetParams(kGenerator, eMode, eSortType, (eMode == ESelectMode.SM_Single) ? 1 : 0, null, null, bShowAbility);
        if (m_kLabDesc != null)
        {
            m_kLabDesc.text = (strDesc != null) ? strDesc : string.Empty;
        }
    }

    /// <summary>
    /// Multi mode: at most nMaxCount cards (0 for no limit), strMaxNotice shown when one more is
    /// tried, kSelected already picked when the list opens.
    /// </summary>
    public void SetParams(CardListGenerator kGenerator, ESelectMode eMode, ESelectSortType eSortType, int nMaxCount, string strMaxNotice, List<int> kSelected, bool bShowAbility)
    {
        m_kGenerator = kGenerator;
        m_eSelectMode = eMode;
        m_eSortType = eSortType;
        m_nMaxCount = (eMode == ESelectMode.SM_Single) ? 1 : nMaxCount;
        m_strMaxNotice = (strMaxNotice != null) ? strMaxNotice : string.Empty;
        m_bShowAbility = bShowAbility;

        m_kOpenSelected.Clear();
        m_kSelected.Clear();
        if (kSelected != null)
        {
            m_kOpenSelected.AddRange(kSelected);
            m_kSelected.AddRange(kSelected);
        }
        RefreshList();
    }

    private void RefreshList()
    {
        m_kCardList = (m_kGenerator != null) ? m_kGenerator.Run() : Singleton<SYSCardSystem>.Instance().GetAllCardGuid();
        SortBySelectType(m_kCardList);

        foreach (GameObject kOld in m_kItems)
        {
            Destroy(kOld);
        }
        m_kItems.Clear();

        if (m_kItemTemplate != null && m_kGrid != null)
        {
            foreach (int nGuid in m_kCardList)
            {
                GameObject kItem = NGUITools.AddChild(m_kGrid, m_kItemTemplate);
                kItem.SetActive(true);
                UISmallCardByGuid kCard = kItem.GetComponent<UISmallCardByGuid>();
                if (kCard != null)
                {
                    kCard.SetCardGuid(nGuid, 0);
                    if (m_bShowAbility && kCard.m_kUISmallCard != null)
                    {
                        kCard.m_kUISmallCard.m_kLabZhanliNum.text = GetShownAbility(nGuid).ToString();
                    }
                }
                UIEventListener.Get(kItem).onClick += OnItemClick;
                m_kItems.Add(kItem);
            }
            UIGrid kGrid = m_kGrid.GetComponent<UIGrid>();
            if (kGrid != null)
            {
                kGrid.Reposition();
            }
        }

        if (m_kEmptyNotice != null)
        {
            m_kEmptyNotice.SetActive(m_kCardList.Count == 0);
        }
        RefreshSelected();
    }

    /// <summary>
    /// A sort type other than none groups the list by quality, country or troop type, the
    /// generator's order kept inside each group.
    /// </summary>
    private void SortBySelectType(List<int> kList)
    {
        if (m_eSortType == ESelectSortType.SST_None)
        {
            return;
        }
        List<int> kOrder = new List<int>(kList);
        kList.Sort(delegate(int a, int b)
        {
            int nKeyA = GetSortKey(a);
            int nKeyB = GetSortKey(b);
            if (nKeyA != nKeyB)
            {
                return (m_eSortType == ESelectSortType.SST_Quality) ? nKeyB.CompareTo(nKeyA) : nKeyA.CompareTo(nKeyB);
            }
            return kOrder.IndexOf(a).CompareTo(kOrder.IndexOf(b));
        });
    }

    private int GetSortKey(int nGuid)
    {
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (kCard == null)
        {
            return 0;
        }
        switch (m_eSortType)
        {
            case ESelectSortType.SST_Quality:
                return kCard.Quality();
            case ESelectSortType.SST_Country:
                return kCard.Country();
            case ESelectSortType.SST_Militype:
                return (int)kCard.Militype();
            default:
                return 0;
        }
    }

    /// <summary>
    /// A follower pick shows the bonus the card would give its commander; otherwise the card's own
    /// ability of the asked type (morale or awakening for a troop leader picked by those filters),
    /// its power by default.
    /// </summary>
    private int GetShownAbility(int nGuid)
    {
        ECardAbility eAbility = ECardAbility.CA_Zhanli;
        if (m_kCardData != null && m_kCardData.eType == ECardAbility.CA_None)
        {
            if (m_kCardData.nFilterType == BuduiFilterType.E_MORAL)
            {
                eAbility = ECardAbility.CA_Morale;
            }
            else if (m_kCardData.nFilterType == BuduiFilterType.E_JUEXING)
            {
                eAbility = ECardAbility.CA_JueXing;
            }
        }
        else if (m_kCardData != null)
        {
            eAbility = m_kCardData.eType;
            if (m_kCardData.commonderid > 0 && eAbility != ECardAbility.CA_JueXing)
            {
                return Singleton<SYSCardSystem>.Instance().GetRetinueBonusByGuid(nGuid, eAbility)
                    + Singleton<SYSCardSystem>.Instance().GetCoopBonusByGuid(m_kCardData.commonderid, nGuid, eAbility);
            }
        }
        return Singleton<SYSCardSystem>.Instance().GetSingleCardAbility(nGuid, eAbility);
    }

    private void OnItemClick(GameObject kGo)
    {
        int nIndex = m_kItems.IndexOf(kGo);
        if (nIndex < 0 || nIndex >= m_kCardList.Count)
        {
            return;
        }
        int nGuid = m_kCardList[nIndex];

        if (m_kSelected.Contains(nGuid))
        {
            m_kSelected.Remove(nGuid);
        }
        else if (m_eSelectMode == ESelectMode.SM_Single)
        {
            m_kSelected.Clear();
            m_kSelected.Add(nGuid);
        }
        else if (m_nMaxCount > 0 && m_kSelected.Count >= m_nMaxCount)
        {
            if (m_strMaxNotice != string.Empty)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(m_strMaxNotice);
            }
            return;
        }
        else
        {
            m_kSelected.Add(nGuid);
        }
        RefreshSelected();
    }

    private void RefreshSelected()
    {
        for (int i = 0; i < m_kItems.Count && i < m_kCardList.Count; ++i)
        {
            Transform kMark = m_kItems[i].transform.Find("Selected");
            if (kMark != null)
            {
                kMark.gameObject.SetActive(m_kSelected.Contains(m_kCardList[i]));
            }
        }
        if (m_kLabCount != null)
        {
            m_kLabCount.text = (m_nMaxCount > 0) ? string.Format("{0}/{1}", m_kSelected.Count, m_nMaxCount) : m_kSelected.Count.ToString();
        }
    }

    private void OnConfirm(GameObject kGo)
    {
        m_bAnswered = true;
        if (m_eventOnCardSelect != null)
        {
            m_eventOnCardSelect(new List<int>(m_kSelected));
        }
        Destroy(gameObject);
    }

    private void OnClose(GameObject kGo)
    {
        m_bAnswered = true;
        if (m_eventOnCardSelectCancel != null)
        {
            m_eventOnCardSelectCancel(new List<int>(m_kOpenSelected));
        }
        Destroy(gameObject);
    }
}
