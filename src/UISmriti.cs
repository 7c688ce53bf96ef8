/*
 * Runs a screen with three tab buttons, each showing one of three panels. Start attaches the
 * shared title bar under the anchor, sets its return type, wires all three buttons to
 * OnChangePanel and opens the card tab. OnChangePanel activates only the panel that matches the
 * clicked button. It gives that button's background "ButtonBgG3" and the other two "ButtonBgG".
 * OnTitleReturn closes the screen through UIManager.
 */
using UnityEngine;

public class UISmriti : MonoBehaviour
{
    private GameObject m_kTitle;
    public GameObject m_kAnchor;
    public GameObject m_kPanelSmritiCard;
    public GameObject m_kPanelSmritiWeapon;
    public GameObject m_kPanelSmritiJueXing;

    public GameObject m_kBtnSmritiCard;
    public GameObject m_kBtnSmritiWeapon;
    public GameObject m_kBtnSmritiJueXing;

    public UISprite m_kSprSmritiCardBg;
    public UISprite m_kSprSmritiWeaponBg;
    public UISprite m_kSprSmritiJueXingBg;
	
	// Use this for initialization
	void Start () 
    {
        // The title is parented under the anchor before it is positioned, so the localPosition is
        // relative to the anchor.
        m_kTitle = UIManager.GetTitleUI();
        UIManager.AddChild(m_kAnchor, m_kTitle);
        m_kTitle.transform.localPosition = new Vector3(0.0f, 285.2761f, -11.0f);

        UITitle l_kClass = m_kTitle.GetComponent<UITitle>();

        // Without a UITitle, Start returns before the buttons are wired, so no tab responds and no
        // panel is chosen.
        if(l_kClass == null)
        {
            return;
        }

        l_kClass.SetTitleType((int)ETitleType.ETT_Fanhui);

        UIEventListener.Get(m_kBtnSmritiCard).onClick = OnChangePanel;
        UIEventListener.Get(m_kBtnSmritiWeapon).onClick = OnChangePanel;
        UIEventListener.Get(m_kBtnSmritiJueXing).onClick = OnChangePanel;

        // Opens the card tab by default, as if its button had been clicked.
        OnChangePanel(m_kBtnSmritiCard);

	}

    void OnTitleReturn()
    {
      UIManager.Instance().CloseUI(FULLSCREENUI.UI_CARD_SMRITI);
    }

    void OnChangePanel(GameObject kGo)
    {
        if(kGo == m_kBtnSmritiCard)
        {
            m_kPanelSmritiCard.SetActive(true);
            m_kPanelSmritiWeapon.SetActive(false);
            m_kPanelSmritiJueXing.SetActive(false);

            m_kSprSmritiCardBg.spriteName = "ButtonBgG3";
            m_kSprSmritiWeaponBg.spriteName = "ButtonBgG";
            m_kSprSmritiJueXingBg.spriteName = "ButtonBgG";
        }
        else if(kGo == m_kBtnSmritiWeapon)
        {
            m_kPanelSmritiCard.SetActive(false);
            m_kPanelSmritiWeapon.SetActive(true);
            m_kPanelSmritiJueXing.SetActive(false);

            m_kSprSmritiCardBg.spriteName = "ButtonBgG";
            m_kSprSmritiWeaponBg.spriteName = "ButtonBgG3";
            m_kSprSmritiJueXingBg.spriteName = "ButtonBgG";
        }
        else
        {
            m_kPanelSmritiCard.SetActive(false);
            m_kPanelSmritiWeapon.SetActive(false);
            m_kPanelSmritiJueXing.SetActive(true);

            m_kSprSmritiCardBg.spriteName = "ButtonBgG";
            m_kSprSmritiWeaponBg.spriteName = "ButtonBgG";
            m_kSprSmritiJueXingBg.spriteName = "ButtonBgG3";
        }
    }
}
