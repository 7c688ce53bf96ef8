using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks a training book for one slot of a warrior: lists the books of the slot's type (by colour
/// when asked), with a first "take off" entry when the slot may be emptied. A click on a book hands
/// [book id] to m_eventOnBookSelect, the take-off entry hands [0]; both close the list.
/// </summary>
public class UIBookSelect : MonoBehaviour
{
    public GameObject m_kGrid;
    public GameObject m_kItemTemplate;      // a UITexture icon with a UILabel name below it
    public GameObject m_kRemoveItem;
    public GameObject m_kBtnClose;

    public event OnListItemSelect m_eventOnBookSelect;

    private List<GameObject> m_kItems = new List<GameObject>();
    private List<int> m_kBookIDs = new List<int>();

    void Start()
    {
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
        if (m_kRemoveItem != null)
        {
            UIEventListener.Get(m_kRemoveItem).onClick += OnRemove;
        }
        if (m_kItemTemplate != null)
        {
            m_kItemTemplate.SetActive(false);
        }
    }

    /// <summary>
    /// nGridType is the slot's book type; bCanRemove adds the take-off entry.
    /// </summary>
    public void SetParams(int nGridType, EBookSelectSortType eSortType, bool bCanRemove)
    {
        List<CSVTrainingBookInfo.Item> kBooks = new List<CSVTrainingBookInfo.Item>();
        foreach (CSVTrainingBookInfo.Item kItem in CSVTrainingBookInfo.Instance().m_kItems.Values)
        {
            if (kItem.nType == nGridType)
            {
                kBooks.Add(kItem);
            }
        }
        if (eSortType == EBookSelectSortType.EBSS_Color)
        {
            // Higher books (better colour) first, then by id.
            kBooks.Sort(delegate(CSVTrainingBookInfo.Item a, CSVTrainingBookInfo.Item b)
            {
                if (a.nLevel != b.nLevel)
                {
                    return b.nLevel.CompareTo(a.nLevel);
                }
                return a.id.CompareTo(b.id);
            });
        }

        if (m_kRemoveItem != null)
        {
            m_kRemoveItem.SetActive(bCanRemove);
        }

        foreach (GameObject kOld in m_kItems)
        {
            Destroy(kOld);
        }
        m_kItems.Clear();
        m_kBookIDs.Clear();
        if (m_kItemTemplate == null || m_kGrid == null)
        {
            return;
        }

        foreach (CSVTrainingBookInfo.Item kBook in kBooks)
        {
            GameObject kGo = NGUITools.AddChild(m_kGrid, m_kItemTemplate);
            kGo.SetActive(true);
            UITexture kIcon = kGo.GetComponentInChildren<UITexture>();
            if (kIcon != null)
            {
                RenderUtility.LoadUITexture(kIcon, kBook.strIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            }
            UILabel kName = kGo.GetComponentInChildren<UILabel>();
            if (kName != null)
            {
                kName.text = ConstString.Lan(kBook.strName);
            }
            UIEventListener.Get(kGo).onClick += OnBookClick;
            m_kItems.Add(kGo);
            m_kBookIDs.Add(kBook.id);
        }
        UIGrid kGrid = m_kGrid.GetComponent<UIGrid>();
        if (kGrid != null)
        {
            kGrid.Reposition();
        }
    }

    private void OnBookClick(GameObject kGo)
    {
        int nIndex = m_kItems.IndexOf(kGo);
        if (nIndex < 0)
        {
            return;
        }
        Answer(m_kBookIDs[nIndex]);
    }

    private void OnRemove(GameObject kGo)
    {
        Answer(0);
    }

    private void Answer(int nBookID)
    {
        if (m_eventOnBookSelect != null)
        {
            List<int> kList = new List<int>();
            kList.Add(nBookID);
            m_eventOnBookSelect(kList);
        }
        OnClose(null);
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_BookSelect);
    }
}
