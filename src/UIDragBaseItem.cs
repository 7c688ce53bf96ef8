using UnityEngine;

/// <summary>
/// Base of the items that a UT_UIDragPanel builds from its data list. Setting Data refreshes the
/// item; the panel tells it when it is selected or unselected.
/// </summary>
public abstract class UIDragBaseItem : MonoBehaviour
{
    private object m_kData;
    private bool m_bSelected = false;

    /// <summary>
    /// The entry of the panel's list this item shows; setting it redraws the item.
    /// </summary>
    public object Data
    {
        get { return m_kData; }
        set
        {
            m_kData = value;
            RefreshData();
        }
    }

    public bool IsSelected
    {
        get { return m_bSelected; }
    }

    /// <summary>
    /// Called by the panel when the selection of this item changes.
    /// </summary>
    public void SetDragSelect(bool bSelected)
    {
        m_bSelected = bSelected;
        OnDragSelect(bSelected);
    }

    /// <summary>
    /// Draws the item from Data.
    /// </summary>
    protected abstract void RefreshData();

    /// <summary>
    /// Shows the selection; items without a selected look keep the base behaviour of doing
    /// nothing.
    /// </summary>
    protected virtual void OnDragSelect(bool bSelected)
    {
    }
}
