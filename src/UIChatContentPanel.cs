/*
 * RefreshMsg keeps a pool of clones of the hidden template m_kItem. It grows the pool to the
 * message count, fills one clone per message in list order and hides any clones left over. It then
 * points the spring at the overflow below the visible height. The pool never shrinks, so a shorter
 * list later reuses the first clones and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Message list of the chosen chat channel: one UIMainChatContentItem per message, stacked from
/// the top by each message's height, the list springing to show the newest.
/// </summary>
public class UIChatContentPanel : MonoBehaviour
{
    public UIMainChatContentItem m_kItem;
    public GameObject m_kContent;
    public SpringPanel m_kSpring;
    public float m_fVisibleHeight = 400f;

    private List<UIMainChatContentItem> m_kItems = new List<UIMainChatContentItem>();

    void Awake()
    {
        // The template only serves as the source for clones, so it stays hidden and never shows as
        // a message itself.
        if (m_kItem != null)
        {
            m_kItem.gameObject.SetActive(false);
        }
    }

    public void RefreshMsg(List<ChatMessage> kMsgList)
    {
        if (m_kItem == null)
        {
            return;
        }
        // With no content object set, clones go under the template's own parent.
        GameObject kParent = (m_kContent != null) ? m_kContent : m_kItem.transform.parent.gameObject;
        // Only the missing clones are created; existing ones are reused on later calls.
        while (m_kItems.Count < kMsgList.Count)
        {
            GameObject kGo = NGUITools.AddChild(kParent, m_kItem.gameObject);
            m_kItems.Add(kGo.GetComponent<UIMainChatContentItem>());
        }

        // fY is the running height of the rows placed so far. Each row sits at -fY, so row i
        // starts where rows 0 to i-1 end and the list grows downward.
        float fY = 0f;
        for (int i = 0; i < m_kItems.Count; ++i)
        {
            UIMainChatContentItem kItem = m_kItems[i];
            if (i >= kMsgList.Count)
            {
                kItem.gameObject.SetActive(false);
                continue;
            }
            kItem.gameObject.SetActive(true);
            kItem.SetData(kMsgList[i]);
            kItem.transform.localPosition = new Vector3(0f, -fY, 0f);
            fY += kItem.m_fOffsetY;
        }

        if (m_kSpring != null)
        {
            // The target y is how far the stacked height exceeds the visible height. For example,
            // rows totalling 520 against 400 give 120; rows totalling 300 give 0, and the list
            // stays at the top. An empty list also gives 0.
            m_kSpring.target.y = Mathf.Max(0f, fY - m_fVisibleHeight);
            m_kSpring.enabled = true;
        }
    }
}
