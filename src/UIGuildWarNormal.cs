using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Normal view of the guild war map. Choosing a city shows its action panel (the city and the
/// route to it from the player's city, which is handed back as 0-based city ids); the view button
/// asks for the players in that city and opens the detail view. ShowCoolDown shows the time left
/// before the next order; OnOpen and OnClose come from the war screen as the view opens and
/// closes.
/// </summary>
public class UIGuildWarNormal : MonoBehaviour
{
    public GameObject m_kActionPanel;
    public UILabel m_kLabCity;
    public UILabel m_kLabRoute;
    public GameObject m_kBtnView;
    public GameObject m_kCoolDown;
    public UILabel m_kLabCoolDown;
    public float m_fCoolDownTime = 5f;

    private int m_nCityID = 0;
    private float m_fCoolDownLeft = 0f;

    void Start()
    {
        if (m_kBtnView != null)
        {
            UIEventListener.Get(m_kBtnView).onClick += OnView;
        }
        if (m_kActionPanel != null)
        {
            m_kActionPanel.SetActive(false);
        }
        if (m_kCoolDown != null)
        {
            m_kCoolDown.SetActive(false);
        }
    }

    void Update()
    {
        if (m_fCoolDownLeft <= 0f)
        {
            return;
        }
        m_fCoolDownLeft -= Time.deltaTime;
        if (m_kLabCoolDown != null)
        {
            m_kLabCoolDown.text = Mathf.CeilToInt(Mathf.Max(0f, m_fCoolDownLeft)).ToString();
        }
        if (m_fCoolDownLeft <= 0f && m_kCoolDown != null)
        {
            m_kCoolDown.SetActive(false);
        }
    }

    /// <summary>
    /// Shows (or hides) the action panel of city nCityID and puts into kPath the cities of the
    /// shortest route from the player's city to it, both ends included, as 0-based ids.
    /// </summary>
    public void ShowActionButton(bool bShow, int nCityID, List<uint> kPath)
    {
        m_nCityID = bShow ? nCityID : 0;
        if (m_kActionPanel != null)
        {
            m_kActionPanel.SetActive(bShow);
        }
        if (!bShow)
        {
            return;
        }

        UT_UIHelper.SetText(m_kLabCity, nCityID.ToString());
        List<int> kRoute = FindRoute((int)Singleton<SYSGuildAndGlobleInterface>.Instance().GetMyCityID(), nCityID);
        if (kPath != null)
        {
            kPath.Clear();
            foreach (int nID in kRoute)
            {
                kPath.Add((uint)(nID - 1));
            }
        }
        UT_UIHelper.SetText(m_kLabRoute, (kRoute.Count > 0) ? (kRoute.Count - 1).ToString() : string.Empty);
    }

    /// <summary>
    /// Breadth-first search over the roads between the cities (1-based ids): the cities from
    /// nFrom to nTo, or an empty list when there is no road or no starting city.
    /// </summary>
    private static List<int> FindRoute(int nFrom, int nTo)
    {
        List<int> kRoute = new List<int>();
        if (nFrom <= 0 || nTo <= 0)
        {
            return kRoute;
        }
        int nCount = SYSGlobalBattleSystem.m_siCityCount;
        Dictionary<int, int> kPrev = new Dictionary<int, int>();
        Queue<int> kOpen = new Queue<int>();
        kPrev[nFrom] = 0;
        kOpen.Enqueue(nFrom);
        while (kOpen.Count > 0)
        {
            int nCur = kOpen.Dequeue();
            if (nCur == nTo)
            {
                break;
            }
            for (int nNext = 1; nNext <= nCount; ++nNext)
            {
                if (kPrev.ContainsKey(nNext))
                {
                    continue;
                }
                if (Singleton<SYSGuildAndGlobleInterface>.Instance().GetPath(nCur, nNext) == null)
                {
                    continue;
                }
                kPrev[nNext] = nCur;
                kOpen.Enqueue(nNext);
            }
        }
        if (!kPrev.ContainsKey(nTo))
        {
            return kRoute;
        }
        for (int nID = nTo; nID != 0; nID = kPrev[nID])
        {
            kRoute.Insert(0, nID);
        }
        return kRoute;
    }

    private void OnView(GameObject kGo)
    {
        if (m_nCityID <= 0)
        {
            return;
        }
        Singleton<SYSGuildAndGlobleInterface>.Instance().m_iCityID = m_nCityID;
        Singleton<SYSGuildAndGlobleInterface>.Instance().ReqGuildWarAct(m_nCityID);
        UIGuildWar kWar = NGUITools.FindInParents<UIGuildWar>(gameObject);
        if (kWar != null)
        {
            kWar.ShowDetailView(true);
        }
    }

    void OnOpen()
    {
        if (m_kActionPanel != null)
        {
            m_kActionPanel.SetActive(m_nCityID > 0);
        }
    }

    void OnClose()
    {
        if (m_kActionPanel != null)
        {
            m_kActionPanel.SetActive(false);
        }
    }

    void ShowCoolDown()
    {
        m_fCoolDownLeft = m_fCoolDownTime;
        if (m_kCoolDown != null)
        {
            m_kCoolDown.SetActive(true);
        }
    }
}
