/*
 * A clickable item that hands its stored integer to a delegate set through SetDealer, loads a
 * button texture by name, and toggles an effect object.
 */
using UnityEngine;

public class UIButtonArrayItem : MonoBehaviour
{
    public UITexture m_kTexBox;
    public GameObject m_kFx;

    public delegate void OnClickRspond(int iItemContent);
    private OnClickRspond m_kClickDealer = null;
    private int m_kItemContent = 0;

    void Start()
    {

    }

    void Update()
    {
    }

    /// <summary>
    /// SetDealer must have been called before a click, because the stored delegate is invoked
    /// directly with m_kItemContent.
    /// </summary>
    void OnClick()
    {
        m_kClickDealer(m_kItemContent);
    }

    public void SetDealer(OnClickRspond dealer)
    {
        m_kClickDealer = dealer;
    }


    public void SetParam(int content)
    {
        m_kItemContent = content;
    }

    /// <summary>
    /// Loads "Common/Button/" plus the name into m_kTexBox, for example "ok" gives
    /// "Common/Button/ok".
    /// </summary>
    public void SetParam(string strName)
    {
        RenderUtility.LoadUITexture(m_kTexBox, "Common/Button/" + strName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
    }

    public void SetFxState(bool flag)
    {
        m_kFx.SetActive(flag);
    }
}
