using UnityEngine;

/// <summary>
/// Banner shown while a general falls in battle: the general's card art and name and the skill
/// that felled it. The battle's death state shows it, pauses the battle for its duration and hides
/// it again.
/// </summary>
public class UIDeath : MonoBehaviour
{
    public UITexture m_kCard;
    public UILabel m_kWarriorName;
    public UILabel m_kSkillName;

    private int m_nWarriorGid = 0;

    public int GetWarriorGid()
    {
        return m_nWarriorGid;
    }

    public void Show(string strCardTexture, int nSkillID, int nWarriorGid, string strWarriorName)
    {
        m_nWarriorGid = nWarriorGid;
        if (m_kCard != null && !string.IsNullOrEmpty(strCardTexture))
        {
            RenderUtility.LoadUITexture(m_kCard, strCardTexture, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, RenderUtility.CARD_BIG_DEFAULT);
        }
        if (m_kWarriorName != null)
        {
            m_kWarriorName.text = strWarriorName;
        }
        if (m_kSkillName != null)
        {
            CSVSkill.Item kSkill = CSVSkill.Instance().GetItem(nSkillID);
            m_kSkillName.text = (kSkill != null) ? kSkill.strName : string.Empty;
        }
    }
}
