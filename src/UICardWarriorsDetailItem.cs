/*
 * Fills one level row of the detail list with level, requirement and skill text, stacked top to
 * bottom above a divider line. Rows whose level is above the card's slot level are greyed. SetData
 * measures the two variable-height labels to place the description and the line, then stores the
 * row's total height so the parent list can stack the next row.
 */
using UnityEngine;

public class UICardWarriorsDetailItem : MonoBehaviour
{
    public UILabel m_kLabLevel;

    public UILabel m_kLabLimit;

    public UILabel m_kLabDesc;

    public UnityEngine.GameObject m_kLine;

    /// <summary>
    /// Both labels share one default position; the description is then pushed down from it by the
    /// requirement's height.
    /// </summary>
    private UnityEngine.Vector3 vLimitDefault = new UnityEngine.Vector3(-80f, 135f, -9f);

    private UnityEngine.Vector3 vDescDefault = new UnityEngine.Vector3(-80f, 135f, -9f);

    private float m_fOffset;

    public void SetData(CSVSoldireTech.Item kItem,int nGuid,int nIndex)
    {
        
        m_kLine.gameObject.SetActive(false);


        // Positions are reset first so a reused row measures from its defaults, not from where the
        // last layout left it.
        m_kLabLevel.text = string.Empty;
        m_kLabLimit.text = string.Empty;
        m_kLabLimit.transform.localPosition = vLimitDefault;
        m_kLabDesc.text = string.Empty;
        m_kLabDesc.transform.localPosition = vDescDefault;

        m_kLabLevel.text = string.Format(ConstString.UI_NameWithKuang, kItem.strLevel);
        m_kLabLimit.text = kItem.strLimitDesc;
        m_kLabDesc.text = kItem.strWarriroSkillDesc;

        Vector2 size1 = this.m_kLabLimit.relativeSize;
        float nHeight1 = size1.y * this.m_kLabLimit.transform.localScale.y;

        // Example: a requirement label 40 high moves the description from y 135 to 85. The line
        // goes 5 below the description's bottom.
        m_kLabDesc.transform.localPosition = vDescDefault - new Vector3(0, nHeight1+10, 0);
        Vector2 size2 = this.m_kLabDesc.relativeSize;
        float nHeight2 = size2.y * this.m_kLabDesc.transform.localScale.y;
        m_kLine.transform.localPosition = new UnityEngine.Vector3(m_kLine.transform.localPosition.x, (m_kLabDesc.transform.localPosition.y - nHeight2)-5, -5);

        m_kLine.gameObject.SetActive(true);

        // The offset spans from the level label down to the line, plus a gap of 10; the parent
        // subtracts it to place the next row.
        m_fOffset = m_kLabLevel.transform.localPosition.y - m_kLine.transform.localPosition.y + 10;


        int nCurLevel = Singleton<SysTrainingWarrior>.Instance().GetCardWarriorAdvLevel(nGuid, nIndex);

        // Rows above the card's level in the given slot are grey; all others are white.
        if (nCurLevel < kItem.nLevel)
        {
            m_kLabLevel.color = new UnityEngine.Color(0.64705884f, 0.64705884f, 0.64705884f);

            m_kLabLimit.color = new UnityEngine.Color(0.64705884f, 0.64705884f, 0.64705884f);

            m_kLabDesc.color = new UnityEngine.Color(0.64705884f, 0.64705884f, 0.64705884f);
        }
        else
        {
            m_kLabLevel.color = new UnityEngine.Color(1f, 1f,1f);

            m_kLabLimit.color = new UnityEngine.Color(1f, 1f,1);

            m_kLabDesc.color = new UnityEngine.Color(1f, 1f,1f);
        }


        base.gameObject.SetActive(true);
    }

    public float GetOffset()
    {
        return this.m_fOffset;
    }
}
