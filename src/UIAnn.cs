/*
 * Shows the announcement text with scroll arrows; on confirm it shows the login button and closes
 * itself. Update puts the game's announcement content into the label once it is non-empty and then
 * counts lines again. When the text is taller than 14 lines, DisplayMoveable sets the up and down
 * arrows from the clipped panel's y position.
 */
using UnityEngine;

/// <summary>
// 公告
// </summary>
public class UIAnn : MonoBehaviour {


    public GameObject m_kConfirm;
    public UILabel m_kLabel;
    public GameObject m_kPictureUp;
    public GameObject m_kPictureDown;
    public UIPanel m_kPanelDrag;

    // 用于作为公告是否显示完全的判断，如果内容为空或处理失败，该值依旧为false，保持界面存在。
    private bool _IsContentShown = false;

    private int m_iMaxLineNum = 14;
    private float m_fTopY = -47;
    private float m_fBottomY;
    private float wordSize = 20;
    private bool m_bMoveAble = false;


    void Awake()
    {
        UIEventListener.Get(m_kConfirm).onClick += OnConfirm;
        LineNumCount();


    }

    void OnConfirm(GameObject kGo)
    {
        GameObject loginBoard = GameObject.Find("UI_LOGIN_Prefab(Clone)");
        if (loginBoard == null)
        {
            // Without the login board or its receiver, the announcement stays open.
            return;
        }
        UILoginReciever reveiver = loginBoard.GetComponent<UILoginReciever>();

        if (reveiver == null)
        {
            return;
        }

        reveiver.ShowLoginBtn();
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Ann);
    }



    void Update()
    {
        if (!_IsContentShown && Game.Instance().AnnouncementContent.Length > 0)
        {
            m_kLabel.text = Game.Instance().AnnouncementContent;
            LineNumCount();
            _IsContentShown = true;
        }

       DisplayMoveable();


    }

    void LineNumCount()
    {
        Vector2 aa = m_kLabel.relativeSize;
        if (aa.y > m_iMaxLineNum)
        {
            m_bMoveAble = true;
            // The lower limit is the top less 20 per extra line: with 20 lines it is -47 - 6 * 20
            // = -167.
            m_fBottomY = m_fTopY - (m_kLabel.relativeSize.y - m_iMaxLineNum) * wordSize;
        }
        else
        {
            m_bMoveAble = false;
        }
    }

    void DisplayMoveable()
    {
        // Above the top only the down arrow shows, between the limits both show, and below the
        // bottom only the up arrow shows.
        if (m_bMoveAble)
        {
            if (m_kPanelDrag.clipRange.y > m_fTopY)
            {
                m_kPictureUp.gameObject.SetActive(false);
                m_kPictureDown.gameObject.SetActive(true);
            }
            else
            {
                if ((m_kPanelDrag.clipRange.y < m_fTopY) && (m_kPanelDrag.clipRange.y > m_fBottomY))
                {
                    m_kPictureUp.gameObject.SetActive(true);
                    m_kPictureDown.gameObject.SetActive(true);
                }
            }
            if (m_kPanelDrag.clipRange.y < m_fBottomY)
            {
                m_kPictureUp.gameObject.SetActive(true);
                m_kPictureDown.gameObject.SetActive(false);
            }
        }
    }
}
