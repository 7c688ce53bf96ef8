/*
 * Runs a scene-wide singleton pool of name bars made by cloning one template in Awake. Callers
 * take a bar with GetFreeNameBar, claim it with SetName and return it with Release. Each frame
 * Update hides every bar while another screen, a scene load or the special UI is up; otherwise it
 * reactivates bars still in use and reapplies the scale. A separate statue bar is created on
 * demand and joins the same list.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIPlayerNameBarMgr : MonoBehaviour
{
    public GameObject m_kItem;
    public GameObject m_kPanel;	
    private List<UIPlayerNameBarItem> m_kUIItems = new List<UIPlayerNameBarItem>();
    UIPlayerNameBarItem m_kStatueItem = null;
    /// <summary>
    /// Pool size is fixed at creation; GetFreeNameBar returns null once all 51 are in use.
    /// </summary>
    private const int ms_nMaxLen = 51;
    private static UIPlayerNameBarMgr ms_kInstance;

    public static UIPlayerNameBarMgr Instance
    {
        get { return ms_kInstance; }
    }

	// Use this for initialization
	void Awake () 
    {
        // A second instance logs an error but still clones its own items, while Instance keeps
        // pointing to the first.
        if (ms_kInstance == null)
        {
            ms_kInstance = this;
        }
        else
        {
            UnityEngine.Debug.LogError("UIPlayerNameBarMgr is a singleton!?");
        }

        _cloneItems();
	}

    void Start()
    {
        MessageDispatcher.Instance().m_kScreenChange += OnScreenChange;
    }

    private void OnScreenChange()
    {
        RefreshScale();
    }

    void RefreshScale()
    {
        float nScreenWidth = Screen.width;
        float nScreenHight = Screen.height;

        // Takes the smaller of the width and height ratios to 960x640; on 1920x1080 that is min(2,
        // 1.6875) = 1.6875. The panel shrinks by 1/scale while each item grows by scale, so item
        // size is unchanged and only the panel's local units change.
        float scale = nScreenWidth / 960f < nScreenHight / 640f ? nScreenWidth / 960f : nScreenHight / 640f;

        m_kPanel.transform.localScale = new Vector3(1 / scale, 1 / scale, 1f);

        for (int i = 0; i < m_kUIItems.Count; i++)
        {
            m_kUIItems[i].transform.localScale = new Vector3(scale, scale, 1f); ;
        }
    }

    void OnDestroy()
    {
        MessageDispatcher.Instance().m_kScreenChange -= OnScreenChange;
    }

    void Update()
    {
        // Bars are only deactivated here and keep m_bInUse, so they come back on the next frame
        // without these screens.
        if (Singleton<UIManager>.Instance().AnyNotInListScreenOpen() 
                       || Game.Instance().IsLoadingScene() 
                       || SYSInfoSystem.Instance().m_bShowSpecialUI)
        {
            //把没有用到的都去掉
            foreach (UIPlayerNameBarItem item in m_kUIItems)
            {
                if (item.gameObject.activeSelf)
                {
                    item.gameObject.SetActive(false);
                }
            }
            return;
        }

        // Only bars still in use are reactivated; released bars stay inactive.
        foreach (UIPlayerNameBarItem item in m_kUIItems)
        {
            if (item.m_bInUse && !item.gameObject.activeSelf)
            {
                //处于正确状态
                item.gameObject.SetActive(true);
            }
        }

        // Scale is reapplied every frame as well as on screen-change events.
        RefreshScale();
    }

    void _cloneItems()
    {
        // The template is hidden and used only as a source; clones go under its parent with its
        // scale.
        m_kItem.gameObject.SetActive(false);

        //clone需要的数量
        for (int i = 0; i < ms_nMaxLen; ++i)
        {
            GameObject gotmp = NGUITools.AddChild(m_kItem.transform.parent.gameObject, m_kItem);
            gotmp.transform.localScale = m_kItem.transform.localScale;
            m_kUIItems.Add(gotmp.GetComponent<UIPlayerNameBarItem>());
            gotmp.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first bar not in use without claiming it; the caller must call SetName, or the
    /// same bar is returned again.
    /// </summary>
    public UIPlayerNameBarItem GetFreeNameBar()
    {
        foreach(UIPlayerNameBarItem item in m_kUIItems)
        {
            if (!item.m_bInUse)
            {
                return item;
            }
        }
        Debug.LogError("There should be item to be used");
        return null;
    }

    public void Release(UIPlayerNameBarItem kItem)
    {
        kItem.m_bInUse = false;
        kItem.gameObject.SetActive(false);
    }

    public void ShowAll(bool bShow)
    {
        gameObject.SetActive(bShow);
    }

    public UIPlayerNameBarItem GetStatueItem()
    {
        // Created once on first call and added to the pool list, so Update hides, shows and
        // rescales it with the others.
        if(m_kStatueItem == null)
        {
            GameObject gotmp = NGUITools.AddChild(m_kItem.transform.parent.gameObject, m_kItem);
            gotmp.transform.localScale = m_kItem.transform.localScale;
            gotmp.gameObject.SetActive(true);
            gotmp.name = "Statue";
            m_kStatueItem = gotmp.GetComponent<UIPlayerNameBarItem>();
            m_kUIItems.Add(m_kStatueItem);
        }
        return m_kStatueItem;
    }
}
