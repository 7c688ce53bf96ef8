/*
 * Shows a popup list of friends for an invitation. SetData fills a growing pool of items cloned
 * from a template, and SelectFriend toggles IDs in a multi-selection. Confirm sends the chosen IDs
 * upward as "InviteFriend" and then closes.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;
using System;

public class UIFriendList : MonoBehaviour {

    public GameObject m_kBtnClose;
    public GameObject m_kBtnConfirm;

    public UITeamBattleFriendItem m_kItem;
    public UIGrid m_kGrid;

    private List<UITeamBattleFriendItem> kFriendList = new List<UITeamBattleFriendItem>();

    private int m_nSelectFriendId = -1;
    private List<int> kListSelectFriend = new List<int>();

	void Start ()
    {
        UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;
	}

    public void SetData(List<FriendData> kList)
    {
        m_kItem.gameObject.SetActive(false);

        if (kList == null) return;

        // The pool only grows; existing items are reused and rebound in order.
        if (kList.Count > kFriendList.Count)
        {
            int iCount = kList.Count - kFriendList.Count;
            for (int i = 0; i < iCount; ++i)
            {
                GameObject rObj = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
                UITeamBattleFriendItem item = rObj.GetComponent<UITeamBattleFriendItem>();
                if (item == null) return;

                kFriendList.Add(item);
            }
        }

        for (int i = 0; i < kFriendList.Count; ++i)
        {
            if (i >= kList.Count) break;

            kFriendList[i].SetData(kList[i]);
        }

        m_kGrid.repositionNow = true;

        gameObject.SetActive(true);
    }

    public void SelectFriend(int nId)
    {
        // Picking the same ID a second time removes it, and every item's highlight is then redone
        // from the selection.
        if(kListSelectFriend.Contains(nId))
        {
            kListSelectFriend.Remove(nId);
        }
        else
        {
            kListSelectFriend.Add(nId);
        }
        for (int i = 0; i < kFriendList.Count; ++i)
        {
            if(kListSelectFriend.Contains(kFriendList[i].GetFriendID()))
            {
                kFriendList[i].SetSelect(true);
            }
            else
            {
                kFriendList[i].SetSelect(false);
            }
        }
    }

    void OnClose(GameObject kGo)
    {
        // 重新打开弹框
        Singleton<UIManager>.Instance().OnCloseFriendList();

        // 关掉本身
        GameObject.Destroy(gameObject);
    }

    void OnConfirm(GameObject kGo)
    {
        // Confirm needs at least one pick.
        if (kListSelectFriend.Count <= 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Friend_SelectOneFriend); 
            return;
        }

        // Every component on this object or its parents with an InviteFriend method receives the
        // ID list.
        SendMessageUpwards("InviteFriend", kListSelectFriend);

        OnClose(null);
    }
}
