/*
 * Fills a book tip from the book table row at the given index, with the title, three stat bonuses
 * and the description text plus the icon texture, then shows the panel.
 */
using UnityEngine;

public class UITipBook : MonoBehaviour
{
    public UILabel m_kLabTitle;
    public UILabel m_kLabWuli;
    public UILabel m_kLabZhili;
    public UILabel m_kLabBingli;
    public UILabel m_kLabContent;
    public UITexture m_kTexBook;
		
	public void SetBook(int iBookIndex)
	{
	    CSVTrainingBookInfo.Item csvBook = CSVTrainingBookInfo.Instance().GetItem(iBookIndex);

        // An index with no row returns before anything is set or shown, so the panel keeps
        // whatever it held and its active state.
        if (null == csvBook)
        {
            return;
        }

        m_kLabTitle.text = csvBook.strName; // 名字
        // Each bonus is shown with a "+ " prefix, so an nWuli of 5 appears as "+ 5".
        m_kLabWuli.text = "+ " + csvBook.nWuli;   // 增加武力
        m_kLabZhili.text = "+ " + csvBook.nZhili;   // 增加智力
        m_kLabBingli.text = "+ " + csvBook.nBing;   // 增加兵力
        m_kLabContent.text = csvBook.strDesc;  // 书本描述

        RenderUtility.LoadUITexture(m_kTexBook, csvBook.strIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);

        gameObject.SetActive(true);
	}
}
