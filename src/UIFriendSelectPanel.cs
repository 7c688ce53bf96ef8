/*
 * Shows a pop-up of up to 20 pooled friend rows from which the player picks one, then returns the
 * picked player ID to a caller's callback. Init must run before any other call: it clones the row
 * template 20 times under the grid, hides them and wires the close and OK buttons. Callers then
 * call Reset, feed friends in through AddItem, which fills slots in order, and set the callback
 * with SetSelectFriendFunc. Rows call SetSelectFriend when clicked, and OK passes that ID on and
 * hides the panel.
 */
using ProtoBuf;
using sanguoprotocol;
using System;
using UnityEngine;

public class UIFriendSelectPanel : MonoBehaviour
{
    /// <summary>
    /// SetSelectFriendFunc assigns this field directly, so each call replaces the earlier callback
    /// instead of adding to it.
    /// </summary>
    public event UIFriendSelectPanel.FuncSelectFriend m_kHandlerFunc;
    private const int ms_nMaxReqFriendItemCount = 20;
    private UIFriendSelectItem[] m_kBaseItems = new UIFriendSelectItem[20];
    public GameObject m_kBtnClose;
    public GameObject m_kBtnOK;
    public bool m_bShowAddBtn;
    private int m_iSelectPlayerID;
    public GameObject m_kGirdBase;
    public GameObject m_kUIFriendSelectItem;
    /// <summary>
    /// Next free slot; AddItem moves it forward and Reset sets it back to 0.
    /// </summary>
    private int m_iShowIndex;

    public delegate void FuncSelectFriend(int iPlayerID);

    private void Start()
    {
    }

    public void Init()
    {
        for (int i = 0; i < 20; i++)
        {
            GameObject gameObject = NGUITools.AddChild(this.m_kGirdBase.gameObject, this.m_kUIFriendSelectItem);
            this.m_kBaseItems[i] = gameObject.GetComponent<UIFriendSelectItem>();
            if (this.m_kBaseItems[i] != null)
            {
                // Each row learns its slot index here, and SetSelectFriend later uses that index
                // to pick which row to highlight.
                this.m_kBaseItems[i].Init(this, i, this.m_bShowAddBtn);
                this.m_kBaseItems[i].gameObject.SetActive(false);
            }
        }
        // The template is hidden only after all clones are made; each clone is hidden on its own
        // above.
        this.m_kUIFriendSelectItem.SetActive(false);
        UIGrid component = this.m_kGirdBase.GetComponent<UIGrid>();
        if (component != null)
        {
            component.repositionNow = true;
        }
        UIEventListener.Get(this.m_kBtnClose).onClick += new UIEventListener.VoidDelegate(this.OnBtnCloseClick);
        UIEventListener.Get(this.m_kBtnOK).onClick += new UIEventListener.VoidDelegate(this.OnBtnOKClick);
    }

    public void SetSelectFriendFunc(UIFriendSelectPanel.FuncSelectFriend Func)
    {
        this.m_kHandlerFunc = Func;
    }

    public void Reset()
    {
        for (int i = 0; i < 20; i++)
        {
            if (this.m_kBaseItems[i] != null)
            {
                this.m_kBaseItems[i].SetSelectData(false);
                this.m_kBaseItems[i].gameObject.SetActive(false);
            }
        }
        this.m_iSelectPlayerID = 0;
        this.m_iShowIndex = 0;
    }

    public void AddItem(FriendData rData)
    {
        // Friends past the 20th are dropped without notice.
        if (this.m_iShowIndex >= 20)
        {
            return;
        }
        // If a slot has no row component, the index is not advanced, so the next friend tries the
        // same slot.
        if (this.m_kBaseItems[this.m_iShowIndex] != null)
        {
            this.m_kBaseItems[this.m_iShowIndex].gameObject.SetActive(true);
            this.m_kBaseItems[this.m_iShowIndex].SetData(rData);
            this.m_iShowIndex++;
        }
    }

    private void OnBtnCloseClick(GameObject go)
    {
        this.CloseUI();
    }

    private void OnEnable()
    {
        // Replays the opening animation each time the panel is shown.
        ResourceMgr.ReplayAnimatioinForwards(base.gameObject, 1.5f);
    }

    private void CloseUI()
    {
        base.gameObject.SetActive(false);
    }

    private void OnBtnOKClick(GameObject go)
    {
        // Sends the last selected ID, which is 0 if nothing was picked since the last Reset.
        if (this.m_kHandlerFunc != null)
        {
            this.m_kHandlerFunc(this.m_iSelectPlayerID);
        }
        base.gameObject.SetActive(false);
    }

    public void SetSelectFriend(int iPlayerID, int iIndex)
    {
        for (int i = 0; i < 20; i++)
        {
            if (this.m_kBaseItems[i] != null)
            {
                // Highlights only the clicked slot and clears the rest.
                this.m_kBaseItems[i].SetSelectData(iIndex == i);
            }
        }
        this.m_iSelectPlayerID = iPlayerID;
    }
}
