/// <summary>
/// A reward notice waiting to be shown (SYSInfoSystem.AddNotice): the reward's kind and values,
/// where it came from (the notice title), or a plain text (null for a reward: ShowNoticeInfo tells
/// the two apart by it).
/// </summary>
public class NoticeInfo
{
    public int m_iRewardType = 0;
    public int m_iRewardValue = 0;
    public int m_iRewardValue2 = 0;
    public int m_iRewardSourceType = 0;
    public string m_strContent = null;
}
