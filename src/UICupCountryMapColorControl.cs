/*
 * Colors map areas by city id. Awake indexes each child whose name, after m_kNameSubLength
 * characters, parses as an int, using the first grandchild's UITexture. SetData stores the colors
 * and applies them at once if the index exists. Start applies the stored colors too, so colors set
 * before or after Awake both take effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICupCountryMapColorControl : MonoBehaviour
{
    public int m_kNameSubLength = 8;
    public Dictionary<int, UITexture> m_kCityDic = new Dictionary<int, UITexture>();

    private Dictionary<int, Color> m_kCityColor = new Dictionary<int, Color>();

    void Awake ()
    {
        for (int i = 0, iMax = this.transform.childCount; i < iMax; ++i)
        {
            Transform t = this.transform.GetChild(i);
            if (t.childCount == 0)
            {
                continue;
            }

            int value = 0;
            // With the default 8, a name whose text after eight characters is "12" maps to id 12.
            // Names shorter than 8 make Substring throw, and a repeated id makes Add throw.
            if (!int.TryParse(t.name.Substring(m_kNameSubLength), out value))
            {
                continue;
            }

            UITexture spr = t.GetChild(0).GetComponent<UITexture>();
            if (spr == null)
            {
                continue;
            }

            m_kCityDic.Add(value, spr);
        }
    }

	void Start () {
        foreach (var node in m_kCityColor)
        {
            if (m_kCityDic.ContainsKey(node.Key))
            {
                m_kCityDic[node.Key].color = node.Value;
            }
        }
	}

    public void SetData(Dictionary<int, Color> _cityColorDic)
    {
        // Keeps a reference to the caller's dictionary, so later changes to it are used by Start.
        this.m_kCityColor = _cityColorDic;

        if (m_kCityDic.Count > 0)
        {
            foreach (var node in m_kCityColor)
            {
                if (m_kCityDic.ContainsKey(node.Key))
                {
                    m_kCityDic[node.Key].color = node.Value;
                }
            }
        }
    }

    /// <summary>
    /// Returns null for an id with no indexed area.
    /// </summary>
    public UITexture GetArea(int id)
    {
        if (m_kCityDic.ContainsKey(id))
        {
            return m_kCityDic[id];
        }

        return null;
    }
}
