/*
 * Draws a number string as a row of sprites. Init picks the atlas for every sprite and the grid
 * spacing, and SetData gives sprite i the image for character i, hiding sprites past the string's
 * end. The atlas type stored by Init also selects the name mapping, so Init is expected before
 * SetData.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINumFont : MonoBehaviour {
    public  UIGrid              m_kGrid;
    private int                 m_nAtlasType;

    public List<UIAtlas>        m_kListAtlas    = new List<UIAtlas>();
    public List<UISprite>       m_kListSprite   = new List<UISprite>();

    public void Init(int nType, int nOffset = 20)
    {
        m_nAtlasType = nType;
        for (int i = 0; i < m_kListSprite.Count; ++i)
        {
            // nType indexes m_kListAtlas and must be within its range.
            m_kListSprite[i].atlas = m_kListAtlas[nType];
        }
        m_kGrid.cellWidth = nOffset;
    }

	public void SetData( string strNum )
    {
        if (strNum == string.Empty)
        {
            gameObject.SetActive(false);
            return;
        }
        for (int i = 0; i < m_kListSprite.Count; ++i)
        {
            // Characters beyond the sprite count are not drawn.
            if (i >= strNum.Length)
            {
                m_kListSprite[i].gameObject.SetActive(false);
                continue;
            }
            m_kListSprite[i].spriteName = GetNumSpriteName(strNum[i]);
            m_kListSprite[i].gameObject.SetActive(true);
        }
        gameObject.SetActive(true);
	}

    /// <summary>
    /// The char arrives as its character code. Only atlas type 0 has a mapping, and every other
    /// type yields an empty sprite name.
    /// </summary>
    private string GetNumSpriteName(int num)
    {
        string ret = string.Empty;
        switch (m_nAtlasType)
        {
            case 0: ret = _getNumSprString0(num); break;
            case 1: break;
            case 2: break;
            case 3: break;
            case 4: break;
            case 5: break;
            case 6: break;
            case 7: break;
            case 8: break;
            case 9: break;
        }
        return ret;
    }

    private string _getNumSprString0(int Num)
    {
        int nCode = Num;
        switch (nCode)
        {
            case 49: return "One1_Tex"; //49是 '1' ascII 码
            case 50: return "Two2_Tex"; //50是 '2' ascII 码
            case 51: return "Three3_Tex"; //51是 '3' ascII 码
            case 52: return "Four4_Tex"; //52是 '4' ascII 码
            case 53: return "Five5_Tex"; //53是 '5' ascII 码
            case 54: return "Six6_Tex"; //54是 '6' ascII 码
            case 55: return "Seven7_Tex"; //55是 '7' ascII 码
            case 56: return "Eight8_Tex"; //56是 '8' ascII 码
            case 57: return "Nine9_Tex"; //57 是 '9' ascII 码
            // Any character other than '1' to '9', including '0', uses the zero sprite.
            default: return "Zero0_Tex";
        }
    }
}
