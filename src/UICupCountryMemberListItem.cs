/*
 * Draws one row of the team member list: name, bingli with any buff bonus, military rank from
 * zhangong, weapon, and leader and kick markers. The local player's row is yellow and has a
 * weapon-change button and a weapon icon. Other rows show the weapon name as a plain label. The
 * kick button appears only when the viewer created the team and the row belongs to someone else,
 * and kicking is sent to the cup-country system. The weapon button asks the owning list panel to
 * open weapon selection, so m_kPanelMemberList must be assigned.
 */
using UnityEngine;
using sanguoprotocol;

public class UICupCountryMemberListItem : MonoBehaviour
{
    public UICupCountryMemberList m_kPanelMemberList;
    public GameObject m_kIconLeader;
    public UITexture m_kTexIcon;
    public UILabel m_kLabName;
    public UILabel m_kLabBingli;
    public UILabel m_kLabJunJie;
    public GameObject m_kBtnQixie;
    public UILabel m_kLabBtnQiXie;
    public UILabel m_kLabQixie;
    public GameObject m_kBtnKick;


    /// <summary>
    /// Kept from the last SetData so that OnKick knows which player to kick.
    /// </summary>
    private CCPlayer m_kPlayerData;

    private bool m_bLeader = false;

    Color yellow = new Color(254.0f / 255.0f, 220.0f / 255.0f, 111.0f / 255.0f);
    Color white = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);

    // Use this for initialization
    void Start()
    {
        UIEventListener kBtnQixieListener = UIEventListener.Get(m_kBtnQixie);
        kBtnQixieListener.onClick += OnChange;

        UIEventListener kBtnKickListener = UIEventListener.Get(m_kBtnKick);
        kBtnKickListener.onClick += OnKick;
    }

    public void SetData(CCPlayer data, int nCreateId, int nBuffParam)
    {
        if (data == null)
        {
            return;
        }

        m_kPlayerData = data;
        m_kLabName.text = m_kPlayerData.strName;
        m_kLabBingli.text = m_kPlayerData.bingli.ToString();
        if (nBuffParam > 0)
        {
            // Adds the bonus as an NGUI color-tagged suffix, e.g. 1200 and a bonus of 50 give
            // "1200[73ff72]+50".
            m_kLabBingli.text += "[73ff72]+" + nBuffParam;
        }
        m_kLabJunJie.text = Singleton<SYSCupCountrySystem>.Instance().getJunjie(m_kPlayerData.zhangong);

        string strQiXieName = string.Empty;
        if (m_kPlayerData.playerID == PlayerData.Instance().GetPlayerID())
        {
            m_kLabName.color = yellow;
            m_kLabBingli.color = yellow;
            m_kLabJunJie.color = yellow;

            m_kBtnQixie.SetActive(true);
            m_kLabQixie.gameObject.SetActive(false);
            if (m_kPlayerData.equipQixie < 3 && m_kPlayerData.equipQixie >= 0)
            {
                // Weapon index 0 to 2 maps to icons 1 to 3, e.g. 0 gives
                // "UI/WorldWar/icon_car01_tex". Other values hide the icon.
                RenderUtility.LoadUITexture(m_kTexIcon, "UI/WorldWar/icon_car0" + (m_kPlayerData.equipQixie + 1) + "_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                m_kTexIcon.gameObject.SetActive(true); ;
            }
            else
            {
                m_kTexIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            m_kLabName.color = white;
            m_kLabBingli.color = white;
            m_kLabJunJie.color = white;

            m_kBtnQixie.SetActive(false);
            m_kLabQixie.gameObject.SetActive(true);
        }

        // The name is looked up for every row and written to both the button label and the plain
        // label, and only one of those is visible.
        CSVCupCountryQixie.Instance().GetName(m_kPlayerData.equipQixie, out strQiXieName);
        m_kLabQixie.text = strQiXieName;
        m_kLabBtnQiXie.text = strQiXieName;
        // 军团长可踢掉人，队长除外
        if (nCreateId == PlayerData.Instance().GetPlayerID()
            && m_kPlayerData.playerID != PlayerData.Instance().GetPlayerID())
        {
            m_kBtnKick.SetActive(true);
        }
        else
        {
            m_kBtnKick.SetActive(false);
        }

        // Marks the row whose player created the team.
        m_kIconLeader.SetActive(m_kPlayerData.playerID == nCreateId);


        gameObject.SetActive(true);
    }

    void OnChange(GameObject kGo)
    {
        m_kPanelMemberList.ShowSelectUI(true);
    }


    void OnKick(GameObject kGo)
    {
        // Leaves the row unchanged if it belongs to the local player.
        if (m_kPlayerData.playerID == PlayerData.Instance().GetPlayerID())
        {
            return;
        }
        Singleton<SYSCupCountrySystem>.Instance().OnReqKickMember(m_kPlayerData.playerID);
    }
}
