/*
 * Runs the user agreement screen in one of two layouts, picked by OnSelectAgreementType. In the
 * Korean layout, Update checks every frame while the SDK language is Korean and destroys the
 * screen once both checkboxes are checked. The view buttons open the terms pages in a browser. In
 * the Japanese layout, confirm stores the current SDK version in the config and destroys the
 * screen. Cancel or close asks whether to quit and quits the application on confirm.
 */
using UnityEngine;

// 用户协议界面
public class UIAgreement : MonoBehaviour
{
    //--------Korea-------//
    public GameObject m_kClose;
    public GameObject m_kKoreaPanel;
    public GameObject m_kJapanPanel;
    public UICheckbox m_kBtnLeft;
    public UICheckbox m_kBtnRight;
    public GameObject m_kBtnViewLeft;
    public GameObject m_kBtnViewRight;
    public UILabel m_kLabLeftContent;
    public UILabel m_kLabRightContent;

    //--------Japan-------//
    public GameObject m_kJapanBtnOk;
    public GameObject m_kJapanBtnCancel;
    public UILabel m_kJapanLab;

    void Awake()
    {
        UIEventListener.Get(m_kClose).onClick += OnExit;
        UIEventListener.Get(m_kBtnViewLeft).onClick += OnShowLeftView;
        UIEventListener.Get(m_kBtnViewRight).onClick += OnShowRightView;

        UIEventListener.Get(m_kJapanBtnOk).onClick += OnConfirm;
        UIEventListener.Get(m_kJapanBtnCancel).onClick += OnExit;
    }

    void OnConfirm(GameObject kGo)
    {
       string strCurVersion = Singleton<SdkInterface>.Instance().Version;
       Singleton<ConfigSystem>.Instance().SetString(ConfigSystem.ConfigType.Account_Version, strCurVersion);
      
       Destroy(gameObject);
    }
    void OnExit(GameObject kGo)
    {
        string strHints = string.Format(ConstString.UI_Agreement_Quit);

        GameObject obj = Singleton<UIManager>.Instance().ShowConfirmAskUI(strHints);
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -1.1f);
        // Confirming quits the application; cancelling only closes the ask box and leaves the
        // agreement screen open.
        obj.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnQuitGame;
        obj.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }

    void OnQuitGame()
    {
        Application.Quit();
    }

    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    void Update()
    {
        RegionLanguage curRegionLg = Singleton<SdkInterface>.Instance().Data.Language;
        if (curRegionLg != RegionLanguage.Korean)
            return;

        // Checking just one box keeps the screen open.
        if (m_kBtnLeft.isChecked && m_kBtnRight.isChecked)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        string strKoreanTextLeft = ConstString.AgreementKoreanText03;
        string strKoreanTextRight = ConstString.AgreementKoreanText04;
        string strJapanContent = ConstString.UI_JapanAgreement_Content;
        // The two characters backslash and n in the texts become real line breaks in the labels.
        m_kLabLeftContent.text = strKoreanTextLeft.Replace("\\n", System.Environment.NewLine);
        m_kLabRightContent.text = strKoreanTextRight.Replace("\\n", System.Environment.NewLine);
        m_kJapanLab.text = strJapanContent.Replace("\\n", System.Environment.NewLine);
    }

    void OnShowLeftView(GameObject kGo)
    {
        Application.OpenURL("http://www.service-terms.example:3890/terms.html");
    }

    void OnShowRightView(GameObject kGo)
    {
        Application.OpenURL("http://www.service-terms.example:3890/privacy.html");
    }

    public void OnSelectAgreementType(EAgreementType eType)
    {
        // Any other type changes neither panel.
        switch (eType)
        {
            case EAgreementType.EAT_Korea:
                m_kJapanPanel.SetActive(false);
                m_kKoreaPanel.SetActive(true);
                break;
            case EAgreementType.EAT_Japan:
                m_kJapanPanel.SetActive(true);
                m_kKoreaPanel.SetActive(false);
                break;
        }
    }
}
