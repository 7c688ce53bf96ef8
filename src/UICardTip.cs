/*
 * Shows a card tip popup with a remote-card widget, the card's large art and a detail panel, all
 * built from a protocol card record. SetData stores the record, the Card and the flags, then
 * ShowCard rebuilds the display; the widget and the detail panel are created once and reused. In
 * editor mode, two buttons switch between the original record and a copy set to level 1 with base
 * attributes from the card table. Owned cards can also toggle a big-art view.
 * SYSInfoSystem.m_bShowSpecialUI stays set while the popup exists.
 */
using UnityEngine;

public class UICardTip : MonoBehaviour
{
    public GameObject m_kBtnClose;
    public GameObject m_kPanelCard;
    public GameObject m_kPanelBigCard;
    public UITexture m_kTexBigCard;
    public GameObject m_kLogo;
    public GameObject m_kBtnShow;
    
    public GameObject m_kPanelEditor;
    public GameObject m_kBtnMax;
    public GameObject m_kObjSelectMax;
    public GameObject m_kBtnBase;
    public GameObject m_kObjSelectBase;
    
    UIRemoteCard m_kBigCard;
    UICardDetail m_kPanelDetail;

    sanguoprotocol.SingleCard m_kOriCard;
    Card m_kCard;
    int m_nGuid;
    /// <summary>
    /// m_bGet marks the card as owned and gates the big-art view; m_bEditor enables both the
    /// base/max switch and that view.
    /// </summary>
    bool m_bGet;
    bool m_bEditor;

    void Start()
    {
        SYSInfoSystem.Instance().m_bShowSpecialUI = true;
        UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        UIEventListener.Get(m_kBtnShow).onClick += OnShowBigCard;
        UIEventListener.Get(m_kTexBigCard.gameObject).onClick += OnShowBigCard;
    }

    public void SetData(sanguoprotocol.SingleCard kSingleCard, Card kCard, int nGuid, bool bGet = false, bool bEditor = false)
    {
        // The widget is built only on the first call, so later calls refresh its contents but keep
        // its position and scale.
        if (m_kBigCard == null)
        {
            m_kBigCard = UICardFactory.GetUIRemoteCard();
            m_kBigCard.transform.parent = m_kPanelCard.transform;
            m_kBigCard.transform.localPosition = new Vector3(5f, -5f, -3f);
            m_kBigCard.transform.localScale = new Vector3(1.05f, 1.05f, 1f);
        }

        m_bEditor = bEditor;
        m_kOriCard = kSingleCard;
        m_kCard = kCard;
        m_nGuid = nGuid;
        m_bGet = bGet;
        ShowCard(kSingleCard, kCard, nGuid);

        if (m_bEditor)
        {
            m_kPanelEditor.SetActive(true);
            UIEventListener.Get(m_kBtnMax).onClick += OnEditorCard;
            UIEventListener.Get(m_kBtnBase).onClick += OnEditorCard;
        }
        else
        {
            m_kPanelEditor.SetActive(false);
        }
    }

    void ShowCard(sanguoprotocol.SingleCard kSingleCard, Card kCard, int nGuid)
    {
        // The displayed Card is built from the record passed in, so the widget follows whichever
        // record is shown: the original or the levelled-down copy.
        Card refMakeCard = Singleton<SYSCardSystem>.Instance().SetFakeCard(kSingleCard);
        MagicWeapon refWeapon = Singleton<SYSMagicWeapon>.Instance().ParseWeapon(kSingleCard.iWeapon);

        m_kBigCard.SetReomoteCard(refMakeCard, refWeapon, null);
        m_kBigCard.gameObject.SetActive(true);

        CSVCard.Item refItem = CSVCard.Instance().GetItem(refMakeCard.GetCsvId());
        // Without a card table row, the art texture and the detail panel keep their previous
        // contents.
        if (refItem == null)
        {
            return;
        }
        RenderUtility.LoadUITexture(m_kTexBigCard, refItem.strCard, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        if (m_kPanelDetail == null)
        {
            m_kPanelDetail = Singleton<UIManager>.Instance().ShowCardDetail();
            m_kPanelDetail.transform.parent = m_kPanelCard.transform;
            m_kPanelDetail.transform.localPosition = new Vector3(480f, 80f, -1f);
        }
        m_kPanelDetail.SetCardData(kCard, nGuid, kSingleCard, true);
    }

    void OnClose(GameObject kGo)
    {
        SYSInfoSystem.Instance().m_bShowSpecialUI = false;
        Destroy(gameObject);
    }
    void OnDestroy()
    {
        // Cleared here as well as in OnClose, so the flag is reset even when the popup is
        // destroyed some other way.
        SYSInfoSystem.Instance().m_bShowSpecialUI = false;
    }

    void OnShowBigCard(GameObject kGo)
    {
        if (!m_bEditor)
        {
            return;
        }

        if (!m_bGet)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_CardTip_Notice01);
            return;
        }

        // Clicks are ignored unless the art is fully opaque, so a click during the fade-in does
        // nothing. The hide branch sets alpha back to 1 so that the next show click passes this
        // check.
        if (m_kTexBigCard.alpha != 1)
        {
            return;
        }
        // The show button reveals the art and replays the fade; the only other sender wired in
        // Start is the art texture itself, which hides it.
        if (kGo == m_kBtnShow)
        {
            m_kPanelBigCard.SetActive(true);

            m_kTexBigCard.gameObject.SetActive(true);
            m_kLogo.gameObject.SetActive(true);

            m_kTexBigCard.gameObject.GetComponent<TweenAlpha>().Reset();
            m_kTexBigCard.gameObject.GetComponent<TweenAlpha>().Play(true);
        }
        else
        {
            m_kPanelBigCard.SetActive(false);

            m_kTexBigCard.gameObject.SetActive(false);
            m_kLogo.gameObject.SetActive(false);

            m_kTexBigCard.gameObject.GetComponent<TweenAlpha>().Reset();
            m_kTexBigCard.alpha = 1;
        }
    }
    void OnEditorCard(GameObject kGo)
    {
        if (kGo == m_kBtnBase)
        {
            sanguoprotocol.SingleCard kTmpCard = new sanguoprotocol.SingleCard();
            // Works on a clone so that m_kOriCard keeps the full record the max button restores.
            kTmpCard = Singleton<SYSCardSystem>.Instance().CloneSingleCard(m_kOriCard);

            kTmpCard.caredLevel = 1;
            kTmpCard.cardAdvLevel = 0;
            // The card table's force, intelligence and troops values go into the first attribute
            // entry; a missing table row leaves without changing the display.
            if (kTmpCard.iBaseAtt != null && kTmpCard.iBaseAtt.Count > 0)
            {
                CSVCard.Item refItem = CSVCard.Instance().GetItem(kTmpCard.cardID);
                if (refItem == null)
                {
                    return;
                }
                kTmpCard.iBaseAtt[0].iWuli = refItem.fForce;
                kTmpCard.iBaseAtt[0].iZhili = refItem.fIntelligence;
                kTmpCard.iBaseAtt[0].iBingli = refItem.fTroops;
            }
            // m_kCard gets the same level values as the record shown, so the detail panel matches
            // the widget.
            m_kCard.SetLevel(kTmpCard.caredLevel);
            m_kCard.SetAdvancedLevel(kTmpCard.cardAdvLevel);
            ShowCard(kTmpCard, m_kCard, m_nGuid);

            m_kObjSelectBase.gameObject.SetActive(true);
            m_kObjSelectBase.GetComponent<TweenScale>().Reset();
            m_kObjSelectBase.GetComponent<TweenScale>().enabled = true;
            m_kObjSelectMax.gameObject.SetActive(false);
            m_kObjSelectMax.GetComponent<TweenScale>().Reset();
        }
        else if (kGo == m_kBtnMax)
        {
            m_kCard.SetLevel(m_kOriCard.caredLevel);
            m_kCard.SetAdvancedLevel(m_kOriCard.cardAdvLevel);
            ShowCard(m_kOriCard, m_kCard, m_nGuid);

            m_kObjSelectBase.gameObject.SetActive(false);
            m_kObjSelectBase.GetComponent<TweenScale>().Reset();
            m_kObjSelectMax.gameObject.SetActive(true);
            m_kObjSelectMax.GetComponent<TweenScale>().Reset();
            m_kObjSelectMax.GetComponent<TweenScale>().enabled = true;
        }
    }
    void _AdjustBackgroundImage(GameObject bg)
    {
        float scal_Wi = Screen.width / 960.0f;
        float scal_He = Screen.height / 640.0f;
        // Compares the screen with a 960x640 layout. At 960x768 the width scale of 1.0 is below
        // the height scale of 1.2, so the camera's orthographic size sets the scale. At 1136x640
        // the else branch gives widht 1136 and, by integer division, hight 757.
        if (scal_Wi < scal_He)
        {
            GameObject camObj = GameObject.Find("UI_CAMERA_Prefab");
            UISingleCamera uiCam = camObj.GetComponent("UISingleCamera") as UISingleCamera;
            bg.transform.localScale = new Vector3(960f * uiCam.m_kCam.orthographicSize, 640f * uiCam.m_kCam.orthographicSize, 1f);
        }
        else
        {
            int widht = (Screen.width * 640) / Screen.height;
            int hight = (widht * 640) / 960;
            bg.transform.localScale = new Vector3(hight, widht, 1f);
        }
    }
}
