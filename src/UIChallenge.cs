/*
 * Runs the challenge screen: four nation buttons pick a nation, and two scrolling grids list that
 * nation's JueXing and DuoTian cards as UIChallengeBaseItem tiles. Start wires the buttons and
 * builds a fixed pool of tiles once in InitUI. RefreshBaseUI then fills the pool, and it runs
 * again on each button click. A clicked tile calls ShowLevelPanel through SendMessageUpwards,
 * which swaps the base panel for the level panel. OnTitleReturn swaps back or closes the screen.
 * m_nCountryType is the shared state and stays between 1 and 4 after Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIChallenge : MonoBehaviour
{
    public GameObject[] m_kButton;
    public GameObject[] m_kButtonBg;
    public GameObject[] m_kBtnIcon;
    public GameObject m_kJueXingGrid;
    public GameObject m_kDuoTianGrid;
    public GameObject m_kItem;
    public GameObject m_kAnchor;
    public GameObject m_kLevelPanel;
    public GameObject m_kBasePanel;
    public UIDraggablePanel m_kJueXingDraggablePanel;
    public UIDraggablePanel m_kDuoTianDraggablePanel;
    /// <summary>
    /// Selected nation, 1 to 4 for buttons 0 to 3. It is cast to ENation for the card queries, and
    /// minus one it is the index of the highlighted button background.
    /// </summary>
    public int m_nCountryType;
    private SYSActivityChallenge kActChallenge;
    /// <summary>
    /// Tile pool sizes are the system maximum plus one, so a full card list still leaves a slot for
    /// the trailing placeholder tile.
    /// </summary>
    private int m_nMaxJueXingCount;
    private int m_nMaxDuoTianCount;
    public SpringPanel m_kSpringJueXing;
    public SpringPanel m_kSpringDuoTian;
    private bool m_bCloseUIImmediate;
    private List<UIChallengeBaseItem> m_kJueXingList = new List<UIChallengeBaseItem>();
    private List<UIChallengeBaseItem> m_kDuoTianList = new List<UIChallengeBaseItem>();

    void Awake()
    {
        GameObject kTitle = UIManager.GetTitleUI();
        UIManager.AddChild(m_kAnchor, kTitle);
        kTitle.transform.localPosition = new Vector3(0f, 285.2761f, -11f);
        kTitle.GetComponent<UITitle>().SetTitleType(1);
        // The handler is removed in OnDestroy with a new delegate for the same method and target,
        // which matches because delegates compare by target and method.
        MessageHelper.AddListener(MessageName.MN_CompoundSucess, new MessageHandler(OnTitleReturn));
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_CompoundSucess, new MessageHandler(OnTitleReturn));
    }

    void Start()
    {
        for (int i = 0; i < 4; i++)
        {
            UIEventListener.Get(m_kButton[i]).onClick += OnChangeType;
        }
        m_nCountryType = 1;
        InitUI();
        RefreshBaseUI();

        // Looks for the first open activity of type 16, keeps it and lights the nation icons. A
        // row with no activity object ends Start without checking later rows.
        foreach (var pair in CSVActivity.Instance().m_kItems)
        {
            CSVActivity.Item kActivityItem = pair.Value;
            SYSAcivityBase kActivity = Singleton<SYSActivitySystem>.Instance().GetAcivity(kActivityItem.id);
            if (kActivity == null)
            {
                return;
            }
            if (kActivityItem.nType == 16 && kActivity.IsOpen())
            {
                kActChallenge = Singleton<SYSActivitySystem>.Instance().GetAcivity(kActivityItem.id) as SYSActivityChallenge;
                ShowActivityIcon();
                break;
            }
        }
    }

    private void InitUI()
    {
        m_nMaxJueXingCount = Singleton<SYSChallengeSystem>.Instance().GetMaxJueXingCount() + 1;
        m_nMaxDuoTianCount = Singleton<SYSChallengeSystem>.Instance().GetMaxDuoTianCount() + 1;
        m_kItem.SetActive(false);

        // Each tile is cloned from the hidden m_kItem template and bound to its grid's draggable
        // panel, so dragging a tile scrolls that grid. If a clone or its component is missing,
        // creation stops and the list stays shorter.
        for (int i = 0; i < m_nMaxJueXingCount; i++)
        {
            GameObject kGo = NGUITools.AddChild(m_kJueXingGrid.gameObject, m_kItem);
            if (kGo == null)
            {
                return;
            }
            UIChallengeBaseItem kItem = kGo.GetComponent<UIChallengeBaseItem>();
            if (kItem == null)
            {
                return;
            }
            kItem.GetComponent<UIDragPanelContents>().draggablePanel = m_kJueXingDraggablePanel;
            m_kJueXingList.Add(kItem);
        }

        for (int i = 0; i < m_nMaxDuoTianCount; i++)
        {
            GameObject kGo = NGUITools.AddChild(m_kDuoTianGrid.gameObject, m_kItem);
            if (kGo == null)
            {
                return;
            }
            UIChallengeBaseItem kItem = kGo.GetComponent<UIChallengeBaseItem>();
            if (kItem == null)
            {
                return;
            }
            kItem.GetComponent<UIDragPanelContents>().draggablePanel = m_kDuoTianDraggablePanel;
            m_kDuoTianList.Add(kItem);
        }
    }

    void OnChangeType(GameObject kGo)
    {
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_OPEN_UI, "charCreateScene/cardFlyIn", false, 1f, null);
        if (!Singleton<SYSChallengeSystem>.Instance().bInitItem)
        {
            Singleton<SYSChallengeSystem>.Instance().SetInitItemFlag(true);
        }

        // A sender that matches no button leaves the current nation unchanged.
        if (kGo == m_kButton[0])
            m_nCountryType = 1;
        if (kGo == m_kButton[1])
            m_nCountryType = 2;
        if (kGo == m_kButton[2])
            m_nCountryType = 3;
        if (kGo == m_kButton[3])
            m_nCountryType = 4;

        RefreshBaseUI();
    }

    void Update()
    {

    }

    private void RefreshBaseUI()
    {
        InitButton();
        m_kButtonBg[m_nCountryType - 1].SetActive(true);

        // All tiles are hidden first, and SetCardID turns each tile it fills back on. For example,
        // a nation with three JueXing cards fills tiles 0 to 2, gives tile 3 ID 0 as the
        // placeholder, and leaves the rest hidden.
        for (int i = 0; i < m_kJueXingList.Count; i++)
        {
            m_kJueXingList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < m_kDuoTianList.Count; i++)
        {
            m_kDuoTianList[i].gameObject.SetActive(false);
        }

        List<int> kJueXingCards = Singleton<SYSChallengeSystem>.Instance().GetJueXingCardListByCountry((ENation)m_nCountryType);
        List<int> kDuoTianCards = Singleton<SYSChallengeSystem>.Instance().GetDuoTianCardListByCountry((ENation)m_nCountryType);

        for (int i = 0; i < kJueXingCards.Count; i++)
        {
            m_kJueXingList[i].SetCardID(kJueXingCards[i]);
        }
        // The tile right after the last card gets ID 0. This index depends on the pool being one
        // larger than the card list.
        m_kJueXingList[kJueXingCards.Count].SetCardID(0);
        m_kJueXingGrid.GetComponent<UIGrid>().repositionNow = true;

        for (int i = 0; i < kDuoTianCards.Count; i++)
        {
            m_kDuoTianList[i].SetCardID(kDuoTianCards[i]);
        }
        m_kDuoTianList[kDuoTianCards.Count].SetCardID(0);
        m_kDuoTianList[kDuoTianCards.Count].gameObject.SetActive(true);
        m_kDuoTianGrid.GetComponent<UIGrid>().repositionNow = true;

        // Zeroing both spring targets and enabling the springs scrolls each grid back to its start
        // after a nation change.
        m_kSpringJueXing.target.x = 0f;
        m_kSpringJueXing.enabled = true;
        m_kSpringDuoTian.target.x = 0f;
        m_kSpringDuoTian.enabled = true;
    }

    private void InitButton()
    {
        for (int i = 0; i < 4; i++)
        {
            m_kButtonBg[i].SetActive(false);
        }
    }

    private int GetCountry(int nType)
    {
        int nCountry = 0;
        switch (nType)
        {
            case 0:
                nCountry = 1;
                break;
            case 1:
                nCountry = 2;
                break;
            case 2:
                nCountry = 3;
                break;
            case 3:
                nCountry = 4;
                break;
        }
        return nCountry;
    }

    /// <summary>
    /// An immediate-close style set through SetUICloseStyle closes the screen at once. Otherwise a
    /// visible level panel is swapped back for the base panel and its remote card hidden; the
    /// screen closes only when the base panel is showing.
    /// </summary>
    void OnTitleReturn()
    {
        if (m_bCloseUIImmediate)
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_BOSS_CHALLENGE);
            return;
        }

        if (m_kLevelPanel.activeSelf)
        {
            m_kBasePanel.SetActive(true);
            m_kLevelPanel.SetActive(false);
            m_kLevelPanel.GetComponent<UIChallengeLevel>().DeleteRemoteCard();
        }
        else
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_BOSS_CHALLENGE);
        }
    }

    private float GetJueXingPosition(int nCountry)
    {
        return 140f;
    }

    private float GetDuoTianPosition(int nCountry)
    {
        return 140f;
    }

    /// <summary>
    /// Called from a clicked tile through SendMessageUpwards, with that tile's card ID.
    /// </summary>
    public void ShowLevelPanel(int nId)
    {
        m_kBasePanel.SetActive(false);
        m_kLevelPanel.SetActive(true);
        m_kLevelPanel.GetComponent<UIChallengeLevel>().ShowCard(nId);
    }

    /// <summary>
    /// Each activity state from 1 to 4 that is in the list shows the icon at index state minus one.
    /// Icons are only turned on here, never off.
    /// </summary>
    public void ShowActivityIcon()
    {
        List<int> kStates = kActChallenge.GetActivityState();
        if (kStates.Contains(1))
            m_kBtnIcon[0].SetActive(true);
        if (kStates.Contains(2))
            m_kBtnIcon[1].SetActive(true);
        if (kStates.Contains(3))
            m_kBtnIcon[2].SetActive(true);
        if (kStates.Contains(4))
            m_kBtnIcon[3].SetActive(true);
    }

    public void SetUICloseStyle(bool bCloseUIImmediate)
    {
        m_bCloseUIImmediate = bCloseUIImmediate;
    }

    public enum ECountryType
    {
        ECT_None = 0,
        ECT_Wei = 1,
        ECT_Shu = 2,
        ECT_WU = 3,
        ECT_QUN = 4,
    }
}
