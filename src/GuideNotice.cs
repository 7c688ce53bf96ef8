/// <summary>
/// A guide notice waiting to be shown (SYSInfoSystem.AddGuideNotice): picture, title, text and
/// voice.
/// </summary>
public class GuideNotice
{
    public string m_strTexName = string.Empty;
    public string m_strTitleName = string.Empty;
    public string m_strContent = string.Empty;
    public string m_strVoice = string.Empty;
}
