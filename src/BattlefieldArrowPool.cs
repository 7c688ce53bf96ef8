using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 箭矢池: the arrows of the nation-war archers, made once for the battle (ARROW_COUNT of them,
/// drawn with ARROW_RES) and lent out one by one: an archer effect applies for an arrow, moves it
/// along its flight and releases it when it lands.
/// </summary>
public class BattlefieldArrowPool : MonoBehaviour
{
    public enum eArrowColor
    {
        AC_Red,
        AC_Blue,
        /// <summary>Arrows both sides use.</summary>
        AC_All,
    }

    /// <summary>
    /// How many arrows the pool makes; set before the pool's object is loaded.
    /// </summary>
    public static int ARROW_COUNT = 100;
    /// <summary>
    /// The texture the arrows are drawn with.
    /// </summary>
    public static string ARROW_RES = "t_arrow_01";

    private GameObject[] m_kArrows;
    private bool[] m_bInUse;
    private eArrowColor[] m_eColors;
    private Stack<int> m_kFree = new Stack<int>();

    void Awake()
    {
        int nCount = Mathf.Max(ARROW_COUNT, 0);
        m_kArrows = new GameObject[nCount];
        m_bInUse = new bool[nCount];
        m_eColors = new eArrowColor[nCount];
        Texture kTexture = ResourceMgr.LoadTexture(ARROW_RES);
        for (int i = nCount - 1; i >= 0; i--)
        {
            GameObject kArrow = new GameObject(ARROW_RES + "_" + i);
            kArrow.transform.parent = transform;
            Renderer kRenderer = kArrow.renderer;
            if (kRenderer != null && kTexture != null)
            {
                kRenderer.material.mainTexture = kTexture;
            }
            kArrow.SetActive(false);
            m_kArrows[i] = kArrow;
            m_kFree.Push(i);
        }
    }

    /// <summary>
    /// Lends a free arrow of the colour; -1 when every arrow is in flight.
    /// </summary>
    public int ApplyArrow(eArrowColor eColor)
    {
        if (m_kFree.Count == 0)
        {
            return -1;
        }
        int nID = m_kFree.Pop();
        m_bInUse[nID] = true;
        m_eColors[nID] = eColor;
        return nID;
    }

    public void ReleaseArrow(int nID)
    {
        if (nID < 0 || nID >= m_kArrows.Length || !m_bInUse[nID])
        {
            return;
        }
        m_bInUse[nID] = false;
        m_kArrows[nID].SetActive(false);
        m_kFree.Push(nID);
    }

    /// <summary>
    /// Places an arrow in flight at vPos, pointing along vDir; a zero direction (an arrow that has
    /// not left or has landed) hides it.
    /// </summary>
    public void UpdateArrowAvatar(int nID, Vector3 vPos, Vector3 vDir)
    {
        if (nID < 0 || nID >= m_kArrows.Length || !m_bInUse[nID])
        {
            return;
        }
        GameObject kArrow = m_kArrows[nID];
        kArrow.transform.position = vPos;
        if (vDir.sqrMagnitude < 0.0001f)
        {
            kArrow.SetActive(false);
            return;
        }
        kArrow.transform.rotation = Quaternion.LookRotation(vDir.normalized);
        kArrow.SetActive(true);
    }
}
