/*
 * SetData is the only place rows are built: each call records the city, destroys the previous rows
 * and makes one row from the template for each move team that passes the filter. The rows and
 * their team ids go into two lists in the same order, so a click is turned back into a team by its
 * index. Joining and creating both go through ReqJoinTeam with the city that SetData recorded.
 */
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// Teams of the player's faction setting out from a city: leader, target city and members for
/// each; a team's join button asks to join it with the player's flag, the create button asks for a
/// new team (team id 0).
/// </summary>
public class UICupCountryTeamList : MonoBehaviour
{
    public GameObject m_kGrid;
    public GameObject m_kItemTemplate;      // labels "Leader", "Target", "Count" and a "Join" button
    public GameObject m_kBtnCreate;
    public GameObject m_kBtnClose;
    public UILabel m_kLabCity;
    public GameObject m_kEmpty;

    /// <summary>
    /// Stays 0 until SetData runs, and joins and creates send whatever it holds.
    /// </summary>
    private int m_nCityID = 0;
    /// <summary>
    /// Parallel to m_kTeamIDs: row i belongs to team m_kTeamIDs[i], so the two lists are always
    /// cleared and added to together.
    /// </summary>
    private List<GameObject> m_kItems = new List<GameObject>();
    private List<int> m_kTeamIDs = new List<int>();

    void Start()
    {
        if (m_kBtnCreate != null)
        {
            UIEventListener.Get(m_kBtnCreate).onClick += OnCreate;
        }
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
        if (m_kItemTemplate != null)
        {
            // The template only serves as the model for copies, which are switched on one by one
            // as they are made.
            m_kItemTemplate.SetActive(false);
        }
    }

    public void SetData(int nCityID)
    {
        m_nCityID = nCityID;
        gameObject.SetActive(true);

        CSVCupCountryCitys.Item kCity = CSVCupCountryCitys.Instance().GetItem(nCityID);
        if (m_kLabCity != null)
        {
            m_kLabCity.text = (kCity != null) ? kCity.strName : string.Empty;
        }

        foreach (GameObject kOld in m_kItems)
        {
            Destroy(kOld);
        }
        m_kItems.Clear();
        m_kTeamIDs.Clear();

        int nMyFaction = Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction();
        foreach (CCMoveTeam kTeam in Singleton<SYSCupCountrySystem>.Instance().getAllMoveTeam().Values)
        {
            // Only teams that leave this city and belong to the player's faction get a row. A
            // missing template or grid skips every team, so the list stays empty and the empty
            // marker is shown.
            if (kTeam.fromCity != nCityID || kTeam.faction != nMyFaction || m_kItemTemplate == null || m_kGrid == null)
            {
                continue;
            }
            GameObject kItem = NGUITools.AddChild(m_kGrid, m_kItemTemplate);
            kItem.SetActive(true);
            UT_UIHelper.SetChildText(kItem, "Leader", kTeam.creatorName);
            CSVCupCountryCitys.Item kTarget = CSVCupCountryCitys.Instance().GetItem(kTeam.tarCity);
            UT_UIHelper.SetChildText(kItem, "Target", (kTarget != null) ? kTarget.strName : string.Empty);
            UT_UIHelper.SetChildText(kItem, "Count", (kTeam.players != null) ? kTeam.players.Count.ToString() : "0");
            Transform kJoin = kItem.transform.Find("Join");
            // Without a "Join" child the whole row takes the click; OnJoin receives the clicked
            // object either way.
            UIEventListener.Get((kJoin != null) ? kJoin.gameObject : kItem).onClick += OnJoin;
            m_kItems.Add(kItem);
            m_kTeamIDs.Add(kTeam.teamId);
        }

        UIGrid kGrid = (m_kGrid != null) ? m_kGrid.GetComponent<UIGrid>() : null;
        if (kGrid != null)
        {
            kGrid.Reposition();
        }
        if (m_kEmpty != null)
        {
            m_kEmpty.SetActive(m_kItems.Count == 0);
        }
    }

    private void OnJoin(GameObject kGo)
    {
        // A negative index means the click matched no row, and then no request is sent.
        int nIndex = UT_UIHelper.IndexOfItem(m_kItems, kGo);
        if (nIndex >= 0)
        {
            Singleton<SYSCupCountrySystem>.Instance().ReqJoinTeam(Singleton<SYSCupCountrySystem>.Instance().myselfOwnQixie(), m_kTeamIDs[nIndex], m_nCityID);
        }
    }

    private void OnCreate(GameObject kGo)
    {
        // The request is the same as a join, with the recorded city; only the team id differs.
        Singleton<SYSCupCountrySystem>.Instance().ReqJoinTeam(Singleton<SYSCupCountrySystem>.Instance().myselfOwnQixie(), 0, m_nCityID);
    }

    private void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }
}
