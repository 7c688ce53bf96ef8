/*
 * Popup for joining a room by typed id. Confirm converts the label text with Convert.ToInt32,
 * which throws on non-numeric text, and sends a join request only for ids above zero. Close clears
 * the text and hides the popup.
 */
using UnityEngine;
using sanguoprotocol;
public class UITeamBattleSearch : MonoBehaviour {

    public GameObject m_kBtnClose;
    public GameObject m_kBtnConfirm;
    public UILabel m_kLabInput;

    void Start()
    {
        UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;
    }

    void OnClose(GameObject kGo)
    {
        Reset();
        gameObject.SetActive(false);
    }
    void OnConfirm(GameObject kGo)
    {
        if(null != m_kLabInput && m_kLabInput.text != string.Empty)
        {
            int nSearchId = System.Convert.ToInt32(m_kLabInput.text);
            if (nSearchId > 0)
            {
                Singleton<SYSGuildTeamBattleSystem>.Instance().OnReqJoinTeam((uint)nSearchId);
            }
        }
    }

    void Reset()
    {
        m_kLabInput.text = string.Empty;
    }

}
