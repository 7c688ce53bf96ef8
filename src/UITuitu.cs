/*
 * Shows one chapter page of a level map and that chapter's star reward bar. UITuitu reads the
 * highest opened level, picks the chapter page, clones twelve UITuituItem nodes from a template
 * and fills each one from a CSVLevel row, placing it on a 7 by 3 grid of positions. Reward rows
 * from CSVTuituReward are grouped into id ranges per map and turned into boxes along the bar. A
 * node click broadcasts MN_UITuituItemSelected; the controller stores the id and broadcasts
 * MN_SetSelectedLevelItem back, and every node updates its highlight and current-level flag.
 * Update polls data version flags to refresh the bar, react to claimed rewards and show repeat
 * battle results.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

/// <summary>
/// One level node on the map page: the controller writes it through SetData, and the node answers
/// the selection broadcast by swapping its button texture.
/// </summary>
public class UITuituItem : MonoBehaviour 
{
    #region public member 
    private const int ms_nMaxStars = 5;
    public UILabel m_kLevelName;
    public GameObject m_kLevelBtn;
    public UITexture m_kLevelBtnBG;
    public GameObject m_kLevelCityBtn;
    public UITexture m_kLevelCityBtnBG;
    public GameObject m_kLineRight;
    public GameObject m_kLineBottom;
    public GameObject m_kLineLeft;
    public GameObject m_kLIneTop;
    /// <summary>
    /// SetData indexes slots 0 to 4, so the array assigned in the inspector needs all five entries.
    /// </summary>
    public UISprite[] m_kStars = new UISprite[ms_nMaxStars];
    public UISprite m_kCurlevelFlag;

    #endregion

    #region private member 
    /// <summary>
    /// Level id as given by SetData, which the controller passes as the CSV id including the type
    /// offset of 1000 per type; click broadcasts and highlight checks compare against it.
    /// </summary>
    private int m_nIndex;
	private bool m_bOpened = false;
	private bool m_bCity = false;
    private int m_iType = 0;
    #endregion

	// Use this for initialization
	void Awake () 
	{
        MessageHelper.AddListener<int, int>(MessageName.MN_SetSelectedLevelItem, OnMSGSetSelectedLevelItem);
	}

    // Use this for initialization
    void Start ()
    {
        // Both buttons share one handler; only one of them is shown at a time, chosen by the city
        // flag in SetData.
        UIEventListener.Get(m_kLevelBtn).onClick += OnBtnClick;
        UIEventListener.Get(m_kLevelCityBtn).onClick += OnBtnClick;        
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener<int, int>(MessageName.MN_SetSelectedLevelItem, OnMSGSetSelectedLevelItem);
    }

    // Update is called once per frame
    void Update () 
    {

    }

    /// <summary>
    /// Stores the fields first, so even a locked node keeps its id and flags; a locked node is then
    /// hidden and the rest of the setup is skipped. nLinkType is a bit mask: each ELinkType bit
    /// that is set turns on the connector line on that side.
    /// </summary>
    public void SetData(int nIndex, bool bOpen, bool bCity, int nLinkType, int nStars, string strLevelName,int iType)
    {
        m_nIndex = nIndex;
        m_bOpened = bOpen;
        m_bCity = bCity;
        m_iType = iType;
        if(bOpen == false)
        {
            gameObject.SetActive(false);
            return;
        }
        m_kLevelBtn.SetActive(!bCity);
        m_kLevelCityBtn.SetActive(bCity == true);

        if((nLinkType & (int)ELinkType.ELT_TOP) != 0)
        {
            m_kLIneTop.SetActive(true);
        }
        else
        {
            m_kLIneTop.SetActive(false);
        }

        if ((nLinkType & (int)ELinkType.ELT_BOTTOM) != 0)
        {
            m_kLineBottom.SetActive(true);
        }
        else
        {
            m_kLineBottom.SetActive(false);
        }

        if ((nLinkType & (int)ELinkType.ELT_LEFT) != 0)
        {
            m_kLineLeft.SetActive(true);
        }
        else
        {
            m_kLineLeft.SetActive(false);
        }
        if ((nLinkType & (int)ELinkType.ELT_RIGHT) != 0)
        {
            m_kLineRight.SetActive(true);
        }
        else
        {
            m_kLineRight.SetActive(false);
        }
        m_kLevelName.text = strLevelName;
        // Both branches reset the backgrounds to the 02 textures, which the selection handler uses
        // as the unselected look.
        if (m_iType == 0)
        {
            RenderUtility.LoadUITexture(
               m_kLevelBtnBG,
               "UI/Tuitu/icon_btn02_tex",
               RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            RenderUtility.LoadUITexture(
            m_kLevelCityBtnBG,
            "UI/Tuitu/icon_city02_tex",
            RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }
        else
        {
               RenderUtility.LoadUITexture(
               m_kLevelBtnBG,
               "UI/Tuitu/icon_btn02_tex",
               RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
               RenderUtility.LoadUITexture(
               m_kLevelCityBtnBG,
               "UI/Tuitu/icon_city02_tex",
               RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }
        // Shows the first nStars stars: nStars 3 shows slots 0 to 2 and hides 3 and 4; values
        // above 5 show all five, and zero or negative values show none.
        for (int i = 0; i < ms_nMaxStars; ++i)
        {
            if(i < nStars)
            {
                m_kStars[i].gameObject.SetActive(true);
            }
            else
            {
                m_kStars[i].gameObject.SetActive(false);
            }
        }
	}

    public int GetIndex()
    {
        return m_nIndex;
    }

    private void OnBtnClick(GameObject kGo)
    {
        // The controller's listener stores this id as the selection and rebroadcasts it to every
        // node.
        MessageHelper.Broadcast<int>(MessageName.MN_UITuituItemSelected, m_nIndex);
    }

    /// <summary>
    /// Swaps to the 01 texture when this node is the selection and back to the 02 texture
    /// otherwise, on whichever of the city or plain background SetData showed. Locked nodes return
    /// first, so their textures and flag stay as they were.
    /// </summary>
    private void OnMSGSetSelectedLevelItem(int nCurSelectedLevel, int nCurTaskLevel)
    {
        // level is not opened ( locked )
        if (!m_bOpened) return;

        // try to set selected
        if (nCurSelectedLevel == m_nIndex)
        {
            if (m_bCity)
            {
                RenderUtility.LoadUITexture(
                m_kLevelCityBtnBG,
                "UI/Tuitu/icon_city01_tex",
                RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            }
            else
            {
                RenderUtility.LoadUITexture(
               m_kLevelBtnBG,
               "UI/Tuitu/icon_btn01_tex",
               RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            }
        }
        // try to unset select
        else
        {
            if (m_bCity)
            {
                RenderUtility.LoadUITexture(
               m_kLevelCityBtnBG,
               "UI/Tuitu/icon_city02_tex",
               RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            }
            else
            {
                RenderUtility.LoadUITexture(
               m_kLevelBtnBG,
               "UI/Tuitu/icon_btn02_tex",
               RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            }
         }
        
        // Independent of the selection: the flag marks the node whose id equals the current task
        // level.
        if (nCurTaskLevel == m_nIndex)
        {
            m_kCurlevelFlag.gameObject.SetActive(true);
        }
        else
        {
            m_kCurlevelFlag.gameObject.SetActive(false);
        }
    }

}

/// <summary>
/// Controller for one page of twelve levels plus the chapter's star reward bar; each page is a
/// chapter, and m_nType selects the level set by offsetting every id by 1000 per type.
/// </summary>
public class UITuitu : MonoBehaviour 
{
    private const int ms_nLevelsPerPage = 12;
    /// <summary>
    /// Star total that fills the bar (twelve levels times five stars); a reward limit above it
    /// stops the bar from being built further.
    /// </summary>
    private const int ms_nTotalChapterStar = 60;
    /// <summary>
    /// Id gap between level types: page ids are chapter * 12 + type * 1000, so type 1 ids start at
    /// 1000.
    /// </summary>
    private const int ms_nTaskTypeIDInterval = 1000;
    public static int ms_MaxWeaponCount = 4;

    private const float IconCenterOffset = 3f;

    private int m_nType = 0;

    public GameObject m_kItemLevel;
    public GameObject m_kItemProgressBox;
    public GameObject m_kItemReward;
    public GameObject m_kRootPanel;
    public GameObject m_btnPrePage;
    public GameObject m_btnNextPage;
    public GameObject m_kBtnOK;
    public GameObject m_kProgressBar;
    public GameObject m_kBackGroundBar;
    public GameObject m_kLabelPrompt;
    public GameObject m_kLabelNeedStarNum;
    public UILabel m_kChapterID;
    public UILabel m_kChapterName;
    public UISprite m_kSprLabBG;
    public GameObject m_kFlower;

    private int m_nCurChapter = 0;
    private int m_nMaxIndex = 0;
    private int m_nCurTotalStars = 0;
    /// <summary>
    /// Stays -1 until caculateCurrentFlag or a click sets it; it holds a level id including the
    /// type offset.
    /// </summary>
    private int m_nCurSelectedLevel = -1;
    private int m_nCurTaskLevel = -1;
    private int m_nMaxOpenedChapters = 0;
    private UITuituItem[] m_kLevelItems = new UITuituItem[ms_nLevelsPerPage];
    /// <summary>
    /// Box objects and their reward rows, both keyed by position 0, 1, 2... along the bar;
    /// InitProgressBar fills them together and ClearProgressBar empties them together.
    /// </summary>
    private Dictionary<int, GameObject> m_kDictProgressBtn = new Dictionary<int, GameObject>();
    private Dictionary<int, CSVTuituReward.Item> m_kDictItemContent = new Dictionary<int, CSVTuituReward.Item>();
    private int m_nDirtyFlag = -1;
    private Vector3[] m_kDummies = new Vector3[7 * 3]; // 由于目前是最多3行, 所以3倍

    /// <summary>
    /// Maps a reward nMapId to the inclusive id range of its rows; rebuilt on every
    /// InitProgressBar.
    /// </summary>
    private Dictionary<int, mapRange> m_kDictRewardMap = new Dictionary<int, mapRange>();
    /// <summary>
    /// Range for the page shown; TryGetValue leaves it null when the page has no rewards, and later
    /// methods stop on null.
    /// </summary>
    private mapRange curMapRange;

    /// <summary>
    /// Last seen version of the battle result data; a change makes Update show the repeat result
    /// window.
    /// </summary>
    private int m_nRepeatBattleDirtyFlag;

    private class mapRange
    {
        public int start;
        public int end;
    }

	// Use this for initialization
	void Awake () 
	{

	}

    // Use this for initialization
    void Start ()
    {
		UIEventListener.Get(m_btnPrePage).onClick += OnBtnPrePage;
		UIEventListener.Get(m_btnNextPage).onClick += OnBtnNextPage;
        UIEventListener.Get(m_kBtnOK).onClick += onLevelSelected;
        

        MessageHelper.AddListener<int>(MessageName.MN_UITuituItemSelected, OnMSGLevelItemSelected);
        m_nCurTotalStars = 0;

        // Example: a max opened index of 25 gives floor(25 / 12) = 2, so the page opens on chapter
        // 2, the furthest one unlocked.
        m_nMaxIndex = PlayerData.Instance().GetMaxOpenedIndex(m_nType);
        m_nMaxOpenedChapters = Mathf.FloorToInt((float)m_nMaxIndex / (float)ms_nLevelsPerPage);
        m_nCurChapter = m_nMaxOpenedChapters;

        // Positions must exist before SetType, which places each node from this table.
        initDummyPos();

        // 标题
        Singleton<UIManager>.Instance().AddTitleToPanel(m_kRootPanel, 0, false);

        // Builds the whole page; m_nCurChapter must already be set above because the page ids are
        // derived from it.
        SetType(m_nType);

        // UIRepeatResult 
        m_nRepeatBattleDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_BattleResultAsset);

    }

    private bool m_bClose = true;

    /// <summary>
    /// Closes only when m_bClose is true, then sets it back to true, so a caller that sets it to
    /// false suppresses exactly one close.
    /// </summary>
    private void OnTitleReturn()
    {
        Debug.Log("close");
        if (m_bClose)
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_TUITU);
        }
        m_bClose = true;
    }

    private void OnReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_TUITU);
    }

	// Update is called once per frame
	void Update () 
	{
        // The progress bar is rebuilt only when the reward data version changes. Setting
        // m_nDirtyFlag to -1 elsewhere forces a refresh on the next frame.
        if (m_nDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TuituReward))
        {
            UpdateProgressBar();
            m_nDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TuituReward);
        }

        // Only the latest changed id and status are read before the flag is cleared;
        // ChangedStatusUpdate reacts only to a claimed reward on the current page.
        if (Singleton<SYSLevelSystem>.Instance().GetDirtyFlag())
        {
            int id = Singleton<SYSLevelSystem>.Instance().GetLatestChangedID();
            int status = Singleton<SYSLevelSystem>.Instance().GetLatestChangedStatus();

            ChangedStatusUpdate(id, status);
            Singleton<SYSLevelSystem>.Instance().ResetDirtyFlag();
        }

        //refresh repeat result prefab
        if (m_nRepeatBattleDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_BattleResultAsset))
        {
            // If the window has no UIRepeatResult, the return comes before the stored flag is
            // updated, so the check and ShowRepeatResult run again next frame.
            GameObject go = Singleton<UIManager>.Instance().ShowRepeatResult();
            UIRepeatResult ust = go.GetComponent<UIRepeatResult>();
            if (ust == null)
                return;

            RepeatBattleResultList rst = PlayerData.Instance().GetDataObject<RepeatBattleResultList>(DataTypeIndex.DTI_BattleResultAsset);
            ust.SetData(Singleton<SYSRepeat>.Instance().GetRepeatResultData(rst.kResult));

            m_nRepeatBattleDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_BattleResultAsset);
        }
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener<int>(MessageName.MN_UITuituItemSelected, OnMSGLevelItemSelected);
    }

    /// <summary>
    /// Fills the 7 by 3 grid of node positions at index y * 7 + x, 108 units apart and at z -5.
    /// Example: index 9 is row 1, column 2, giving (-355.69 + 216, 173.35 - 108) = (-139.69, 65.35,
    /// -5).
    /// </summary>
    void initDummyPos()
    {
        Vector2 vStart = new Vector2(-355.69f, 173.35f); // 暂定

        Vector2 vSpace = new Vector2(108, 108);

        for (int y = 0; y < 3; ++y)
        {
            for (int x = 0; x < 7; ++x)
            {
                m_kDummies[y * 7 + x] = new Vector3(vStart.x + x * vSpace.x, vStart.y - y * vSpace.y, -5);
            }
        }
    }


    /// <summary>
    /// Order matters: the nodes must exist before they are filled, and the selection must be
    /// computed before it is broadcast. The old bar must be cleared before the new one is built,
    /// because the dictionaries use Add with keys from 0, which throws on a repeated key.
    /// </summary>
    public void SetType(int nType)
    {
        m_nType = nType;
        cloneItems();

        caculateCurrentFlag();
        SetLevelTypePressent();
        SetChapterLevelsFromCSV();
        setSelectedLevelIcon();

        ClearProgressBar();
        InitProgressBar();
        m_nDirtyFlag = -1;
    }

    // 4, 克隆Level, 启用显示, 保证12 个始终存在
    void cloneItems()
    {
        // Fills only empty slots with clones of the template under its parent, so a second call
        // adds nothing. The template is destroyed afterwards, so only the twelve clones remain.
        for (int i = 0; i < ms_nLevelsPerPage; i++)
        {
            if (m_kLevelItems[i] != null)
                continue;
            GameObject go = NGUITools.AddChild(m_kItemLevel.transform.parent.gameObject, m_kItemLevel);
            m_kLevelItems[i] = go.GetComponent<UITuituItem>();
        }

        Destroy(m_kItemLevel);
    }


    /// <summary>
    /// Type 0 takes the level named by the current story task if that task's next NPC is a level;
    /// otherwise both fields keep their earlier values. Type 1 selects the highest opened level:
    /// with max index 25, the selection is 1025 and the task level is 25.
    /// </summary>
    void caculateCurrentFlag()
    {
        if (m_nType == 0)
        {
            int nCurrentTaskIndex = Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex();
            CSVStory.Item storyItem = CSVStory.Instance().GetItem(nCurrentTaskIndex);

            if (storyItem == null)
                return;

            CSVNPC.Item npcItem = CSVNPC.Instance().GetItem(storyItem.nNextNPCID);

            if (npcItem != null && npcItem.iType == (int)ENPCProperty.NT_Level)
            {
                m_nCurTaskLevel = storyItem.nNextValue;
                m_nCurSelectedLevel = m_nCurTaskLevel;
            }
        }
        else if (m_nType == 1)
        {
            m_nCurSelectedLevel = m_nMaxIndex + m_nType * ms_nTaskTypeIDInterval;
            m_nCurTaskLevel = m_nMaxIndex;
        }
        else
        {
            Debug.LogError("Illege EGuanQiaType type: m_nType= " + m_nType + " .");
        }
    }

    void SetLevelTypePressent()
    {
        UISlicedSprite kBtnOKSprite = m_kBtnOK.GetComponentInChildren<UISlicedSprite>();

        if (kBtnOKSprite == null)
            return;

        UISlicedSprite kBtnLeft = m_btnPrePage.GetComponentInChildren<UISlicedSprite>();

        if (kBtnLeft == null)
            return;

        UISlicedSprite kBtnRight = m_btnNextPage.GetComponentInChildren<UISlicedSprite>();

        if (kBtnRight == null)
            return;
    }

    /// <summary>
    /// Fills the twelve nodes of the current page; chapter 2 of type 1 gives ids 1024 to 1035. A
    /// slot whose id has no CSVLevel row is hidden and the loop moves on. A node opens when its
    /// index without the type offset is at most m_nMaxIndex: with max index 25 on chapter 2, only
    /// slots 0 and 1 (indexes 24 and 25) open.
    /// </summary>
    private void SetChapterLevelsFromCSV()
    {
        // level begin id
        int nStartID = m_nCurChapter * ms_nLevelsPerPage + m_nType * ms_nTaskTypeIDInterval;

        bool bIsLevelValid = true;  // 是否是有效的关卡, 有效的关卡顺序排列

        m_nCurTotalStars = 0;
        for (int i = 0; i < ms_nLevelsPerPage; i++)
        {
            // id is so specify
            int id = i + nStartID;
            // 取出具体关卡数据
            CSVLevel.Item levelCSV = CSVLevel.Instance().GetItem(id);

            if (levelCSV == null || !bIsLevelValid)
            {
                m_kLevelItems[i].gameObject.SetActive(false);
                continue;
            }

            m_kLevelItems[i].gameObject.SetActive(true);
            bool bIsOpened = false;


            if(i + m_nCurChapter * ms_nLevelsPerPage <= m_nMaxIndex)
            {
                bIsOpened = true;
            }

            //  根据dummy设置具体的位置
            m_kLevelItems[i].gameObject.transform.localPosition = m_kDummies[levelCSV.nIconDummyIndex];

            // This holds the star count of the level's section. The node shows it, and it adds
            // into the page total used by the progress bar; rows for locked levels are counted
            // too.
            int levelIndex = PlayerData.Instance().GetLevelStar(levelCSV.nSectionID, m_nType);

            m_kLevelItems[i].SetData
            (
                id,
                bIsOpened,
                levelCSV.isCity == 1,
                levelCSV.nLinkType,
                levelIndex,
                levelCSV.strSectionName,
                m_nType
            );

            m_nCurTotalStars += levelIndex;
        }

        setChapterInfo();
    }

    /// <summary>
    /// Needs a CSVLevel row at the page's first id, since that row's fields are read without a null
    /// check.
    /// </summary>
    private void setChapterInfo()
    {
        int nStartID = m_nCurChapter * ms_nLevelsPerPage + m_nType * ms_nTaskTypeIDInterval;
        CSVLevel.Item levelCSV = CSVLevel.Instance().GetItem(nStartID);
        m_kChapterID.text = levelCSV.strChapterID;
        m_kChapterName.text = levelCSV.strChaperName;
    }

    /// <summary>
    /// The reward icons are children of the box objects and go with them; the templates are not in
    /// the dictionary and survive.
    /// </summary>
    private void ClearProgressBar()
    {
        // clear progress bar
        foreach (KeyValuePair<int, GameObject> pair in m_kDictProgressBtn)
        {
            Destroy(pair.Value);
        }

        m_kDictRewardMap.Clear();
        m_kDictProgressBtn.Clear();
        m_kDictItemContent.Clear();
    }

    /// <summary>
    /// Builds one box per reward row in the page's range, keyed 0, 1, 2... in id order. The
    /// templates are switched on while cloning so the clones start active, then switched off again.
    /// The map key is the ETuituType value plus the chapter number.
    /// </summary>
    void InitProgressBar()
    {   
        initCSVMap();

        m_kItemProgressBox.SetActive(true);
        m_kItemReward.SetActive(true);

        int iType = -1;
        if (m_nType == 0)
            iType = (int)ETuituType.ETT_NORMAL;
        else if (m_nType == 1)
            iType = (int)ETuituType.ETT_ELITE;
        else
            Debug.LogError("Error type: " + m_nType);

        if (!m_kDictRewardMap.TryGetValue(iType + m_nCurChapter, out curMapRange))
            return;

        int start = curMapRange.start;

        UISlider pBar = m_kProgressBar.GetComponent<UISlider>();

        CSVTuituReward.Item item;

        int i = 0;
        // Runs for every id from start to end inclusive. For range 13..16, the body runs for 13,
        // the test 13 < 16 passes and start becomes 14; after the body runs for 16, the test
        // fails. A missing row or a limit above 60 also ends the loop.
        do
        {
            item = CSVTuituReward.Instance().GetItem(start);

            if (item == null)
                break;

            if(item.nLimit > ms_nTotalChapterStar)
            {
                Debug.LogError("CSVTuituReward nLimit error, id =" + item.id);
                break;
            }

            m_kDictItemContent.Add(i, item);

            GameObject goBtn = NGUITools.AddChild(m_kProgressBar, m_kItemProgressBox);

            // setting box position
            
            Vector3 vPos;

            if (pBar != null)
            {
                vPos = goBtn.transform.localPosition;
                // Places the box along a 735-unit bar in proportion to its star limit, shifted
                // left by the icon offset: a limit of 30 gives background x + 367.5 - 3.
                vPos.x = m_kBackGroundBar.transform.localPosition.x + 735.0f * item.nLimit / ms_nTotalChapterStar - IconCenterOffset;
                vPos.y = m_kItemProgressBox.transform.localPosition.y;
                goBtn.transform.localPosition = vPos;
            }

            // register event
            UIButtonArrayItem uiItem = goBtn.GetComponent<UIButtonArrayItem>();

            if (uiItem != null)
            {
                // Passes the reward id as the button parameter, and OnProgressBarDearler, which
                // takes a reward id, as its handler.
                uiItem.SetParam(start);
                uiItem.SetDealer(OnProgressBarDearler);
            }

            // reward item
            GameObject goReward = NGUITools.AddChild(goBtn, m_kItemReward);
            UITexture tex = goReward.GetComponentInChildren<UITexture>();

            if (tex != null)
            {
				RenderUtility.LoadUITexture(tex, SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)item.nType), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT, null);
            }

            goReward.GetComponentInChildren<UILabel>().text = "x" + item.nCount;

            m_kDictProgressBtn.Add(i, goBtn);
            ++i;
        } while (start++ < curMapRange.end); // mind '++'

        m_kItemProgressBox.SetActive(false);
        m_kItemReward.SetActive(false);
    }

    /// <summary>
    /// Scans reward rows from id 1 upward until the first missing id, grouping each run of
    /// consecutive rows that share an nMapId into one range. Example: rows 1 to 3 with map 100 and
    /// rows 4 to 5 with map 101 give {100: 1..3, 101: 4..5}. A map id that reappears after a
    /// different one would be added twice, and Dictionary.Add throws on that, so each map's rows
    /// must be contiguous.
    /// </summary>
    void initCSVMap()
    {
        CSVTuituReward.Item item = null;
        int i = 1;
        int prev = -1;

        mapRange range = new mapRange();  

        while(true)
        {
            item = CSVTuituReward.Instance().GetItem(i);

            if (item == null)
            {
                // Stores the last open run, which no later row closes.
                if (prev != -1)
                    m_kDictRewardMap.Add(prev, range);
                break;
            }

            if (prev == item.nMapId)
            {
                range.end = i;
            }
            else
            {
                if (prev != -1)
                {
                    m_kDictRewardMap.Add(prev, range);
                    range = new mapRange();
                }
                prev = -1;
                range.start = i;
                range.end = i;

                prev = item.nMapId;
            }

            ++i;
        }
    }

    /// <summary>
    /// Returns null for any other reward type.
    /// </summary>
    private string GetRewardSpriteName(int nType)
    {
        switch (nType)
        {
            case (int)ERewardType.ERT_MONEY:
                return "chuizi";
            case (int)ERewardType.ERT_DIAMOND:
                return "zuanshi";
            case (int)ERewardType.ERT_SPIRIT:
                return "kahun";
        }
        return null;
    }

    /// <summary>
    /// Uses the star total counted at the last page load. Example: 27 stars gives a slider value of
    /// 27 / 60 = 0.45.
    /// </summary>
    private void UpdateProgressBar()
    {
        float fNewProgress = (float)m_nCurTotalStars / ms_nTotalChapterStar;

        UISlider pBar = m_kProgressBar.GetComponent<UISlider>();
        if (pBar != null)
        {
            pBar.sliderValue = fNewProgress;
        }

        int iIndex = GetCurProgressBtnIndex();

        CSVTuituReward.Item item = null;

        if (!m_kDictItemContent.TryGetValue(iIndex, out item))
            return;

        // Stars still needed for the next box: limits 10, 20 and 30 with 25 stars pick the third
        // box and show 5. Once every limit is met, the last box is used.
        m_kLabelNeedStarNum.GetComponent<UILabel>().text = (item.nLimit - m_nCurTotalStars).ToString();
        m_kLabelPrompt.GetComponent<UILabel>().text = m_nCurTotalStars + "/" + ms_nTotalChapterStar;

        if (curMapRange == null)
            return;

        // Walks the box positions of the range and stops at the first one that was not built, for
        // example after InitProgressBar broke off early.
        for (int i = 0; i < curMapRange.end - curMapRange.start + 1; ++i)
        {
            GameObject goBtn = null;
            CSVTuituReward.Item csv = null;
            int status = 0;

            if (!m_kDictProgressBtn.TryGetValue(i, out goBtn))
                break;

            if (!m_kDictItemContent.TryGetValue(i, out csv))
                break;

            status = Singleton<SYSLevelSystem>.Instance().GetStatusByID(csv.id);

            // set progress box
            UIButtonArrayItem btn = goBtn.GetComponent<UIButtonArrayItem>();
            if (btn == null)
            {
                // A box without UIButtonArrayItem ends the whole refresh, leaving later boxes
                // unchanged.
                return;
            }

            btn.SetParam(GetSpriteName(status));

            // Only a reached, unclaimed box plays its effect.
            if (status == (int)ELevelStatus.ELS_Reached)
            {
                btn.SetFxState(true);
            }
            else
            {
                btn.SetFxState(false);
            }
        }
    }

    /// <summary>
    /// Reached and unclaimed share the 02 box and claimed uses 01; any other status gives null.
    /// </summary>
    string GetSpriteName(int status)
    {
        switch(status)
        {
            case (int)ELevelStatus.ELS_Reached:
                return "icon_box02_tex";
            case (int)ELevelStatus.ELS_Received_No:
                return "icon_box02_tex";
            case (int)ELevelStatus.ELS_Received_Yes:
                return "icon_box01_tex";
        }

        return null;
    }

    /// <summary>
    /// Returns the position of the first box whose limit exceeds the current stars, the last
    /// position when none does, or -1 when no boxes exist. It relies on the keys running from 0 to
    /// Count - 1 without gaps, as InitProgressBar adds them.
    /// </summary>
    int GetCurProgressBtnIndex()
    {
        CSVTuituReward.Item value;
        int i = 0;

        if (m_kDictItemContent.Count == 0)
            return -1;

        while (true)
        {
            if (!m_kDictItemContent.TryGetValue(i, out value))
            {
                return m_kDictItemContent.Count - 1;
            }

            if (value.nLimit > m_nCurTotalStars)
            {
                return i;
            }

            ++i;
        }
    }

    /// <summary>
    /// Acts only when a reward is marked as received and its id lies in the current page's range.
    /// The offset from the range start is the box key: start 13 and id 15 give key 2.
    /// </summary>
    void ChangedStatusUpdate(int id, int status)
    {
        if(status != (int)ELevelStatus.ELS_Received_Yes)
            return;

        if (curMapRange == null)
            return;

        int iIndex = id - curMapRange.start;
        if (id < curMapRange.start || id > curMapRange.end)
        {
            Debug.LogError("Error id!! id: " + iIndex);
            return;
        }

        GameObject goBtn;
        if (!m_kDictProgressBtn.TryGetValue(iIndex, out goBtn))
        {
            Debug.LogError("Error iIndex: " + iIndex);
            return;
        }

        m_kFlower.transform.localPosition = new Vector3(goBtn.transform.localPosition.x, m_kFlower.transform.localPosition.y, m_kFlower.transform.localPosition.z);
        
        // After the flower is moved over the claimed box, turning it off and on restarts whatever
        // runs when it is enabled, even if it was already active.
        m_kFlower.SetActive(false);
        m_kFlower.SetActive(true);

        CSVTuituReward.Item csv;
        if (!m_kDictItemContent.TryGetValue(iIndex, out csv))
        {
            Debug.LogError("error CSV");
            return;
        }

        ShowReward(csv.nType, csv.nCount);

    }

    /// <summary>
    /// Loads the reward message prefab, sets its local y to 0.4 and passes it the reward type and
    /// count.
    /// </summary>
    void ShowReward(int type, int num)
    {
        GameObject go = (GameObject)ResourceMgr.LoadUIResources("UI/UI_REWARD_MSG_Prefab");
        Vector3 pos = go.transform.localPosition;
        pos.y = 0.4f;
        go.transform.localPosition = pos;
        UIRewardMsg rewardMsg = go.GetComponent<UIRewardMsg>();

        string title = UTF8String.GetAssetAddTitle((int)ERewardType.ERT_ASSET);
        rewardMsg.SetRewardInfo(title, type, num, 0);
    }

    private void onLevelSelected(GameObject kGo)
    {
        int nIndex = m_nCurSelectedLevel;
        Debug.Log("level " + nIndex + "selected");
        
    }

    /// <summary>
    /// The guard keeps the chapter at 0 or above. The current flags are recomputed first, so a
    /// selection made by clicking a node is replaced; then the same rebuild as SetType runs,
    /// without cloning.
    /// </summary>
    private void OnBtnPrePage(GameObject go)
    {
        if (m_nCurChapter <= 0)
            return;
        caculateCurrentFlag();
        // 取得当前 m_nCurChapter
        m_nCurChapter = Mathf.Max(0, m_nCurChapter - 1);

        SetChapterLevelsFromCSV();
        setSelectedLevelIcon();
        ClearProgressBar();
        InitProgressBar();
        m_nDirtyFlag = -1;
    }

    private void OnBtnNextPage(GameObject go)
    {
        // Pages stop at the furthest opened chapter computed in Start.
        if (m_nCurChapter >= m_nMaxOpenedChapters)
            return;
        // 取得当前 m_nCurChapter
        caculateCurrentFlag();
        m_nCurChapter = Mathf.Min(m_nMaxOpenedChapters, m_nCurChapter + 1);
        SetChapterLevelsFromCSV();
        setSelectedLevelIcon();

        ClearProgressBar();
        InitProgressBar();
        m_nDirtyFlag = -1;
    }


    /// <summary>
    /// Stores the clicked id, rebroadcasts it so every node updates its highlight, then opens the
    /// info window for it.
    /// </summary>
    private void OnMSGLevelItemSelected(int nLeveL)
    {
        m_nCurSelectedLevel = nLeveL;
        setSelectedLevelIcon();
        if (SYSInfoSystem.Instance().IsOpened((int)ESystemID.ESD_UI_TUITU_INFO_SINGLE))
        {
            ShowLevelInfo();
        }
        else
        {
            ShowLevelInfo();
        }
    }

    private void setSelectedLevelIcon()
    {
        // Every listening UITuituItem compares both values with its own id.
        MessageHelper.Broadcast<int, int>(MessageName.MN_SetSelectedLevelItem, m_nCurSelectedLevel, m_nCurTaskLevel);
    }

    /// <summary>
    /// Switches between types 0 and 1, starting from the first chapter; SetType rebuilds the page.
    /// </summary>
    private void OnBtnType(GameObject kGo)
    {
        m_nCurChapter = 0;

        if (m_nType == 0)
            m_nType = 1;
        else
            m_nType = 0;

        SetType(m_nType);
    }

    /// <summary>
    /// Sends a claim request carrying the reward id only when the box is reached and not yet
    /// claimed; any other status is ignored.
    /// </summary>
    void OnProgressBarDearler(int id)
    {
        // 向服务器申请领取
        if (Singleton<SYSLevelSystem>.Instance().GetStatusByID(id) != (int)ELevelStatus.ELS_Reached)
            return;

        GameEvent ge = new GameEvent();
        ge.intparam = new List<int>();
        ge.intparam.Add(id);
        Game.Instance().GetNetMsgSender().Send(ge, ProtocolType.CS_TUITU_REWARD_REQUEST);

        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForGameEvent((int)ProtocolType.CS_TUITU_REWARD_REQUEST);
    }

    /// <summary>
    /// Builds the info window data for the selected level from its CSVLevel row; without a row,
    /// nothing is shown.
    /// </summary>
    private void ShowLevelInfo()
    {
        LevelInfo kLevelInfo = new LevelInfo();

        kLevelInfo.m_nLevelId = m_nCurSelectedLevel;

        CSVLevel.Item csv = CSVLevel.Instance().GetItem(m_nCurSelectedLevel);

        if (csv == null)
            return;

        kLevelInfo.m_strLevelName = csv.strSectionName;

        kLevelInfo.m_strDropDesc = ConstString.UI_Tuitu_CanGet + '\n' + csv.strDropWeaponDesc;

        kLevelInfo.m_nRepeatMility = 5;

        RepeatConsumeInfo sItem = new RepeatConsumeInfo();

        kLevelInfo.m_kListConsumeInfo.Add(sItem);

        RepeatConditionInfo kCondionINfo = new RepeatConditionInfo();
        kCondionINfo.m_nRepeatTypeParam1 = 2;
        kCondionINfo.m_nRepeatTypeParam2 = m_nType;
        kCondionINfo.m_nRepeatTypeParam3 = 5;

        kLevelInfo.m_kListConditionInfo.Add(kCondionINfo); // this data will have param

        //show Reward weapon info
        for (int i = 0; i < ms_MaxWeaponCount; i++)
        {
            int nWeaponID = 0;
            // Maps slot i to the row's matching drop weapon field. Slots whose id has no
            // CSVMagicWeapon row are skipped, so the list holds between zero and four items.
            switch (i)
            {
                case 0:
                    nWeaponID = csv.nDropWeapon1;
                    break;
                case 1:
                    nWeaponID = csv.nDropWeapon2;
                    break;
                case 2:
                    nWeaponID = csv.nDropWeapon3;
                    break;
                case 3:
                    nWeaponID = csv.nDropWeapon4;
                    break;
                default:
                    break;
            }
            CSVMagicWeapon.Item itemWeapon = CSVMagicWeapon.Instance().GetItem(nWeaponID);
            if (itemWeapon == null)
                continue;

            ItemInfo kItem = new ItemInfo();
            kItem.m_strBorder = Singleton<SYSMagicWeapon>.Instance().GetQualityIcon(itemWeapon.nQuality);
            kItem.m_strIcon = "UI/Weapon/" + itemWeapon.strSprite;
            kLevelInfo.m_kListRewardItem.Add(kItem);
        }

        GameObject go = Singleton<UIManager>.Instance().ShowLevelInfoUI();


        if (go == null)
            return;
        // 修改成模态窗口后会被推图界面挡住，利用换层解决该问题
        go.transform.localPosition = gameObject.transform.localPosition + new Vector3(0, 0, -1);

        List<LevelInfo> kListLevelInfo = new List<LevelInfo>();
        kListLevelInfo.Add(kLevelInfo);

        // The window receives a one-element list.
        go.GetComponent<UILevelInfo>().SetData(kListLevelInfo, EBattleType.EBT_TuiTu, 0);
    }
}
