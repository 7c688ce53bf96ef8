/*
 * Runs a floating name bar that follows a world transform on screen. It shows a title texture and
 * a number sprite chosen from a CSVZhanliLevel row. SetName claims the bar, sets its text, icons
 * and a per-language offset for the number sprite. LateUpdate then projects a point above the
 * transform each frame and moves the bar there, hiding it when the point is behind the camera or
 * too far. UIPlayerNameBarMgr pools these bars through m_bInUse.
 */
using UnityEngine;

public class UIPlayerNameBarItem : MonoBehaviour {

    public UILabel m_kName;
    public UITexture m_kTexZhanliIcon;
    public UISprite m_sprNumIcon;
    /// <summary>
    /// Kept from SetName so _setPosition knows whether to bring the icons back when the target
    /// returns into range.
    /// </summary>
    private int m_iLevel = 0;

    //对应的建筑物
    public Transform m_kTrans { get; set; }//Statue
    /// <summary>
    /// Set by SetName and cleared by UIPlayerNameBarMgr.Release; the manager treats false as free
    /// for reuse.
    /// </summary>
    public bool m_bInUse { get; set; } //是否被使用

	void Start () {
	}

    /// <summary>
    /// Repositions after all Update calls each frame, using the target's position for that frame.
    /// </summary>
    void LateUpdate()
    {
        _setPosition();
    }

    public void SetName(string strName, Transform kTrans, int iLevel)
    {
        //设置是否在使用
        gameObject.SetActive(true);
        m_bInUse = true;
        m_kTrans = kTrans;
        m_kName.text = strName;

        // An empty name hides the title icon here, but _setIcon below sets its visibility again
        // from the level.
        if(m_kName.text == string.Empty)
        {
            m_kTexZhanliIcon.gameObject.SetActive(false);
        }
        else
        {
            m_kTexZhanliIcon.gameObject.SetActive(true);
            m_kTexZhanliIcon.MakePixelPerfect();
        }
        _setIcon(iLevel);
        m_iLevel = iLevel;
        // Only the number sprite's local position differs by language; every listed case uses the
        // same scale, and other languages leave the sprite unchanged.
        switch (Singleton<SdkInterface>.Instance().Data.Language)
        {
            case RegionLanguage.SimpleChinese:
                m_sprNumIcon.transform.localPosition = new Vector3(4.5f, 38f, 5f);
                m_sprNumIcon.transform.localScale = new Vector3(11f, 16f, 1f);
                break;
            case RegionLanguage.Japanese:
                m_sprNumIcon.transform.localPosition = new Vector3(30f, 36f, 5f);
                m_sprNumIcon.transform.localScale = new Vector3(11f, 16f, 1f);
                break;
            case RegionLanguage.Thailand:
                m_sprNumIcon.transform.localPosition = new Vector3(23f, 36f, -1f);
                m_sprNumIcon.transform.localScale = new Vector3(11f, 16f, 1f);
                break;
            case RegionLanguage.English:
                m_sprNumIcon.transform.localPosition = new Vector3(37.1272f, 38f, 5f);
                m_sprNumIcon.transform.localScale = new Vector3(11f, 16f, 1f);
                break;
            case RegionLanguage.Vietnam:
                m_sprNumIcon.transform.localPosition = new Vector3(23f, 36f, -1f);
                m_sprNumIcon.transform.localScale = new Vector3(11f, 16f, 1f);
                break;
            default:
                break;
        }
    }

    public void SetNameLabColor()
    {
        m_kName.color = new Color(0.99607843f, 0.8627451f, 0f, 1);
    }

    public void _setPosition()
    {
        if (null == Camera.main)
        {
            return;
        }

        if (!m_bInUse)
        {
            return;
        }

        if (m_kTrans == null)
            return;

        // The anchor point is 1.9 units above the target.
        Vector3 kPositon = m_kTrans.position;
        kPositon.y += 1.9f; //npc模型的上方

        Vector3 kScreen = Camera.main.WorldToScreenPoint(kPositon);

        // Moves the origin from the screen's bottom-left to its centre to match the UI's centred
        // coordinates; on 1280x720 the screen point (640, 360) becomes (0, 0).
        kScreen.y -= Screen.height / 2;
        kScreen.x -= Screen.width / 2;

        // The bar shows only when the point is in front of the camera and less than 40 units deep.
        if (kScreen.z > 0f && kScreen.z < 40f)  //在摄像机的前内方
        {
            m_kName.gameObject.SetActive(true);
            // Icons return only for a positive level, matching _setIcon.
            if (m_iLevel > 0)
            {
                m_kTexZhanliIcon.gameObject.SetActive(true);
                m_sprNumIcon.gameObject.SetActive(true);
            }
            
            //根据建筑物坐标位置设置UI显示
            Vector3 pos = this.gameObject.transform.position;
            pos.x = kScreen.x;
            pos.y = kScreen.y;
            this.gameObject.transform.localPosition = pos;
        }
        else
        {
            m_kName.gameObject.SetActive(false);
            m_kTexZhanliIcon.gameObject.SetActive(false);
            m_sprNumIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Levels of zero or less hide both icons, but a texture and a sprite name are still loaded.
    /// </summary>
    private void _setIcon(int iLevel)
    {
        //不需要显示造型图标
        if (iLevel <= 0)
        {
            m_kTexZhanliIcon.gameObject.SetActive(false);
            m_sprNumIcon.gameObject.SetActive(false);
        }
        else
        {
            m_kTexZhanliIcon.gameObject.SetActive(true);
            m_sprNumIcon.gameObject.SetActive(true);
        }

        RenderUtility.LoadUITexture(m_kTexZhanliIcon, "UI/PlayerName/" + GetTileSprText(iLevel), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        m_kTexZhanliIcon.MakePixelPerfect();
        m_sprNumIcon.spriteName = GetNumSprText(iLevel);
    }

    private string GetTileSprText(int iLevel)
    {
        string strName = string.Empty;

        // Levels below 1 fall back to row 10 of CSVZhanliLevel.
        if(iLevel < 1)
        {
            iLevel = 10;
        }

        // A missing row gives an empty name, so the texture path is just the folder prefix.
        CSVZhanliLevel.Item vZhanliLevelData = CSVZhanliLevel.Instance().GetItem(iLevel);
        if (vZhanliLevelData != null)
        {
            strName = vZhanliLevelData.strCityText;
        }

        return strName;
    }

    private string GetNumSprText(int iLevel)
    {
        string strName = string.Empty;

        // There is no fallback here: a missing row, including levels below 1 when no such row
        // exists, leaves the sprite name empty.
        CSVZhanliLevel.Item vZhanliLevelData = CSVZhanliLevel.Instance().GetItem(iLevel);
        if (vZhanliLevelData != null)
        {
            strName = vZhanliLevelData.strCityNumber;
        }

        return strName; 
    }
}
