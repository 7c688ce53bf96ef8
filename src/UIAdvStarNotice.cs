/*
 * Notice popup for the advancement flow, with two overloads. The id overload says whether a
 * material card is owned and can offer a jump to boss challenges. The text overload shows the
 * given text with a button to the dispatch screen while that feature is open. The close button
 * only hides this object.
 */
using UnityEngine;

public class UIAdvStarNotice : MonoBehaviour {
    public UILabel m_kLabNotic;
    public GameObject m_kBtn;
    public GameObject m_kClose;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_kClose).onClick += OnClose;
    }

    void OnGoChallenge(GameObject kGo)
    {
        // Both advancement screens are closed before the boss challenge screen opens.
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_AdvStar);
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_FiveStarView);
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BOSS_CHALLENGE, -1, -1);
    }
    /// <summary>
    /// There are three cases. If the card is owned, the button is hidden. If it is not owned but is
    /// in the material card list, the challenge button shows with an extra hint. Otherwise the
    /// button is hidden and the plain not-owned text is used.
    /// </summary>
    public void SetNotic(int nId)
    {
        // The button action is bound here rather than in Start because each overload gives it a
        // different target.
        UIEventListener.Get(m_kBtn).onClick += OnGoChallenge;

        // An unknown id leaves the label and the button as they were.
        CSVCard.Item card = CSVCard.Instance().GetItem(nId);
        if (card == null)
        {
            return;
        }
        string strName = card.strName;
        if ( Singleton<SYSCardSystem>.Instance().GetCardByCSVID(nId) != SYSCardSystem.INVALID_GUID )
        {

            m_kBtn.SetActive(false);
            m_kLabNotic.text = string.Format( ConstString.UI_Card_GetMaterial,strName);
        }
        else if (Singleton<SYSCardSystem>.Instance().GetAllMeterialCardList().Contains(nId) )
        {
            m_kBtn.SetActive(true);

            m_kLabNotic.text = string.Format(ConstString.UI_Card_NoMaterial, strName) + ConstString.UI_AdvStar_HasChallenge;
        }
        else
        {
            m_kBtn.SetActive(false);
            m_kLabNotic.text = string.Format(ConstString.UI_Card_NoMaterial, strName);

        }
    }

    public void SetNotic(string strcontent)
    {
        UIEventListener.Get(m_kBtn).onClick += OnGoDispatch;
        m_kLabNotic.text = strcontent;
        // The button is visible only while the arrangement feature is open.
        m_kBtn.SetActive(SYSInfoSystem.Instance().IsOpened( (int)FunctionOpenType.FOT_Arrangement));
    }

    void OnGoDispatch(GameObject kGo)
    {
        // The open state is checked again at click time; if it is closed, a message is queued and
        // the popup hides instead of navigating.
        if (SYSInfoSystem.Instance().IsOpened((int)FunctionOpenType.FOT_Arrangement))
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Weapon_Operation);
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Dispatch, -1, -1);
        }
        else
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Weapon_DispatchNotOpen);
            OnClose(null);
        }
    }

    void OnClose(GameObject kGo)
    {
        this.gameObject.SetActive(false);
    }
}
