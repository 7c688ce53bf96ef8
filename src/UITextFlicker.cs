/*
 * Alternates a label between two strings, swapping once per fade cycle of a TweenAlpha. When
 * either string is missing, it shows the first string steadily instead.
 */
using UnityEngine;

public class UITextFlicker : MonoBehaviour {
    
    public UILabel        m_kLabText;                 // 文本
    public TweenAlpha     m_kAlpha;

    private string        m_strNormal;                // 文本1
    private string        m_strAdvance;               // 文本2
    private bool          m_bStart;                   // 滚动开始
    private bool          m_bFinishOnceTween;         //完成一次渐变效果

    void Awake()
    {
        // Falls back to a TweenAlpha on the same object when none is assigned.
        if (m_kAlpha == null)
        {
            m_kAlpha = this.gameObject.GetComponent<TweenAlpha>();
        }
    }

    public void SetData(string strNormal,string strAdvance)
    {
        m_strNormal = strNormal;
        m_strAdvance = strAdvance;
        m_bStart = false;
        // Flickering starts only when both strings are non-null and non-empty. The label then
        // opens on the first string at full alpha.
        if(m_strNormal != string.Empty && m_strAdvance != string.Empty
        && m_strNormal != null         && m_strAdvance != null)
        {
            if (m_bStart == false)
            {
                m_kLabText.text = m_strNormal;
                m_bStart        = true;
                if (m_kAlpha != null)
                {
                    m_kLabText.alpha   = 1;
                    m_kAlpha.enabled   = true;
                }
            }
        }
        else
        {
            // Otherwise the tween is stopped and the first string is shown at full alpha, even
            // when it is empty or null.
            if (m_kAlpha != null)
            {
                m_kAlpha.enabled = false;
            }
            m_kLabText.alpha = 1;
            m_kLabText.text  = m_strNormal;
            m_bStart = false;
        }
    }

    void Update()
    {
        if (m_bStart == true && m_kAlpha != null)
        {
            // The swap happens when alpha falls below 0.05 after having passed 0.9. A label that
            // stays low for several frames therefore swaps only once per cycle.
            if (m_kAlpha.alpha < 0.05 && m_bFinishOnceTween == true)
            {
                ChangeLabel();
                m_bFinishOnceTween = false;
            }

            if (m_kAlpha.alpha > 0.9)
            {
                m_bFinishOnceTween = true;
            }
        }
    }
	// 更换Label
    private void ChangeLabel()
    {
        // Toggles by comparing the shown text with the first string.
        string labelString = m_kLabText.text;
        if (labelString == m_strNormal )
        {
            m_kLabText.text = m_strAdvance;
        }
        else
        {
            m_kLabText.text = m_strNormal;
        }
    }

    
}
