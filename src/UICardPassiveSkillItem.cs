using UnityEngine;

/// <summary>
/// One passive skill of a card in the card details: its icon and name; the details show the
/// skill's tip when it is clicked.
/// </summary>
public class UICardPassiveSkillItem : MonoBehaviour
{
    public UITexture m_kTexIcon;
    public UILabel m_kLabName;

    private int m_nSkillID = 0;

    public int GetPassiveSkillId()
    {
        return m_nSkillID;
    }

    public void SetSkillID(int nSkillID)
    {
        m_nSkillID = nSkillID;
        CSVPassiveSkill.Item kSkill = CSVPassiveSkill.Instance().GetItem(nSkillID);
        if (kSkill != null)
        {
            if (m_kTexIcon != null)
            {
                RenderUtility.LoadUITexture(m_kTexIcon, "UI/PassiveSkill/" + kSkill.strIconName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            }
            if (m_kLabName != null)
            {
                m_kLabName.text = kSkill.strName;
            }
        }
        gameObject.SetActive(true);
    }
}
