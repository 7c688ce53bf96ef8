/*
 * Marks one indicator sprite as checked and the others unchecked by swapping sprite names.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UICardShowSpot : MonoBehaviour {

    public string m_strChecked = string.Empty;
    public string m_strUncheck = string.Empty;
    public List<UISprite> m_arrSprite = new List<UISprite>();

    /// <summary>
    /// Out-of-range indexes clamp to the first or last sprite; an empty list does nothing.
    /// </summary>
    public void SetChecked(int nIndex) {

        if (m_arrSprite.Count <= 0)
            return;

        if (nIndex <= 0)
            nIndex = 0;

        if (nIndex >= m_arrSprite.Count)
            nIndex = m_arrSprite.Count-1;

        for (int i = 0; i < m_arrSprite.Count; ++i) {
            string str = (nIndex == i) ? m_strChecked : m_strUncheck;
            m_arrSprite[i].spriteName = str;
        }
    }
}
