using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolling list built from a list of data objects: SetData makes one copy of m_kCloneItem per
/// entry under m_kGrid and hands it its entry. A click on an item selects it by selectType (at
/// most maxSelect items when that is above zero in multi mode) and sends OnDragItemSelect with
/// { data, (int)SelectAction } up the parents.
/// </summary>
public class UT_UIDragPanel : MonoBehaviour
{
    public enum SelectType
    {
        None,                   // clicks select nothing
        Single_Select,          // one item at most; clicking it again unselects it
        Single_Need_Select,     // always one item once any is picked; clicking it again keeps it
        Multi_Select,           // each click toggles its item
    }

    public UIDragBaseItem m_kCloneItem;
    public UIGrid m_kGrid;
    public SelectType selectType = SelectType.None;
    public int maxSelect = 0;

    private List<object> m_kData = new List<object>();
    private List<UIDragBaseItem> m_kItems = new List<UIDragBaseItem>();
    private List<object> m_kSelected = new List<object>();
    /// <summary>
    /// Indices selected before SetData brings the entries they point at; SetData applies them.
    /// </summary>
    private List<int> m_kPendingSelect = new List<int>();

    /// <summary>
    /// Shows kData. The selection of the old list is dropped; indices selected since the last
    /// SetData that the old list did not hold are applied to the new one.
    /// </summary>
    public void SetData(List<object> kData)
    {
        m_kData = (kData != null) ? new List<object>(kData) : new List<object>();
        m_kSelected.Clear();
        for (int i = 0; i < m_kPendingSelect.Count; ++i)
        {
            int index = m_kPendingSelect[i];
            if (index >= 0 && index < m_kData.Count && !m_kSelected.Contains(m_kData[index]))
            {
                m_kSelected.Add(m_kData[index]);
            }
        }
        m_kPendingSelect.Clear();

        RebuildItems();
    }

    public List<object> GetData()
    {
        return m_kData;
    }

    /// <summary>
    /// The selected entries in list order.
    /// </summary>
    public List<object> GetSelected()
    {
        List<object> kList = new List<object>();
        for (int i = 0; i < m_kData.Count; ++i)
        {
            if (m_kSelected.Contains(m_kData[i]))
            {
                kList.Add(m_kData[i]);
            }
        }
        return kList;
    }

    /// <summary>
    /// Selects or unselects the entry at index; an index past the list is kept for the next
    /// SetData.
    /// </summary>
    public void SetSelected(int index, bool bSelected)
    {
        if (index < 0)
        {
            return;
        }
        if (index >= m_kData.Count)
        {
            if (bSelected)
            {
                if (!m_kPendingSelect.Contains(index))
                {
                    m_kPendingSelect.Add(index);
                }
            }
            else
            {
                m_kPendingSelect.Remove(index);
            }
            return;
        }

        object kData = m_kData[index];
        if (bSelected)
        {
            if (selectType != SelectType.Multi_Select)
            {
                UnselectAllBut(kData);
            }
            Select(kData);
        }
        else
        {
            Unselect(kData);
        }
    }

    private UIGrid GetGrid()
    {
        if (m_kGrid == null)
        {
            m_kGrid = GetComponentInChildren<UIGrid>();
        }
        return m_kGrid;
    }

    private void RebuildItems()
    {
        for (int i = 0; i < m_kItems.Count; ++i)
        {
            if (m_kItems[i] != null)
            {
                m_kItems[i].gameObject.SetActive(false);
                Destroy(m_kItems[i].gameObject);
            }
        }
        m_kItems.Clear();

        if (m_kCloneItem == null)
        {
            return;
        }
        // The template itself is not a row of the list.
        m_kCloneItem.gameObject.SetActive(false);

        UIGrid kGrid = GetGrid();
        GameObject kParent = (kGrid != null) ? kGrid.gameObject : gameObject;
        for (int i = 0; i < m_kData.Count; ++i)
        {
            GameObject kGo = NGUITools.AddChild(kParent, m_kCloneItem.gameObject);
            kGo.name = string.Format("{0:D4}", i);
            kGo.SetActive(true);
            UIDragBaseItem kItem = kGo.GetComponent<UIDragBaseItem>();
            m_kItems.Add(kItem);
            if (kItem == null)
            {
                continue;
            }
            kItem.Data = m_kData[i];
            kItem.SetDragSelect(m_kSelected.Contains(m_kData[i]));
            UIEventListener.Get(kGo).onClick += OnItemClick;
        }

        if (kGrid != null)
        {
            kGrid.Reposition();
        }
    }

    private UIDragBaseItem FindItem(object kData)
    {
        int index = m_kData.IndexOf(kData);
        if (index < 0 || index >= m_kItems.Count)
        {
            return null;
        }
        return m_kItems[index];
    }

    private void Select(object kData)
    {
        if (m_kSelected.Contains(kData))
        {
            return;
        }
        m_kSelected.Add(kData);
        UIDragBaseItem kItem = FindItem(kData);
        if (kItem != null)
        {
            kItem.SetDragSelect(true);
        }
        Notify(kData, SelectAction.Select);
    }

    private void Unselect(object kData)
    {
        if (!m_kSelected.Remove(kData))
        {
            return;
        }
        UIDragBaseItem kItem = FindItem(kData);
        if (kItem != null)
        {
            kItem.SetDragSelect(false);
        }
        Notify(kData, SelectAction.Cancel);
    }

    private void UnselectAllBut(object kKeep)
    {
        List<object> kOld = new List<object>(m_kSelected);
        for (int i = 0; i < kOld.Count; ++i)
        {
            if (kOld[i] != kKeep)
            {
                Unselect(kOld[i]);
            }
        }
    }

    private void Notify(object kData, SelectAction eAction)
    {
        SendMessageUpwards("OnDragItemSelect", new object[] { kData, (int)eAction }, SendMessageOptions.DontRequireReceiver);
    }

    private void OnItemClick(GameObject kGo)
    {
        int index = m_kItems.IndexOf(kGo.GetComponent<UIDragBaseItem>());
        if (index < 0 || index >= m_kData.Count)
        {
            return;
        }
        object kData = m_kData[index];
        bool bSelected = m_kSelected.Contains(kData);

        switch (selectType)
        {
            case SelectType.Single_Select:
                if (bSelected)
                {
                    Unselect(kData);
                }
                else
                {
                    UnselectAllBut(kData);
                    Select(kData);
                }
                break;
            case SelectType.Single_Need_Select:
                if (!bSelected)
                {
                    UnselectAllBut(kData);
                    Select(kData);
                }
                break;
            case SelectType.Multi_Select:
                if (bSelected)
                {
                    Unselect(kData);
                }
                else if (maxSelect <= 0 || m_kSelected.Count < maxSelect)
                {
                    Select(kData);
                }
                break;
            default:
                break;
        }
    }
}
