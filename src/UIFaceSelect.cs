/*
 * Builds a grid of face icons from the chat face table when it starts. A click sends the chosen
 * face's id to the listeners of m_eventOnFaceSelect, then the picker destroys itself. Icons and
 * face ids are kept in two lists filled in step, so an icon's index in one gives its id in the
 * other.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picker of chat faces: one icon per face of the face table; a click hands [face id] to
/// m_eventOnFaceSelect and closes the picker, the close button closes it without a pick.
/// </summary>
public class UIFaceSelect : MonoBehaviour
{
    public UIGrid m_kGrid;
    public GameObject m_kItemTemplate;      // a UITexture
    public GameObject m_kBtnClose;

    public event OnListItemSelect m_eventOnFaceSelect;

    private List<GameObject> m_kItems = new List<GameObject>();
    /// <summary>
    /// Same order as m_kItems: entry i is the id of icon i.
    /// </summary>
    private List<int> m_kFaceIDs = new List<int>();

    void Start()
    {
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
        // Without a template or grid no icons are made, but the close button still works.
        if (m_kItemTemplate == null || m_kGrid == null)
        {
            return;
        }
        m_kItemTemplate.SetActive(false);

        List<CSVChatFace.Item> kFaces = new List<CSVChatFace.Item>(CSVChatFace.Instance().m_kItems.Values);
        // Sorted by id so the icons always appear in id order, whatever order the table's
        // dictionary yields.
        kFaces.Sort(delegate(CSVChatFace.Item a, CSVChatFace.Item b) { return a.id.CompareTo(b.id); });
        foreach (CSVChatFace.Item kFace in kFaces)
        {
            GameObject kGo = NGUITools.AddChild(m_kGrid.gameObject, m_kItemTemplate);
            kGo.SetActive(true);
            UITexture kTex = kGo.GetComponentInChildren<UITexture>();
            if (kTex != null)
            {
                RenderUtility.LoadUITexture(kTex, kFace.strPath, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            }
            UIEventListener.Get(kGo).onClick += OnFaceClick;
            m_kItems.Add(kGo);
            m_kFaceIDs.Add(kFace.id);
        }
        m_kGrid.Reposition();
    }

    private void OnFaceClick(GameObject kGo)
    {
        int nIndex = m_kItems.IndexOf(kGo);
        if (nIndex < 0)
        {
            return;
        }
        if (m_eventOnFaceSelect != null)
        {
            // Listeners get a one-element list holding the face id.
            List<int> kList = new List<int>();
            kList.Add(m_kFaceIDs[nIndex]);
            m_eventOnFaceSelect(kList);
        }
        Destroy(gameObject);
    }

    private void OnClose(GameObject kGo)
    {
        Destroy(gameObject);
    }
}
