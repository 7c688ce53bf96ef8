/*
 * Reads the current plunder target from the player's PvP data each time SetData is called and
 * fills the panel with it. The buttons hand the next step to the resource production system.
 * Searching again first checks the player's card soul against the system's fight price, so a
 * request is only sent when the player can pay. Fighting and closing both hide the panel; fighting
 * then moves on to the formation screen.
 */
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// Target found for a plunder: the enemy's name, strength (force, intelligence, troops) and the
/// generals defending; the fight button goes to the formation screen against them, the search
/// button looks for another target (paying again), the close button hides the panel.
/// </summary>
public class UIResProduceFight : MonoBehaviour
{
    public UILabel m_kLabName;
    public UILabel m_kLabForce;
    public UILabel m_kLabIntelligence;
    public UILabel m_kLabTroops;
    public UIPortraitById[] m_kPortraits = new UIPortraitById[5];
    public GameObject m_kBtnFight;
    public GameObject m_kBtnSearch;
    public GameObject m_kBtnClose;

    void Start()
    {
        if (m_kBtnFight != null) UIEventListener.Get(m_kBtnFight).onClick += OnFight;
        if (m_kBtnSearch != null) UIEventListener.Get(m_kBtnSearch).onClick += OnSearch;
        if (m_kBtnClose != null) UIEventListener.Get(m_kBtnClose).onClick += OnClose;
    }

    public void SetData()
    {
        // The panel is shown before the data is read, so with no PvP data it opens with whatever
        // its labels held before.
        gameObject.SetActive(true);
        SCPvPInfo kInfo = PlayerData.Instance().GetDataObject<SCPvPInfo>(DataTypeIndex.DTI_PVP);
        if (kInfo == null)
        {
            return;
        }
        UT_UIHelper.SetText(m_kLabName, kInfo.strName);
        UT_UIHelper.SetText(m_kLabForce, kInfo.force.ToString());
        UT_UIHelper.SetText(m_kLabIntelligence, kInfo.intelligence.ToString());
        UT_UIHelper.SetText(m_kLabTroops, kInfo.troops.ToString());

        // nShown counts the filled portrait slots, so portraits are packed from the first slot.
        // Warriors with card ids 0, 101 and 102 fill slots 0 and 1 with 101 and 102.
        int nShown = 0;
        if (kInfo.kWarriorInfo != null)
        {
            for (int i = 0; i < kInfo.kWarriorInfo.Count && nShown < m_kPortraits.Length; ++i)
            {
                if (kInfo.kWarriorInfo[i].csvcardid <= 0 || m_kPortraits[nShown] == null)
                {
                    continue;
                }
                m_kPortraits[nShown].gameObject.SetActive(true);
                m_kPortraits[nShown].SetId(kInfo.kWarriorInfo[i].csvcardid);
                ++nShown;
            }
        }
        // Slots past the last filled one are hidden, e.g. slots 2 to 4 in the case above.
        for (int i = nShown; i < m_kPortraits.Length; ++i)
        {
            if (m_kPortraits[i] != null)
            {
                m_kPortraits[i].gameObject.SetActive(false);
            }
        }
    }

    private void OnFight(GameObject kGo)
    {
        gameObject.SetActive(false);
        Singleton<SysResProduce>.Instance().OnEnterBuZhen();
    }

    private void OnSearch(GameObject kGo)
    {
        int nPay = Singleton<SysResProduce>.Instance().GetFightPayRes();
        if (SYSInfoSystem.Instance().GetResourceNum(ERewardType.RT_CardSoul, 0) < nPay)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UI_ResourceNotEnough, SYSInfoSystem.Instance().GetResourceName(ERewardType.RT_CardSoul)));
            return;
        }
        Singleton<SysResProduce>.Instance().OnReqFindTarget();
    }

    private void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }
}
