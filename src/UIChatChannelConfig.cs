/*
 * Edits a list of filter ids that is handed to UIMainChatPanel on confirm. Each filter button at
 * index i stands for id i+1 in m_kFilterList, and the button and sprite lists are matched by the
 * same index. Clicks toggle single ids, the all button selects or clears every id, and RefreshUI
 * redraws the sprites after each change. Confirm passes the list to SetFilterList and hides the
 * panel, while SetFliter replaces the list from outside.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIChatChannelConfig : MonoBehaviour
{
    public UIMainChatPanel m_kMainPanel;
    public GameObject m_kBtnAll;
    public UISprite m_kSprAll;
    public GameObject m_kBtnConfirm;
    public GameObject m_kBtnClose;
    
    public List<GameObject> m_kFilterBtnList = new List<GameObject>();
    public List<UISprite> m_kFilterBtnSprList = new List<UISprite>();

    /// <summary>
    /// Selected filter ids, counted from 1; the list starts empty.
    /// </summary>
    private List<int> m_kFilterList = new List<int>();

    void Start()
    {
        for (int i = 0; i < m_kFilterBtnList.Count; ++i)
        {
            UIEventListener.Get(m_kFilterBtnList[i]).onClick += OnClick;
        }
        UIEventListener.Get(m_kBtnAll).onClick += OnChooseAll;
        UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;
        UIEventListener.Get(m_kBtnClose).onClick += OnClose;

        if (m_kFilterList == null && m_kFilterList.Count < 1)
        {
            OnChooseAll(null);
        }
        else
        {
            RefreshUI();
        }
    }

    /// <summary>
    /// Maps the clicked button to its id, index plus one, and ignores a sender not in the list; the
    /// id is then toggled, e.g. the second button adds or removes 2.
    /// </summary>
    private void OnClick(GameObject kGo)
    {
        int id = -1;
        for (int i = 0; i < m_kFilterBtnList.Count; ++i)
        {
            if (kGo == m_kFilterBtnList[i])
            {
                id = i + 1;
                break;
            }
        }

        if (id < 0)
        {
            return;
        }

        if (m_kFilterList.Contains(id))
        {
            m_kFilterList.Remove(id);
        }
        else
        {
            m_kFilterList.Add(id);
        }

        RefreshUI();
    }

    private void RefreshUI()
    {
        for (int i = 0; i < m_kFilterBtnSprList.Count; ++i)
        {
            if (m_kFilterList.Contains(i + 1))
            {
                m_kFilterBtnSprList[i].spriteName = "ButtonChoose_Tex";
            }
            else
            {
                m_kFilterBtnSprList[i].spriteName = "ButtonNot_Tex";
            }

        }

        // The all sprite shows as chosen only when the number of ids equals the number of filter
        // sprites.
        if (m_kFilterList.Count == m_kFilterBtnSprList.Count)
        {
            m_kSprAll.spriteName = "ButtonChoose_Tex";
        }
        else
        {
            m_kSprAll.spriteName = "ButtonNot_Tex";
        }
    }

    /// <summary>
    /// Toggles between all and none: with fewer ids than buttons the list becomes 1 to n, and with
    /// all selected it is emptied.
    /// </summary>
    private void OnChooseAll(GameObject kGo)
    {
        if (m_kFilterList.Count < m_kFilterBtnList.Count && m_kFilterList.Count >= 0)
        {
            m_kFilterList.Clear();
            for (int i = 0; i < m_kFilterBtnList.Count; ++i)
            {
                m_kFilterList.Add(i + 1);
            }
        }
        else
        {
            m_kFilterList.Clear();
        }

        RefreshUI();
    }

    private void OnConfirm(GameObject kGo)
    {
        m_kMainPanel.SetFilterList(m_kFilterList);
        OnClose(null);
    }
    
    private void OnClose(GameObject kGo)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Keeps the caller's list object itself, so later toggles change that same list.
    /// </summary>
    public void SetFliter(List<int> klist)
    {
        m_kFilterList = klist;
    }
}
