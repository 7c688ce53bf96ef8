/*
 * Drives a two-slot weapon screen where the player picks a right weapon first and then a left one,
 * previews what MagicWeaponSmriti would do to both enhance levels, and sends the request after
 * cost checks and a confirm box. Picks flow from the weapon list popups into the two guid fields,
 * and RefreshUI rebuilds every label, icon, cost and button texture from those guids. Update
 * watches the magic-weapon dirty flag to play the success effect and refresh after a delay. It
 * also loops the preview animation so the stat labels alternate between current and previewed
 * values. OnDisable clears both picks, so each visit starts empty.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

public class UIWeaponSmriti : MonoBehaviour 
{
    public GameObject m_kBtnAddWeaponL = null;
    public GameObject m_kBtnAddWeaponR = null;
    public GameObject m_kBtnAddWeaponLBg = null;
    public GameObject m_kBtnAddWeaponRBg = null;
    public GameObject m_kBtnConfirm = null;
    public GameObject m_kBtnHelp = null;
    public GameObject m_kObjLabelL = null;
    public GameObject m_kObjLabelR = null;
    public GameObject m_kSuccessFx = null;

    public UILabel m_kLabWeaponNameL = null;
    public UILabel m_kLabWeaponNameR = null;
    public UILabel m_kLabSmritiNum = null;
    public UILabel m_kLabDiamondNum = null;

    public UILabel m_kLabUsingState = null;
    public UILabel m_kLabLevelL = null;
    public UILabel m_kLabWuliL = null;
    public UILabel m_kLabZhiliL = null;
    public UILabel m_kLabBingliL = null;
    public UILabel m_kLabZhanliL = null;

    public UILabel m_kLabLevelR = null;
    public UILabel m_kLabWuliR = null;
    public UILabel m_kLabZhiliR = null;
    public UILabel m_kLabBingliR = null;
    public UILabel m_kLabZhanliR = null;

    public UITexture m_kTexConfrim = null;

    public UIWidgetAlphaCtrl m_kWidgetL = null;
    public UIWidgetAlphaCtrl m_kWidgetR = null;

    private UIMagicWeapon m_kWeaponIconL = null;
    private UIMagicWeapon m_kWeaponIconR = null;
    /// <summary>
    /// Guids of the picked weapons; INVALID_GUID means the slot is empty, and every refresh and
    /// confirm path branches on it.
    /// </summary>
    private int m_nWeaponGuidL = SYSMagicWeapon.INVALID_GUID;
    private int m_nWeaponGuidR = SYSMagicWeapon.INVALID_GUID;
    /// <summary>
    /// Snapshot taken when the component is built; Update compares the live flag to this value and
    /// treats any difference as a finished change to magic weapons.
    /// </summary>
    private int m_nDirtyResult = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);

    private int m_nSmritiReelNum = 0;
    private int m_nDiamondNum = 0;
    /// <summary>
    /// Enhance level fed to RefreshCost: 0 with no left weapon, otherwise the left weapon's level,
    /// and it is kept between calls so OnEnable can reuse it.
    /// </summary>
    private int m_nNeedSmritiLevel = 0;


    /// <summary>
    /// Icons are created once, parented under the add buttons and hidden until RefreshUI knows a
    /// guid; RefreshUI is called last because it uses both icons.
    /// </summary>
    void Start()
    {
        if(m_kWeaponIconL == null)
        {
            m_kWeaponIconL = SYSMagicWeapon.GetUIWeaponIcon();
            m_kWeaponIconL.transform.parent = m_kBtnAddWeaponL.transform;
            m_kWeaponIconL.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
            m_kWeaponIconL.transform.localPosition = new Vector3(10, 0, -5);
        }
        m_kWeaponIconL.gameObject.SetActive(false);


        if(m_kWeaponIconR == null)
        {
            m_kWeaponIconR = SYSMagicWeapon.GetUIWeaponIcon();
            m_kWeaponIconR.transform.parent = m_kBtnAddWeaponR.transform;
            m_kWeaponIconR.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
            m_kWeaponIconR.transform.localPosition = new Vector3(10, 0, -5);
        }
        m_kWeaponIconR.gameObject.SetActive(false);

        UIEventListener.Get( m_kBtnAddWeaponL ).onClick += OnAddWeaponL;
    	UIEventListener.Get( m_kBtnAddWeaponR ).onClick += OnAddWeaponR;
    	UIEventListener.Get( m_kBtnConfirm ).onClick += OnConfirm;
    	UIEventListener.Get( m_kBtnHelp ).onClick += OnHelp;

        RefreshUI();
    }

    void Update()
    {
        int nDirtyResult = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
        if(nDirtyResult != m_nDirtyResult)
        {
            // Only the left pick is cleared, so after the refresh the right weapon stays chosen
            // and a new left weapon can be picked against it.
            m_nWeaponGuidL = SYSMagicWeapon.INVALID_GUID;
            m_kSuccessFx.SetActive(false);
            // Turning the effect off and then on makes it start again even if it was already
            // active.
            m_kSuccessFx.SetActive(true);
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Smriti, "UIAudio/Smriti01");
            m_nDirtyResult = nDirtyResult;

            // The 1.5 second delay lets the effect and sound play before the labels change; Invoke
            // finds the method by its name string, so renaming RefreshUI breaks this call
            // silently.
            Invoke("RefreshUI", 1.5f);
        }

        if(!gameObject.animation.isPlaying)
        {
            return;
        }

        // When a state passes 90% of its length the clip is stopped, ShowDesc flips the labels
        // between current and previewed values, and the clip restarts, so each loop shows the
        // other state.
        foreach (AnimationState animation in gameObject.GetComponent<Animation>())  
        {  
            if(animation.normalizedTime >= 0.9f)      
            {   
                gameObject.animation.Stop(); 
                ShowDesc(); 
                gameObject.animation.Play();    
            }  
        }  
    }

	//　添加武器L
	void OnAddWeaponL(GameObject kGo)
    {
        // The left list is filtered by the right weapon's level, so the right weapon must be
        // chosen first.
        if(m_nWeaponGuidR == SYSMagicWeapon.INVALID_GUID)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Smriti_SelectWeaponRFirst);
            return;
        }

        MagicWeapon pickWeapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(m_nWeaponGuidR);
        MagicWeaponFilterController filterController = new MagicWeaponFilterController();
        // The filter is built from the right weapon's enhance level plus one; a right weapon at +5
        // passes 6.
        filterController.AddFilter(new MagicWeaponEnhanceLevFilter(pickWeapon.GetEnhanceLev() + 1), true);

        var weaponList = new List<MagicWeapon>();
        weaponList.AddRange(Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Values);
        filterController.Run(weaponList);
        
        var sortController = new MagicWeaponSort();
        sortController.Sort(weaponList);

        // If the popup cannot be shown nothing else changes and the picks stay as they were.
        GameObject kNewObj = Singleton<UIManager>.Instance().ShowSelectWeaponUI();
        if ( kNewObj == null )
        {
            return;
        }

        UIWeaponList pScript = kNewObj.GetComponent<UIWeaponList>();
		pScript.SetWeaponList(weaponList, string.Format(ConstString.UI_WeaponSmritiNotice, pickWeapon.GetEnhanceLev()));
        pScript.gameObject.SetActive(true);

        // The handler is added to the popup's event for each click, so it runs once per selection
        // from that popup.
        pScript.m_eventOnWeaponSelect += onSelectWeaponLOK;
    }

    // 添加武器l
    void onSelectWeaponLOK(List<int> nWeaponList)
    {
        // Only the first guid in the returned list is used.
        m_nWeaponGuidL = nWeaponList[0];
        RefreshUI();
    }

    // 添加武器R
    void OnAddWeaponR(GameObject kGo)
    {
        MagicWeaponFilterController filterController = new MagicWeaponFilterController();

        var weaponList = new List<MagicWeapon>();
        weaponList.AddRange(Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponList().Values);
        filterController.Run(weaponList);
        
        var sortController = new MagicWeaponSort();
        sortController.Sort(weaponList);

        GameObject kNewObj = Singleton<UIManager>.Instance().ShowSelectWeaponUI();
        if ( kNewObj == null )
        {
            return;
        }

        UIWeaponList pScript = kNewObj.GetComponent<UIWeaponList>();
        pScript.SetWeaponList(weaponList, string.Empty);
        pScript.gameObject.SetActive(true);

        pScript.m_eventOnWeaponSelect += onSelectWeaponROK;
    }

    // 添加武器r
    void onSelectWeaponROK(List<int> nWeaponList)
    {
        m_nWeaponGuidR = nWeaponList[0];
        // The left slot is cleared because its choices were filtered by the previous right
        // weapon's level.
        m_nWeaponGuidL = SYSMagicWeapon.INVALID_GUID;
        RefreshUI();
    }

    void RefreshUI()
    {
        string strLName = ConstString.UI_Smriti_SelectWeaponL;
        string strRName = ConstString.UI_Smriti_SelectWeaponR;
        m_kObjLabelL.SetActive(false);
        m_kObjLabelR.SetActive(false);

        // Reset so that with no left weapon the cost is for level 0.
        m_nNeedSmritiLevel = 0;

        if(m_nWeaponGuidL != SYSMagicWeapon.INVALID_GUID)
        {
            MagicWeapon weapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(m_nWeaponGuidL);
            strLName = weapon.GetName();
            if(weapon.GetEnhanceLev() > 0)
            {
                strLName = strLName + " + " + weapon.GetEnhanceLev();
            }
            
            GetWeaponDesc(weapon, m_kLabLevelL, m_kLabWuliL, m_kLabZhiliL, m_kLabBingliL, m_kLabZhanliL);

            m_kWidgetL.m_fAlpha = 1f;
            m_kLabUsingState.text = string.Empty;

            // The preview animation is stopped whenever a slot is filled; it is restarted only
            // when both slots are filled.
            gameObject.animation.Stop();
            m_kWeaponIconL.SetWeapon(weapon);
            m_kWeaponIconL.gameObject.SetActive(true);

            m_kObjLabelL.SetActive(true);

            m_nNeedSmritiLevel = weapon.GetEnhanceLev();
        }

        if(m_nWeaponGuidR != SYSMagicWeapon.INVALID_GUID)
        {
            MagicWeapon weapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(m_nWeaponGuidR);
            strRName = weapon.GetName();
            if (weapon.GetEnhanceLev() > 0)
            {
                strRName = strRName + " + " + weapon.GetEnhanceLev();
            }

            GetWeaponDesc(weapon, m_kLabLevelR, m_kLabWuliR, m_kLabZhiliR, m_kLabBingliR, m_kLabZhanliR);

            m_kWidgetR.m_fAlpha = 1f;
            m_kLabUsingState.text = string.Empty;

            gameObject.animation.Stop();
            m_kWeaponIconR.SetWeapon(weapon);
            m_kWeaponIconR.gameObject.SetActive(true);

            m_kObjLabelR.SetActive(true);
        }

        // With both weapons known, the current stats and the outcome of MagicWeaponSmriti are
        // shown together.
        if(m_nWeaponGuidL != SYSMagicWeapon.INVALID_GUID && m_nWeaponGuidR != SYSMagicWeapon.INVALID_GUID)
        {
            m_kObjLabelL.SetActive(true);
            m_kObjLabelR.SetActive(true);
            m_kLabUsingState.gameObject.SetActive(true);

            m_kLCurWeapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(m_nWeaponGuidL);
            m_kRCurWeapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(m_nWeaponGuidR);

            // SetEnhanceLev is called on the Clone results rather than on the weapons fetched from
            // SYSMagicWeapon, and ShowDesc compares each fetched weapon against its clone.
            m_kLNextWeapon = m_kLCurWeapon.Clone();
            m_kRNextWeapon = m_kRCurWeapon.Clone();

            int nLevelL, nLevelR;
            // The right weapon is passed first; the outputs come back as the new left level, then
            // the new right level.
            Singleton<SYSMagicWeapon>.Instance().MagicWeaponSmriti(m_kRCurWeapon, m_kLCurWeapon, out nLevelL, out nLevelR);

            m_kLNextWeapon.SetEnhanceLev(nLevelL);
            m_kRNextWeapon.SetEnhanceLev(nLevelR);

            // ClearText empties the labels set by the per-slot branches above; ShowDesc then
            // refills them, using the current or the previewed values depending on the last
            // toggle, since the temp fields are not reset here.
            ClearText();
            ShowDesc();
            gameObject.animation.Play();

            // The cost is based on the left weapon's current level, not on the previewed one.
            m_nNeedSmritiLevel = m_kLCurWeapon.GetEnhanceLev();
        }
        else
        {
            m_kLabUsingState.gameObject.SetActive(false);
        }


        // Each add-button background shows only while its slot is empty.
        m_kBtnAddWeaponLBg.SetActive(m_nWeaponGuidL == SYSMagicWeapon.INVALID_GUID);
        m_kBtnAddWeaponRBg.SetActive(m_nWeaponGuidR == SYSMagicWeapon.INVALID_GUID);

        if(m_nWeaponGuidL != SYSMagicWeapon.INVALID_GUID)
        {
            m_kWeaponIconL.SetWeapon(m_nWeaponGuidL);
        }
        m_kWeaponIconL.gameObject.SetActive(m_nWeaponGuidL != SYSMagicWeapon.INVALID_GUID);
        

        if(m_nWeaponGuidR != SYSMagicWeapon.INVALID_GUID)
        {
            m_kWeaponIconR.SetWeapon(m_nWeaponGuidR);
        }
        m_kWeaponIconR.gameObject.SetActive(m_nWeaponGuidR != SYSMagicWeapon.INVALID_GUID);

        m_kLabWeaponNameL.text = strLName;
        m_kLabWeaponNameR.text = strRName;

        RefreshCost(m_nNeedSmritiLevel);
        // The second argument to GetButtonTex is 0 while either slot is empty and 1 once both are
        // filled.
        if (m_nWeaponGuidL == SYSCardSystem.INVALID_GUID || m_nWeaponGuidR == SYSCardSystem.INVALID_GUID)
        {
            string strBtnBg = Singleton<UIManager>.Instance().GetButtonTex(1, 0);
            RenderUtility.LoadUITexture(m_kTexConfrim, strBtnBg);
            SYSInfoSystem.Instance().RefreshObj(m_kTexConfrim.gameObject);
        }
        else
        {
            string strBtnBg = Singleton<UIManager>.Instance().GetButtonTex(1, 1);
            RenderUtility.LoadUITexture(m_kTexConfrim, strBtnBg);
            SYSInfoSystem.Instance().RefreshObj(m_kTexConfrim.gameObject);
        }

    }
    void ClearText()
    {
        m_kLabUsingState.text = string.Empty;

        m_kLabLevelL.text = string.Empty;
        m_kLabWuliL.text = string.Empty;
        m_kLabZhiliL.text = string.Empty;
        m_kLabBingliL.text = string.Empty;
        m_kLabZhanliL.text = string.Empty;

        m_kLabLevelR.text = string.Empty;
        m_kLabWuliR.text = string.Empty;
        m_kLabZhiliR.text = string.Empty;
        m_kLabBingliR.text = string.Empty;
        m_kLabZhanliR.text = string.Empty;
    }

    /// <summary>
    /// Cur holds the weapons as fetched, Next holds their clones with previewed levels, and NextTmp
    /// is either null or Next, flipped by each ShowDesc call.
    /// </summary>
    MagicWeapon m_kLCurWeapon = null;
    MagicWeapon m_kLNextWeapon = null;
    MagicWeapon m_kLNextTmpWeapon = null;

    MagicWeapon m_kRCurWeapon = null;
    MagicWeapon m_kRNextWeapon = null;
    MagicWeapon m_kRNextTmpWeapon = null;

    /// <summary>
    /// Each call swaps both sides together: a null temp field takes its Next weapon so the labels
    /// show previewed values, and a set field is cleared so they show current values. Only the left
    /// swap changes the state text.
    /// </summary>
    void ShowDesc()
    {
        if(m_kLNextTmpWeapon == null)
        {
            m_kLabUsingState.text = ConstString.UI_Smriti_Use;
            m_kLNextTmpWeapon = m_kLNextWeapon;    
        }
        else
        {
            m_kLabUsingState.text = ConstString.UI_Smriti_NotUse;
            m_kLNextTmpWeapon = null;
        }
        GetWeaponDescCompare(m_kLCurWeapon, m_kLNextTmpWeapon, m_kLabLevelL, m_kLabWuliL, m_kLabZhiliL, m_kLabBingliL, m_kLabZhanliL);

        if(m_kRNextTmpWeapon == null)
        {
            m_kRNextTmpWeapon = m_kRNextWeapon;       
        }
        else
        {
            m_kRNextTmpWeapon = null;
        }

        GetWeaponDescCompare(m_kRCurWeapon, m_kRNextTmpWeapon, m_kLabLevelR, m_kLabWuliR, m_kLabZhiliR, m_kLabBingliR, m_kLabZhanliR);
    }

    
    /// <summary>
    /// Repaints the cost labels from the level kept by the last RefreshUI, which is 0 after
    /// OnDisable cleared both picks.
    /// </summary>
    void OnEnable()
    {
        RefreshCost(m_nNeedSmritiLevel);
    }

    /// <summary>
    /// Costs are stored in fields because OnConfirm compares them with the player's smriti reels
    /// and money.
    /// </summary>
    void RefreshCost(int nLevel)
    {
        m_nSmritiReelNum = 0;
        m_nDiamondNum = 0;
        // The outputs overwrite the zeros set above.
        Singleton<SYSMagicWeapon>.Instance().GetWeaponSmritiCost(nLevel, out m_nSmritiReelNum, out m_nDiamondNum);
        m_kLabDiamondNum.text = m_nDiamondNum.ToString();

        m_kLabSmritiNum.text = SYSInfoSystem.Instance().GetNeedResourceNumStringFromat(m_nSmritiReelNum,ERewardType.RT_SmritiReel);
        m_kLabDiamondNum.text = SYSInfoSystem.Instance().GetNeedResourceNumStringFromat(m_nDiamondNum, ERewardType.RT_Money);
    }

    /// <summary>
    /// Each stat is the base attribute at index i plus the enhance bonus for attribute i + 1 at the
    /// weapon's level, and the last label is their sum; base Wuli 100 plus bonus 20 shows 120, and
    /// stats 120, 80 and 50 give a Zhanli of 250.
    /// </summary>
    void GetWeaponDesc(MagicWeapon weapon, UILabel level, UILabel wuli, UILabel zhili, UILabel bingli, UILabel zhanli)
    {
        int nEnhanceLev = weapon.GetEnhanceLev();
        level.text = nEnhanceLev.ToString();

        int nWuli = weapon.GetBaseAttr(0) + Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(weapon.GetWeaponType(), 1, nEnhanceLev);
        int nZhili = weapon.GetBaseAttr(1) + Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(weapon.GetWeaponType(), 2, nEnhanceLev);
        int nBingli = weapon.GetBaseAttr(2) + Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(weapon.GetWeaponType(), 3, nEnhanceLev);
        int nZhanli = nWuli + nZhili + nBingli;
        wuli.text = nWuli.ToString();
        zhili.text = nZhili.ToString();
        bingli.text = nBingli.ToString();
        zhanli.text = nZhanli.ToString();
    }

    /// <summary>
    /// Stats for both weapons are computed as in GetWeaponDesc, and the labels show the next
    /// weapon's values with one color tag when they fall, no tag when equal, and another tag when
    /// they rise; a current Wuli of 120 against a next of 90 gives "[FF0000]90[-]".
    /// </summary>
    void GetWeaponDescCompare(MagicWeapon weaponCur, MagicWeapon weaponNext, UILabel level, UILabel wuli, UILabel zhili, UILabel bingli, UILabel zhanli)
    {
        int nEnhanceLevCur = weaponCur.GetEnhanceLev();
        int nWuliCur = weaponCur.GetBaseAttr(0) + Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(weaponCur.GetWeaponType(), 1, nEnhanceLevCur);
        int nZhiliCur = weaponCur.GetBaseAttr(1) + Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(weaponCur.GetWeaponType(), 2, nEnhanceLevCur);
        int nBingliCur = weaponCur.GetBaseAttr(2) + Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(weaponCur.GetWeaponType(), 3, nEnhanceLevCur);
        int nZhanliCur = nWuliCur + nZhiliCur + nBingliCur;

        // A null next weapon is the non-preview half of the ShowDesc toggle, so the current stats
        // are shown plainly.
        if(weaponNext == null)
        {
            GetWeaponDesc(weaponCur, level, wuli, zhili, bingli, zhanli);
            return;
        }

        int nEnhanceLevNext = weaponNext.GetEnhanceLev();
        int nWuliNext = weaponNext.GetBaseAttr(0) + Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(weaponNext.GetWeaponType(), 1, nEnhanceLevNext);
        int nZhiliNext = weaponNext.GetBaseAttr(1) + Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(weaponNext.GetWeaponType(), 2, nEnhanceLevNext);
        int nBingliNext = weaponNext.GetBaseAttr(2) + Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(weaponNext.GetWeaponType(), 3, nEnhanceLevNext);
        int nZhanliNext = nWuliNext + nZhiliNext + nBingliNext;

        if(nEnhanceLevCur > nEnhanceLevNext)
        {
            level.text = "[FF0000]" + nEnhanceLevNext + "[-]";
        }
        else if(nEnhanceLevCur == nEnhanceLevNext)
        {
            level.text = nEnhanceLevNext.ToString();
        }
        else
        {
            level.text = "[66FF00]" + nEnhanceLevNext + "[-]";
        }

        if(nWuliCur > nWuliNext)
        {
            wuli.text = "[FF0000]" + nWuliNext + "[-]";
        }
        else if(nWuliCur == nWuliNext)
        {
            wuli.text = nWuliNext.ToString();
        }
        else
        {
            wuli.text = "[66FF00]" + nWuliNext + "[-]";
        }

        if(nZhiliCur > nZhiliNext)
        {
            zhili.text = "[FF0000]" + nZhiliNext + "[-]";
        }
        else if(nZhiliCur == nZhiliNext)
        {
            zhili.text = nZhiliNext.ToString();
        }
        else
        {
            zhili.text = "[66FF00]" + nZhiliNext + "[-]";
        }

        if(nBingliCur > nBingliNext)
        {
            bingli.text = "[FF0000]" + nBingliNext + "[-]";
        }
        else if(nBingliCur == nBingliNext)
        {
            bingli.text = nBingliNext.ToString();
        }
        else
        {
            bingli.text = "[66FF00]" + nBingliNext + "[-]";
        }

        if(nZhanliCur > nZhanliNext)
        {
            zhanli.text = "[FF0000]" + nZhanliNext + "[-]";
        }
        else if(nZhanliCur == nZhanliNext)
        {
            zhanli.text = nZhanliNext.ToString();
        }
        else
        {
            zhanli.text = "[66FF00]" + nZhanliNext + "[-]";
        }
    }

	/// <summary>
	/// Checks run in this order: right pick, left pick, reels, then money, and each failure shows
	/// its own notice and stops before the confirm box opens.
	/// </summary>
	void OnConfirm(GameObject kGo)
	{
	    if(m_nWeaponGuidR == SYSMagicWeapon.INVALID_GUID)
	    {
	        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Smriti_SelectWeaponRFirst);
	        return;
	    }

	    if(m_nWeaponGuidL == SYSMagicWeapon.INVALID_GUID)
	    {
	        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Smriti_SelectWeaponLFirst);
	        return;
	    }

	    // Uses the cost last stored by RefreshCost, which matches the left weapon's level when
	    // both slots are filled.
	    if (m_nSmritiReelNum > SYSInfoSystem.Instance().GetSmritiReel())
	    {
	        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Smriti_SmritiReelNotEnough);
	        return;
	    }

	    if(m_nDiamondNum > SYSInfoSystem.Instance().GetMoney())
	    {
	        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.Smriti_DiamondNotEnough);
	        return;
	    }

	    GameObject kMgrGo = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_Smirit_Confirm);
	    kMgrGo.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += onSmritiConfirm;
        kMgrGo.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += onSmritiCancel;
	}

	/// <summary>
	/// Sends both guids, left first; the screen changes only when Update sees the magic-weapon
	/// dirty flag change.
	/// </summary>
	void onSmritiConfirm()
	{
        Singleton<SYSMagicWeapon>.Instance().OnReqSmritiWeapon(m_nWeaponGuidL, m_nWeaponGuidR);
	}

	void onSmritiCancel()
	{
	}
	
	void OnHelp(GameObject kGo)
	{
		Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 51);
	}

	// 退出界面武器id清空
	void OnDisable()
	{
		m_nWeaponGuidR = SYSCardSystem.INVALID_GUID;
		m_nWeaponGuidL = SYSCardSystem.INVALID_GUID;
		RefreshUI();
	}
}
