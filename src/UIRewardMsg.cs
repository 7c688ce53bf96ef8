using UnityEngine;

/// <summary>
/// Pop-up that tells of a reward: a title (where it came from) and either the reward's icon, name
/// and amount or a line of text. It hides itself after m_fShowTime seconds (or on a click), which
/// lets the info system show the next one.
/// </summary>
public class UIRewardMsg : MonoBehaviour
{
    public UILabel m_kLabTitle;
    public UILabel m_kLabContent;
    public GameObject m_kIconPos;
    public float m_fShowTime = 2f;

    private UIResIcon m_kIcon;
    private float m_fTime = 0f;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += OnHide;
    }

    void Update()
    {
        m_fTime += Time.deltaTime;
        if (m_fTime >= m_fShowTime)
        {
            OnHide(null);
        }
    }

    /// <summary>
    /// A reward of nRewardType (an ERewardType), nValue of it; nSubType is its table id where the
    /// type has one.
    /// </summary>
    public void SetRewardInfo(string strTitle, int nRewardType, int nValue, int nSubType)
    {
        UT_UIHelper.SetText(m_kLabTitle, strTitle);
        string strName = SYSInfoSystem.Instance().GetResourceName((ERewardType)nRewardType, nSubType, 0);
        UT_UIHelper.SetText(m_kLabContent, strName + " x" + nValue);

        if (m_kIconPos != null)
        {
            if (m_kIcon == null)
            {
                m_kIcon = SYSInfoSystem.Instance().GetResIcon();
                UIManager.AddChild(m_kIconPos, m_kIcon.gameObject);
            }
            m_kIcon.gameObject.SetActive(true);
            m_kIcon.SetRes(nRewardType, nSubType, 0, nValue);
        }
        Show();
    }

    public void SetRewardText(string strTitle, string strContent)
    {
        UT_UIHelper.SetText(m_kLabTitle, strTitle);
        UT_UIHelper.SetText(m_kLabContent, strContent);
        if (m_kIcon != null)
        {
            m_kIcon.gameObject.SetActive(false);
        }
        Show();
    }

    private void Show()
    {
        m_fTime = 0f;
        gameObject.SetActive(true);
    }

    private void OnHide(GameObject kGo)
    {
        gameObject.SetActive(false);
    }
}
