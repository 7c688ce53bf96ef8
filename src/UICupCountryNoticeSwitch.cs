/*
 * Toggles whether guild flags are shown on the cup-country map. The current state is shared
 * through a MN_CC_ChangeShowType broadcast each time RefreshUI runs. Switching on only sends a
 * flag-list request, and the button and label change when the MN_CC_ShowGuildFlags reply calls
 * RefreshUI. Switching off refreshes at once.
 */
using UnityEngine;

public class UICupCountryNoticeSwitch : MonoBehaviour
{
    public UICupCountry m_kMainPanel;
    public GameObject m_kBtnSwitch;
    public UITexture m_kTexSwitch;
    public UILabel m_kLabCurState;

    /// <summary>
    /// Starts at the enum's default value and changes only through OnClickBtn.
    /// </summary>
    private ECupCountryShowNotice m_eShowType;
	// Use this for initialization
	void Start () {
        UIEventListener kBtnListener = UIEventListener.Get(m_kBtnSwitch);
        kBtnListener.onClick += OnClickBtn;

        MessageHelper.AddListener(MessageName.MN_CC_ShowGuildFlags, RefreshUI);
        // Called once at start so the button and label match the initial state, and listeners get
        // the first broadcast.
        RefreshUI();
	}

    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_CC_ShowGuildFlags, RefreshUI);
    }

    void OnClickBtn(GameObject kGo)
    {
        if (m_eShowType == ECupCountryShowNotice.ECCSN_Close)
        {
            // The state flips before the reply arrives. RefreshUI runs when MN_CC_ShowGuildFlags
            // comes back.
            m_eShowType = ECupCountryShowNotice.ECCSN_On;

            Singleton<SYSCupCountrySystem>.Instance().OnReqGuildFlagList();
        }
        else if (m_eShowType == ECupCountryShowNotice.ECCSN_On)
        {
            m_eShowType = ECupCountryShowNotice.ECCSN_Close;

            RefreshUI();
        }
    }

    void RefreshUI()
    {
        switch (m_eShowType)
        {
            case ECupCountryShowNotice.ECCSN_Close:
                RenderUtility.LoadUITexture(m_kTexSwitch, "UI/WorldWar/bg_button02_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                m_kLabCurState.text = ConstString.UI_CupCountry_FlagNotice02;
                break;
            case ECupCountryShowNotice.ECCSN_On:
                RenderUtility.LoadUITexture(m_kTexSwitch, "UI/WorldWar/bg_button03_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                m_kLabCurState.text = ConstString.UI_CupCountry_FlagNotice01;
                break;

            default:
                break;
        }

        // Sent even for states outside the two cases, so listeners always receive the current
        // value.
        MessageHelper.Broadcast<ECupCountryShowNotice>(MessageName.MN_CC_ChangeShowType, m_eShowType);
    }

    public ECupCountryShowNotice GetShowType()
    {
        return m_eShowType;
    }
}
