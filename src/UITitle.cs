/*
 * Drives a title bar that shows two resource counts, an animated power total with a progress bar,
 * and a rank title with a level-up effect. Unless paused, Update runs three steps each frame. The
 * resource labels refresh when the player's base-asset dirty flag changes. updateZhanliInfo
 * detects a higher power value and sets it as the target, and updateFX counts the shown number up
 * to that target over m_fShowTime seconds. Once the count reaches the target and the system
 * reports a new power level, the title sprites are swapped and PlayFX plays the level-up effect.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class UITitle : MonoBehaviour
{
    public UILabel m_kLabNumL;
    public UILabel m_kLabNumR;

    public UILabel m_lblTotalForce;
    public UISlider m_kExpBar;
    public GameObject m_kGetCardBtn;
    public GameObject m_kRetBtnR;
    public GameObject m_kRetBtnL;
    public GameObject m_kFXObj;
    /// <summary>
    /// True while a count-up is running; updateFX uses it to run its start branch once and then add
    /// to m_fClickTime.
    /// </summary>
    bool m_bFXShow = false;
    /// <summary>
    /// Seconds elapsed in the current count-up, reset to zero when a new count-up starts.
    /// </summary>
    float m_fClickTime = 0f;

    public UISprite m_kSprTitle;
    public UISprite m_kSprNum;
    public GameObject m_kBg;

    /// <summary>
    /// Range returned by GetNextLevelZhanli for the target power; updateFX maps the shown value
    /// into it for the progress bar.
    /// </summary>
    int m_iZhanliMin;
    int m_iZhanliMax;


    /// <summary>
    /// Power value fully shown; -1 means not yet set, which makes updateZhanliInfo take its
    /// first-frame branch.
    /// </summary>
    int m_iCurShowZhanli = -1;
    /// <summary>
    /// Value the count-up heads to; updateFX does nothing while the shown value is at or above it.
    /// </summary>
    int m_iTargetShowZhanli = -1;
    int m_iTmpShowZhanli = -1;
    /// <summary>
    /// Length of the count-up in seconds.
    /// </summary>
    float m_fShowTime = 2.0f;

    /// <summary>
    /// Level whose title is on screen; it is compared with the system's new level to trigger the
    /// level-up effect, then overwritten so the effect fires once per change.
    /// </summary>
    int m_iZhanliLevel = -1;

    int m_nTitleType;

    public GameObject m_kFXLevelUP;
    GameObject m_kFXLevelUPPre;

    public UISprite m_kSprNewFXTitle;
    public UISprite m_kSprNewFXNum;
    public UISprite m_kSprOldFXTitle;
    public UISprite m_kSprOldFXNum;

    public UITexture m_kTexIconL;
    public UITexture m_kTexIconR;

    bool m_bPauseUpdate = false;

    /// <summary>
    /// Chooses which resources the two icons show; the cases must match those in updateAssetInfo so
    /// that each icon sits beside its own count.
    /// </summary>
    public void SetTitleType(int nType)
    {
        m_nTitleType = nType;
        // Resetting the cached flag to -1 makes the next updateAssetInfo compare unequal to the
        // player's flag (unless that flag is itself -1), so the labels are reread for the new
        // type.
        m_nAssetDirtyflag = -1;

        switch (m_nTitleType)
        {
            case 1:
                {
                    RenderUtility.LoadUITexture(m_kTexIconL, "Common/ResouceIcon/Small/icon_small_cardsoul_Tex");
                    RenderUtility.LoadUITexture(m_kTexIconR, "Common/ResouceIcon/Small/icon_small_jade_Tex");
                    break;
                }
            case 2:
                {
                    RenderUtility.LoadUITexture(m_kTexIconL, "Common/ResouceIcon/Small/icon_small_cardsoul_Tex");
                    RenderUtility.LoadUITexture(m_kTexIconR, "Common/ResouceIcon/Small/icon_small_blood_Tex");
                    break;
                }
            case 3:
                {
                    RenderUtility.LoadUITexture(m_kTexIconL, "Common/ResouceIcon/Small/icon_small_smritireel_Tex");
                    RenderUtility.LoadUITexture(m_kTexIconR, "Common/ResouceIcon/Small/icon_small_diamond_Tex");
                    break;
                }
            default:
                {
                    RenderUtility.LoadUITexture(m_kTexIconL, "Common/ResouceIcon/Small/icon_small_cardsoul_Tex");
                    RenderUtility.LoadUITexture(m_kTexIconR, "Common/ResouceIcon/Small/icon_small_diamond_Tex");
                    break;
                }
        }
    }

    void Awake()
    {
        m_kGetCardBtn.SetActive(SYSInfoSystem.Instance().IsOpened((int)OpenFuncDesignType.Shop));

        // Height over width above 1/1.5 means the screen is 3:2 or narrower, so the layout is kept
        // as built; this early return also skips the icon loads at the end.
        if ((float)Screen.height / (float)Screen.width > 1 / 1.5f)
        {
            return;
        }

        // Example at 1920x1080: ratio 1.778, scale 1.185, background x scale about 1138,
        // moveDistance about 178, so each return button moves about 89 units outward.
        float width = (float)Screen.width / (float)Screen.height;
        float adaptScale = 1.5f;
        float scale = width / adaptScale;
        Vector3 scala = m_kBg.transform.localScale;

        m_kBg.transform.localScale = new Vector3(960 * scale, scala.y, scala.z);

        float moveDistance = 960 * scale - 960;

        Vector3 posL = m_kRetBtnL.transform.localPosition;
        Vector3 posR = m_kRetBtnR.transform.localPosition;

        // Each button's x is pushed out by half the added width, while y and z are set to fixed
        // values instead of being kept.
        m_kRetBtnL.transform.localPosition = new Vector3(posL.x - moveDistance / 2f, -4.159203f, -0.1f);
        m_kRetBtnR.transform.localPosition = new Vector3(posR.x + moveDistance / 2f, 0.8925629f, -1);

	    RenderUtility.LoadUITexture(m_kTexIconL, "Common/ResouceIcon/Small/icon_small_cardsoul_Tex");
	    RenderUtility.LoadUITexture(m_kTexIconR, "Common/ResouceIcon/Small/icon_small_diamond_Tex");
    }

    void Start()
    {
        UIEventListener.Get(m_kGetCardBtn).onClick += OnGetCard;
        UIEventListener.Get(m_kRetBtnR).onClick += OnReturn;
        UIEventListener.Get(m_kRetBtnL).onClick += OnReturnL;

        // Resetting to -1 makes the first Update show the current power at once instead of
        // animating it.
        m_iCurShowZhanli = -1;
        m_iTargetShowZhanli = -1;
        m_kFXObj.SetActive(false);

        m_kFXLevelUPPre = ResourceMgr.LoadUIResources("UI/Star_FX_ouline_Prefab");
        m_kFXLevelUP.SetActive(false);
        m_kFXLevelUPPre.SetActive(false);

        // Starting from the system's new level keeps the level-up check in updateZhanliInfo quiet
        // until that level changes again.
        m_iZhanliLevel = SYSInfoSystem.Instance().m_iNewZhanliLevel;
        m_kSprTitle.spriteName = SYSInfoSystem.Instance().GetTileSprText(SYSInfoSystem.Instance().m_iNewZhanliLevel);
        m_kSprNum.spriteName = SYSInfoSystem.Instance().GetTileLevelSprText(SYSInfoSystem.Instance().m_iNewZhanliLevel);

        // The flag lives on SYSInfoSystem, so the local character info is updated only the first
        // time any title starts.
        if (!SYSInfoSystem.Instance().bFistTimeGetCharInfo)
        {
            Singleton<ConfigSystem>.Instance().UpdateLocalCharInfo();
            SYSInfoSystem.Instance().bFistTimeGetCharInfo = true;
        }

    }
    public void SetGetCardActive(bool bActive)
    {
        m_kGetCardBtn.SetActive(bActive);
    }

    void OnDestroy()
    {
        m_kSprOldFXTitle = null;
        m_kSprOldFXNum = null;
        m_kSprNewFXTitle = null;
        m_kSprNewFXNum = null;

        Destroy(m_kFXLevelUP);
        Destroy(m_kFXLevelUPPre);
    }

    void Update()
    {
        // Pause(true) freezes the labels, the count-up and the level-up check until Pause(false).
        if(m_bPauseUpdate)
        {
            return;
        }

        updateAssetInfo();
        updateZhanliInfo();
        updateFX();
    }

    /// <summary>
    /// Last base-asset dirty flag seen; the labels are rewritten only when PlayerData reports a
    /// different one.
    /// </summary>
    int m_nAssetDirtyflag = -1;

    void updateAssetInfo()
    {
        if (m_nAssetDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets))
        {
            int nNumL = 0;
            int nNumR = 0;
            switch (m_nTitleType)
            {
                case 1:
                    {
                        nNumL = SYSInfoSystem.Instance().GetCardSoul();
                        nNumR = SYSInfoSystem.Instance().GetJade();
                        break;
                    }
                case 2:
                    {
                        nNumL = SYSInfoSystem.Instance().GetCardSoul();
                        nNumR = SYSInfoSystem.Instance().GetBlood();
                        break;
                    }
                case 3:
                    {
                        nNumL = SYSInfoSystem.Instance().GetSmritiReel();
                        nNumR = SYSInfoSystem.Instance().GetMoney();
                        break;
                    }
                default:
                    {
                        nNumL = SYSInfoSystem.Instance().GetCardSoul();
                        nNumR = SYSInfoSystem.Instance().GetMoney();
                        break;
                    }
            }
            m_kLabNumL.text = StringHelper.NumberSpilt(nNumL);
            m_kLabNumR.text = StringHelper.NumberSpilt(nNumR);
            m_nAssetDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);
        }
    }

    int m_iMaxZhanli = -1;
    void updateZhanliInfo()
    {
        // Reserved int slot 0 of the player data is read as the power value to display.
        int iMaxZhanliNow = PlayerData.Instance().GetReservedInt32Value(0);

        // First frame: show the value directly and place the bar inside its level range.
        if (m_iCurShowZhanli < 0)
        {
            m_iCurShowZhanli = iMaxZhanliNow;
            m_iTargetShowZhanli = iMaxZhanliNow;
            m_lblTotalForce.text = ConstString.UI_RankTitle02 + ": " + iMaxZhanliNow.ToString();

            m_iZhanliMin = 0;
            m_iZhanliMax = 0;
            SYSInfoSystem.Instance().GetNextLevelZhanli(m_iCurShowZhanli, ref m_iZhanliMin, ref m_iZhanliMax);
            // A zero-width range leaves the bar unchanged; otherwise min 1000, max 2000 and value
            // 1500 give 0.5.
            if (m_iZhanliMax - m_iZhanliMin > 0)
            {
                m_kExpBar.sliderValue = (float)(m_iCurShowZhanli - m_iZhanliMin) / (float)(m_iZhanliMax - m_iZhanliMin);
            }

            int iLevel = SYSInfoSystem.Instance().GetZhanliLevel();

            // A level of 0 or below hides the title sprites, though their names are still set
            // below.
            if (iLevel <= 0)
            {
                m_kSprTitle.gameObject.SetActive(false);
                m_kSprNum.gameObject.SetActive(false);
            }

            m_kSprTitle.spriteName = SYSInfoSystem.Instance().GetTileSprText(iLevel);
            m_kSprNum.spriteName = SYSInfoSystem.Instance().GetTileLevelSprText(iLevel);
        }

        // m_iMaxZhanli starts at -1, so this also runs on the first frame, where the value equals
        // the shown one and the method returns.
        if(m_iMaxZhanli != iMaxZhanliNow)
        {
            m_iMaxZhanli = iMaxZhanliNow;
            // A power that does not rise is not animated, and the rest of this call is skipped.
            if (iMaxZhanliNow <= m_iCurShowZhanli)
            {
                return;
            }

            m_iZhanliMin = 0;
            m_iZhanliMax = 0;
            // The range is computed for the new value, so updateFX fills the bar relative to the
            // level the target falls in.
            SYSInfoSystem.Instance().GetNextLevelZhanli(iMaxZhanliNow, ref m_iZhanliMin, ref m_iZhanliMax);

            m_iTargetShowZhanli = iMaxZhanliNow;
        }

        // Runs only after the count-up finishes. The main sprites take m_iUnsureZhanliLevel, while
        // the effect sprites show the old and new levels.
        if(m_iCurShowZhanli >= m_iTargetShowZhanli && m_iZhanliLevel != SYSInfoSystem.Instance().m_iNewZhanliLevel)
        {
            m_kSprTitle.spriteName = SYSInfoSystem.Instance().GetTileSprText(SYSInfoSystem.Instance().m_iUnsureZhanliLevel);
            m_kSprNum.spriteName = SYSInfoSystem.Instance().GetTileLevelSprText(SYSInfoSystem.Instance().m_iUnsureZhanliLevel);
            m_kSprNewFXTitle.spriteName = SYSInfoSystem.Instance().GetTileSprText(SYSInfoSystem.Instance().m_iNewZhanliLevel);
            m_kSprNewFXNum.spriteName = SYSInfoSystem.Instance().GetTileLevelSprText(SYSInfoSystem.Instance().m_iNewZhanliLevel);
            m_kSprOldFXTitle.spriteName = SYSInfoSystem.Instance().GetTileSprText(m_iZhanliLevel);
            m_kSprOldFXNum.spriteName = SYSInfoSystem.Instance().GetTileLevelSprText(m_iZhanliLevel);


            bool bShow = true;
            // With no earlier level there is no old title to show in the effect.
            if (m_iZhanliLevel <= 0)
            {
                bShow = false;
            }

            m_kSprOldFXTitle.gameObject.SetActive(bShow);
            m_kSprOldFXNum.gameObject.SetActive(bShow);

            m_iZhanliLevel = SYSInfoSystem.Instance().m_iNewZhanliLevel;
            StartCoroutine(PlayFX());
            // Unity's Invoke calls UpdateCharInfo by name 10 seconds later.
            this.Invoke("UpdateCharInfo", 10f);
        }
    }

    void OnGetCard(GameObject kGo)
    {
        GameObject kObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_SHOP);
        if (kObj == null)
        {
            return;
        }
        // The opened shop is moved 4 units along negative z.
        kObj.transform.localPosition += new Vector3(0, 0, -4);
    }

    void OnReturn()
    {
        OnReturn(null);
    }

    void OnReturn(GameObject kGo)
    {
        // SendMessageUpwards reaches this object and its parents; DontRequireReceiver avoids an
        // error when none of them handles OnTitleReturn.
        SendMessageUpwards("OnTitleReturn", null, SendMessageOptions.DontRequireReceiver);
    }
    void OnReturnL()
    {
        OnReturnL(null);
    }
    void OnReturnL(GameObject kGo)
    {
        SendMessageUpwards("OnTitleReturnL", null, SendMessageOptions.DontRequireReceiver);
    }
    public void SetRetL(bool bActive)
    {
        m_kRetBtnL.SetActive(bActive);
    }
    /// <summary>
    /// Counts the label linearly from m_iCurShowZhanli to m_iTargetShowZhanli over m_fShowTime
    /// seconds.
    /// </summary>
    void updateFX()
    {
        if (m_iCurShowZhanli >= m_iTargetShowZhanli) return;
        // The first frame of a count-up only starts the effect and clears the timer; no number
        // changes yet.
        if (!m_bFXShow)
        {
            m_fClickTime = 0f;
            m_bFXShow = true;
            m_kFXObj.SetActive(true);
            ResourceMgr.ReplayAnimation(m_kFXObj);
            m_iTmpShowZhanli = m_iCurShowZhanli;
            return;
        }
        m_fClickTime += Time.deltaTime;
        // Example: current 1000, target 1600, 1 of 2 seconds elapsed gives 1000 + 600 * 0.5 =
        // 1300.
        m_iTmpShowZhanli = m_iCurShowZhanli + (int)((m_iTargetShowZhanli - m_iCurShowZhanli) * (m_fClickTime / m_fShowTime));
        m_lblTotalForce.text = ConstString.UI_RankTitle02 + ": " + m_iTmpShowZhanli.ToString();
        // Finishes only once the interpolated value passes the target, slightly after m_fShowTime;
        // then the exact target is shown and the effect hidden.
        if (m_iTmpShowZhanli > m_iTargetShowZhanli)
        {
            m_lblTotalForce.text = ConstString.UI_RankTitle02 + ": " + m_iTargetShowZhanli.ToString();
            m_iCurShowZhanli = m_iTargetShowZhanli;
            m_kFXObj.SetActive(false);
            m_bFXShow = false;
            return;
        }
        // Below the range start, the bar shows the fraction of min reached, so 600 of 1200 gives
        // 0.5; above it, the bar shows the fraction through the min to max range.
        if (m_iTmpShowZhanli <= m_iZhanliMin && m_iZhanliMin > 0)
        {
            m_kExpBar.sliderValue = (float)m_iTmpShowZhanli / (float)m_iZhanliMin;
        }

        if (m_iTmpShowZhanli > m_iZhanliMin && m_iZhanliMax - m_iZhanliMin > 0)
        {
            m_kExpBar.sliderValue = (float)(m_iTmpShowZhanli - m_iZhanliMin) / (float)(m_iZhanliMax - m_iZhanliMin);
        }
    }

    /// <summary>
    /// Shows the level-up effect for 3.8 seconds with the title sprites hidden, then shows them
    /// again.
    /// </summary>
    IEnumerator PlayFX()
    {
        m_kFXLevelUP.SetActive(true);
        m_kFXLevelUPPre.SetActive(true);
        m_kSprTitle.gameObject.SetActive(false);
        m_kSprNum.gameObject.SetActive(false);
        ResourceMgr.ReplayAnimation(m_kFXLevelUPPre);
        yield return new WaitForSeconds(3.8f);
        m_kFXLevelUP.SetActive(false);
        m_kFXLevelUPPre.SetActive(false);
        m_kSprTitle.gameObject.SetActive(true);
        m_kSprNum.gameObject.SetActive(true);

    }

    public void Pause(bool pause)
    {
        m_bPauseUpdate = pause;
    }
}
