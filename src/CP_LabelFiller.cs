using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of labels filled from a list of texts: the i-th text goes on the i-th label and labels
/// past the list are emptied.
/// </summary>
public class CP_LabelFiller : MonoBehaviour
{
    public UILabel[] m_kLabels;

    public void Fill(List<string> kTexts)
    {
        if (m_kLabels == null)
        {
            return;
        }
        for (int i = 0; i < m_kLabels.Length; ++i)
        {
            if (m_kLabels[i] == null)
            {
                continue;
            }
            m_kLabels[i].text = (kTexts != null && i < kTexts.Count) ? kTexts[i] : string.Empty;
        }
    }

    public void SetColor(Color kColor)
    {
        if (m_kLabels == null)
        {
            return;
        }
        for (int i = 0; i < m_kLabels.Length; ++i)
        {
            if (m_kLabels[i] != null)
            {
                m_kLabels[i].color = kColor;
            }
        }
    }
}
