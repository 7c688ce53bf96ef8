using UnityEngine;

/// <summary>
/// One guide notice: a picture, a title and a text, with its voice played; the confirm button
/// closes it and lets the info system show the next notice.
/// </summary>
public class UIGuideNotice : MonoBehaviour
{
    public UITexture m_kTexPic;
    public UILabel m_kLabTitle;
    public UILabel m_kLabContent;
    public GameObject m_kBtnConfirm;

    private string m_strVoice = string.Empty;

    void Start()
    {
        if (m_kBtnConfirm != null)
        {
            UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;
        }
    }

    public void SetData(GuideNotice kData)
    {
        if (kData == null)
        {
            return;
        }
        if (m_kTexPic != null && !string.IsNullOrEmpty(kData.m_strTexName))
        {
            RenderUtility.LoadUITexture(m_kTexPic, kData.m_strTexName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }
        if (m_kLabTitle != null)
        {
            m_kLabTitle.text = kData.m_strTitleName;
        }
        if (m_kLabContent != null)
        {
            m_kLabContent.text = kData.m_strContent;
        }
        m_strVoice = kData.m_strVoice;
        if (!string.IsNullOrEmpty(m_strVoice))
        {
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, m_strVoice, false);
        }
        gameObject.SetActive(true);
    }

    private void OnConfirm(GameObject kGo)
    {
        SYSInfoSystem.Instance().SetGuideNoticeFlag(false);
        Destroy(gameObject);
    }
}
