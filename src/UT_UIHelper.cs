using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers for label text (a label a panel may lack) and for the rows of a list made from a template (labels and
/// buttons found among a row's children by name).
/// </summary>
public class UT_UIHelper
{
    /// <summary>
    /// Wraps text in a colour code and its closing tag, e.g. AddColor("10", "[FF0000]") gives
    /// "[FF0000]10[-]".
    /// </summary>
    public static string AddColor(string strText, string strColor)
    {
        return strColor + strText + "[-]";
    }

    /// <summary>
    /// Sets the text of kLabel; nothing when the panel has no such label.
    /// </summary>
    public static void SetText(UILabel kLabel, string strText)
    {
        if (kLabel != null)
        {
            kLabel.text = strText;
        }
    }

    /// <summary>
    /// Sets the text of the label strName among kItem's children; nothing when there is none.
    /// </summary>
    public static void SetChildText(GameObject kItem, string strName, string strText)
    {
        Transform kChild = kItem.transform.Find(strName);
        UILabel kLabel = (kChild != null) ? kChild.GetComponent<UILabel>() : null;
        if (kLabel != null)
        {
            kLabel.text = strText;
        }
    }

    /// <summary>
    /// Shows or hides the child strName of kItem; nothing when there is none.
    /// </summary>
    public static void SetChildActive(GameObject kItem, string strName, bool bActive)
    {
        Transform kChild = kItem.transform.Find(strName);
        if (kChild != null)
        {
            kChild.gameObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// Adds kFunc to the clicks of the child strName of kItem; nothing when there is none.
    /// </summary>
    public static void HookChildClick(GameObject kItem, string strName, UIEventListener.VoidDelegate kFunc)
    {
        Transform kChild = kItem.transform.Find(strName);
        if (kChild != null)
        {
            UIEventListener.Get(kChild.gameObject).onClick += kFunc;
        }
    }

    /// <summary>
    /// The index of the row that kGo is, or is a direct child of (a button of the row); -1 when
    /// it belongs to none.
    /// </summary>
    public static int IndexOfItem(List<GameObject> kItems, GameObject kGo)
    {
        for (int i = 0; i < kItems.Count; ++i)
        {
            if (kItems[i] == kGo || kGo.transform.parent == kItems[i].transform)
            {
                return i;
            }
        }
        return -1;
    }
}
