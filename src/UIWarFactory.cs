/*
 * Lets the player pick one of three equipment categories, lists the owned equipment of that
 * category as cloned item widgets, and shows how many more pieces of that category may still be
 * placed on the formation. Start caches the assets from m_kMain, wires the buttons, loads the
 * per-category limits and selects the first category. Each category change closes any tip and
 * calls RefreshUI. Items call back into SelectTip, GetLimitCount, OnSetItem and the main-UI
 * position methods while the player clicks and drags them. OnSetItem hands the drop position and
 * equipment id to m_kMain and hides this panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using sanguoprotocol;
using ProtoBuf;


public class UIWarFactory : MonoBehaviour
{
    public GameObject m_kBtnSelectType;
    public GameObject m_kBtnInfo;
    public GameObject m_kPanelType;
    public List<GameObject> m_kBtnList = new List<GameObject>();
    public UILabel m_kLabCurType;
    public UILabel m_kLabCurCount;
    public UIWarFactoryItem m_kItem;
    public UIGrid m_kGrid;
    public SpringPanel m_kSpring;
    public UILabel m_kLabTipDesc;
    public UISprite m_kSprTipBg;
    public GameObject m_kObjTip;
    public UIBuzhenMain m_kMain;
    public GameObject m_kBtnClose;
    public GameObject m_kMainUI;

    private EEquipmentType m_nType;
    private List<UIWarFactoryItem> m_kItemList = new List<UIWarFactoryItem>();

    private EquipmentAsset m_kEquipmentAsset = null;
    private EquipmentDeployAsset m_kEquipmentDeployAsset = null;

    /// <summary>
    /// X position of the item whose tip is showing, or -1 when no tip is shown; SelectTip compares
    /// against it to toggle the tip.
    /// </summary>
    private float m_fDefaultPos = -1;
    /// <summary>
    /// Remaining placements for the current category, recomputed by RefreshUI and read by items
    /// through GetLimitCount before a drop.
    /// </summary>
    private int m_nLimitCount = 0;

    /// <summary>
    /// Local position of m_kMainUI captured in Awake; ResetPos and OnEnable restore it after a drag
    /// has moved the main UI.
    /// </summary>
    private Vector3 vDefaultPos;
    /// <summary>
    /// Per-category limits indexed by category value minus one, taken in InitData for the value
    /// returned by GetMaxZhanli.
    /// </summary>
    private List<int> m_kLimitCountList = new List<int>();

    void Awake()
    {
        vDefaultPos = m_kMainUI.transform.localPosition;
    }

    // Use this for initialization
    void Start()
    {
        m_kEquipmentAsset = m_kMain.GetEquipmentAsset();
        m_kEquipmentDeployAsset = m_kMain.GetEquipmentDeploy();

        UIEventListener.Get(m_kBtnSelectType).onClick += OnSelectType;
        UIEventListener.Get(m_kBtnInfo).onClick += OnShowInfo;

        for(int i = 0; i < m_kBtnList.Count; ++i)
            UIEventListener.Get(m_kBtnList[i]).onClick += OnChangeType;

        UIEventListener.Get(m_kBtnClose).onClick += OnClose;

        InitData();
        // Selecting the first button sets the initial category and runs the first RefreshUI;
        // InitData must run before it so the limit list is filled.
        OnChangeType(m_kBtnList[0]);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        int nMaxZhanli = SYSInfoSystem.Instance().GetMaxZhanli();

        m_kLimitCountList = Singleton<SYSBuduiSystem>.Instance().GetLimitCountList(nMaxZhanli);
    }

    void OnEnable()
    {
        m_kEquipmentAsset = m_kMain.GetEquipmentAsset();
        // Each time the panel is shown again the main UI returns to its captured position, undoing
        // any shift a drag made.
        m_kMainUI.transform.localPosition = vDefaultPos;
    }

    public void OnSetItem(Vector3 vec, int nId)
    {
        m_kMain.SetWarItem(vec, nId);
        this.gameObject.SetActive(false);
    }

    void OnChangeType(GameObject kGo)
    {
        // Passing an empty string always takes the hide branch in SelectTip, so switching category
        // closes any open tip.
        SelectTip(string.Empty);

        // A button other than the first three leaves m_nType unchanged, so the refresh shows the
        // previous category again.
        if(kGo == m_kBtnList[0])
        {
            m_nType = EEquipmentType.EET_XJ;
        }
        else if(kGo == m_kBtnList[1])
        {
            m_nType = EEquipmentType.EET_JG;
        }
        else if(kGo == m_kBtnList[2])
        {
            m_nType = EEquipmentType.EET_JM;
        }

        m_kPanelType.SetActive(false);
        // Forgets the tipped item position so the next click on any item shows its tip rather than
        // toggling it off.
        m_fDefaultPos = -1;
        RefreshUI();
    }

    void OnShowInfo(GameObject kGo)
    {
        GameObject kTip = Singleton<UIManager>.Instance().ShowTip();
        if(kTip == null)
            return;

        UITip kUITip = kTip.GetComponent<UITip>();
        if(kUITip == null)
            return;

        kUITip.SetEquipment();
    }

    void OnSelectType(GameObject kGo)
    {
        m_kPanelType.SetActive(!m_kPanelType.activeSelf);
    }

    public int GetLimitCount()
    {
        return m_nLimitCount;
    }

    public void RefreshUI()
    {
        m_kLabCurType.text = SYSInfoSystem.Instance().GetEquipmentNameByType((int)m_nType);

        // Category values 1 to 4 map to list slots 0 to 3; any other value, or no list, gives a
        // limit of zero.
        if((int)m_nType - 1 < 0 || (int)m_nType - 1 > 3 || m_kLimitCountList == null)
        {
            m_nLimitCount = 0;
        }
        else
        {
            m_nLimitCount = m_kLimitCountList[(int)m_nType - 1];
        }
        

        //每个阵上不能平局同一类型超过限制次数
        m_kEquipmentDeployAsset = m_kMain.GetEquipmentDeploy();

        if (m_kEquipmentDeployAsset != null && m_kEquipmentDeployAsset.DeployData != null)
        {
            // Subtracts one for each deployed piece whose level entry has the current category;
            // deployed entries without a level entry are skipped. Example: a limit of 3 with two
            // such pieces deployed leaves 1, shown as (1).
            for (int i = 0; i < m_kEquipmentDeployAsset.DeployData.Count; i++)
            {
                int nId = m_kEquipmentDeployAsset.DeployData[i].EquipmentTypeID;
                int nBaseTypeId = Singleton<SYSBuduiSystem>.Instance().GetBaseTypeById(nId);
                CSVEquipmentLevelInfo.Item kEquipmentItem = CSVEquipmentLevelInfo.Instance().GetItem(nBaseTypeId);

                if (kEquipmentItem == null)
                {
                    continue;
                }

                if (kEquipmentItem.nType == (int)m_nType)
                {
                    --m_nLimitCount;
                }
            }
        }

        // Clamps at zero so the label never shows a negative count when more pieces are deployed
        // than the limit allows.
        if (m_nLimitCount < 0)
        {
            m_nLimitCount = 0;
        }
        

        m_kLabCurCount.text = "(" + m_nLimitCount.ToString() + ")";

        // The template item stays hidden; only its clones in the grid are shown.
        this.m_kItem.gameObject.SetActive(false);

        List<EquipmentAssetData> data = m_kMain.GetEquipmentByType((int)m_nType);

        m_kEquipmentDeployAsset = m_kMain.GetEquipmentDeploy();

        int nCount = 0;
        if (data == null)
        {
            nCount = 0;
        }
        else
        {
            nCount = data.Count;
        }
        
        // Widgets are only ever added: the pool grows to the largest list seen and surplus ones
        // stay hidden after HideAllItem. If a clone or its component lookup fails, the method
        // returns before the items are refilled.
        int nCurCount = m_kItemList.Count;
        if(nCount > m_kItemList.Count)
        {
            for(int i = 0; i < nCount - nCurCount; ++i)
            {
                GameObject kGo = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
                if(kGo == null)
                    return;

                UIWarFactoryItem kItem = kGo.GetComponent<UIWarFactoryItem>();
                if(kItem == null)
                    return;

                m_kItemList.Add(kItem);
            }
        }

        HideAllItem();

        for(int i = 0; i < nCount; ++i)
        {
            if(nCount < 0 || nCount > data.Count)
                break;

            // Number of deployed entries with this item's equipment type id, passed to SetData so
            // the item can compute its own remaining count.
            int nNumNow = 0;//布阵中数量

            if (m_kEquipmentDeployAsset == null || m_kEquipmentDeployAsset.DeployData == null)
            {
                
            }
            else
            {
                for (int j = 0; j < m_kEquipmentDeployAsset.DeployData.Count; j++)
                {
                    if (m_kEquipmentDeployAsset.DeployData[j].EquipmentTypeID == data[i].EquipmentTypeID)
                    {
                        nNumNow += 1;
                    }
                }
            }

            m_kItemList[i].SetData(data[i], nNumNow);
        }

        // Asks the grid to lay out the shown items and springs the scroll panel back to x = 0.
        m_kGrid.repositionNow = true;
        m_kSpring.target.x = 0.0f;
        m_kSpring.enabled = true;
    }

    void HideAllItem()
    {
        for(int i = 0; i < m_kItemList.Count; ++i)
        {
            m_kItemList[i].gameObject.SetActive(false);
        }
    }

    public void CloseUI()
    {
        this.gameObject.SetActive(false);
    }

    public void SelectTip(string desc, float fx = 0)
    {
        // Called with empty text, or again with the x of the item already tipped, it hides the
        // tip, so a second click on the same item closes it.
        if(desc == string.Empty || m_fDefaultPos == fx)
        {
            m_fDefaultPos = -1;
            m_kObjTip.SetActive(false);
            return;
        }

        m_fDefaultPos = fx;
        m_kLabTipDesc.text = desc;

        // The background height follows the label's text height times its scale, plus 30 units of
        // padding.
        float fy = m_kLabTipDesc.relativeSize.y * m_kLabTipDesc.transform.localScale.x;
        m_kSprTipBg.transform.localScale = new Vector3(m_kSprTipBg.transform.localScale.x, fy + 30.0f, m_kSprTipBg.transform.localScale.z);

        // Example: an item at x = 120 places the tip at x = -105, y = -105 in this panel's space.
        m_kObjTip.transform.localPosition = new Vector3(-225 + fx, -105.0f, 0.0f);
        m_kObjTip.SetActive(true);
    }

    void OnClose(GameObject kGo)
    {
        this.gameObject.SetActive(false);
    }

    public void ResetPos()
    {
        m_kMainUI.transform.localPosition = vDefaultPos;
    }
    
    public void MoveMainUI(Vector3 vec)
    {
        m_kMainUI.transform.localPosition = vec;
    }

    public Vector3 GetMainUIPos()
    {
        return m_kMainUI.transform.localPosition;
    }
}
