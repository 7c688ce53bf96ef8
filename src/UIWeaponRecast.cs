/*
 * Drives the recast panel for one magic weapon. SetWeapon stores the weapon, shows its icon and
 * name, and rebuilds a scrolling grid with one cloned item per matching formula. Each item calls
 * SetFormulaId while it sits at the grid's center, and that reloads the chosen formula's soul
 * cost, material count and per-card description. With no matching formulas the max-level view is
 * shown instead. Confirming checks cost and materials, asks the player to confirm, plays an effect
 * and sends the recast to SYSMagicWeapon 2.5 seconds later through Invoke.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 兵魂重铸界面
/// </summary>
public class UIWeaponRecast : MonoBehaviour
{
    public UIWeaponOperation m_kOperationMain;

    public UIGrid m_kGrid;

    public GameObject m_kCanRecastObj; //可重铸对象界面

    public GameObject m_kMaxlevelObj; //满级对象界面

    public UILabel m_kMaxFormulaDesc;

    public UILabel m_kMaxFormulaWeaponName;
    /// <summary>
    /// Icon in the max-level view, created on first need in RefreshFormula and reused after that.
    /// </summary>
    UIMagicWeapon kMaxWeaponIcon = null;

    public UILabel m_kFormula;

    public UITexture m_kTexMetrial;

    public UILabel m_kLabMetrialName;

    public UIWeaponRecastItem m_kItem;

    public SpringPanel m_kSpring;

    /// <summary>
    /// Icon in the recastable view, created by the first RefreshUI and reused for later weapons.
    /// </summary>
    UIMagicWeapon kWeaponIcon = null;   
    public UILabel m_kLabWeaponName;

    public GameObject m_kFx1;

    public UILabel m_kLabNeedCardSoul;

    public GameObject m_kBtnConfirm;

    public GameObject m_kBtnHelp;

    public GameObject m_kMetrailBtn;

    public UIAdvStarNotice m_kNotice;

    public GameObject m_kBtnFormulaDesc;

    /// <summary>
    /// 已有可用的配方
    /// </summary>
    CSVMagicWeaponFormula.Item m_kFormulaItem;

    /// <summary>
    /// Id of the formula reported by the centered scroller item. SetFormulaId ignores repeats of
    /// it, and OnConfirm, SendRequest and ShowNotice all act on it.
    /// </summary>
    int m_nFormulaCsvID;

    MagicWeapon m_kWeapon;
    bool bInitFlag = false;
    /// <summary>
    /// Grid position captured in Awake so each RefreshFormula can move the list back to its
    /// starting offset.
    /// </summary>
    Vector3 m_kGridPos;
    /// <summary>
    /// Material name cached by RefreshUI for the hint that OnClickMetrial shows.
    /// </summary>
    string m_kStrMetrialName;

    void Awake()
    {
        m_kGridPos = m_kGrid.transform.localPosition;
    }

    public void SetWeapon(MagicWeapon kWeapon)
    {
        m_kWeapon = kWeapon;

        // Only a null list stops here. An empty list goes on, and RefreshFormula then switches to
        // the max-level view.
        List<CSVMagicWeaponFormula.Item> kList = Singleton<SYSMagicWeapon>.Instance().GetMatchFormulas(m_kWeapon.Guid);
        if (kList == null)
        {
           return;
        }

        // RefreshUI runs with whatever formula id is already stored, and the rebuilt grid then
        // lets the centered item pick the formula.
        RefreshUI();
        RefreshFormula();
    }

    void Start()
    {
        // Handlers are attached once here, so repeated SetWeapon calls do not add them again.
        UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;
        UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
        UIEventListener.Get(m_kMetrailBtn).onClick += OnClickMetrial;
        UIEventListener.Get(m_kBtnFormulaDesc).onClick += OnShowExclusiveDesc;
    }

    void OnHelp(GameObject kGo)
    {
        // Shifts the help dialog by -1 on z from the position it was shown at.
        GameObject kDlg = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP);
        if (kDlg != null)
            kDlg.transform.localPosition += new Vector3(0.0f, 0.0f, -1f);
    }

    void RefreshFormula()
    {        
        int nChild = m_kGrid.transform.childCount;

        // Destroy only takes effect later in the frame, so childCount and GetChild(i) stay valid
        // while this loop removes old entries by index.
        for (int i = 0; i < nChild; i++)
        {
            GameObject kObj = m_kGrid.transform.GetChild(i).gameObject;
            GameObject.Destroy(kObj);
        }

        // Resets the scroll offset so the rebuilt list starts at its first entry.
        m_kGrid.transform.localPosition = m_kGridPos;

        List<CSVMagicWeaponFormula.Item> kList = Singleton<SYSMagicWeapon>.Instance().GetMatchFormulas(m_kWeapon.Guid);

        for (int i = 0;i < kList.Count; i++)
        {
            // Clones the template item once per formula, and each clone then tracks its own
            // distance to the center in its Update.
            GameObject kObj = NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
            kObj.GetComponent<UIWeaponRecastItem>().SetFormulaParam(kList[i]);
            kObj.gameObject.SetActive(true);
        }

        // The template stays hidden, so only the clones appear in the grid.
        m_kItem.gameObject.SetActive(false);

        // No formula to recast into: hide the recast view and confirm button and show the weapon's
        // current formula in the max-level view.
        if (kList == null || kList.Count == 0)
        {
            m_kCanRecastObj.SetActive(false);
            m_kMaxlevelObj.SetActive(true);
            m_kBtnConfirm.SetActive(false);

            // Looks up the formula by the weapon's own FormulaID, not by the scroller selection.
            CSVMagicWeaponFormula.Item kItem = CSVMagicWeaponFormula.Instance().GetItem(m_kWeapon.FormulaID);
            if (kItem != null)
            {
                m_kMaxFormulaDesc.text = updateWeaponDesc(kItem);
            }
   
            if (kMaxWeaponIcon == null)
            {
                kMaxWeaponIcon = SYSMagicWeapon.GetUIWeaponIcon();
                kMaxWeaponIcon.transform.parent = m_kMaxlevelObj.transform;
                kMaxWeaponIcon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                kMaxWeaponIcon.transform.localPosition = new Vector3(0.0f, -40f, -5f);
            }

            kMaxWeaponIcon.SetWeapon(m_kWeapon);
            kMaxWeaponIcon.gameObject.SetActive(true);
            m_kMaxFormulaWeaponName.text = m_kWeapon.GetName();
        }        
        // Resets the spring panel to the origin with a 178 by 426 clip window, then re-enables the
        // spring so the list settles at y 0.
        m_kSpring.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        m_kSpring.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 178, 426);
        m_kSpring.target.y = 0.0f;
        m_kSpring.enabled = true;        
        // Asks the grid to lay out its new children on its next update.
        m_kGrid.GetComponent<UIGrid>().repositionNow = true;        
    }

    //刷新面板
    void RefreshUI()
    {
        if (kWeaponIcon == null)
        {
            kWeaponIcon = SYSMagicWeapon.GetUIWeaponIcon();
            kWeaponIcon.transform.parent = m_kCanRecastObj.transform;
            kWeaponIcon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            kWeaponIcon.transform.localPosition = new Vector3(-155f, 75f, -2f);
        }

        kWeaponIcon.SetWeapon(m_kWeapon);
        kWeaponIcon.gameObject.SetActive(true);
        m_kLabWeaponName.text = m_kWeapon.GetName();
        
        // If the stored id matches no formula row, the method stops after the icon and name. Which
        // view is shown, the cost labels and the description are then left unchanged.
        m_kFormulaItem = CSVMagicWeaponFormula.Instance().GetItem(m_nFormulaCsvID);
        if (m_kFormulaItem == null)
        {
            return;
        }

        m_kCanRecastObj.SetActive(true);
        m_kMaxlevelObj.SetActive(false);
        m_kBtnConfirm.SetActive(true);

        m_kLabNeedCardSoul.text = m_kFormulaItem.nCostSoul.ToString();
        // The cost turns red only when it exceeds the player's current card soul, so an equal
        // amount counts as affordable.
        m_kLabNeedCardSoul.color = m_kFormulaItem.nCostSoul > SYSInfoSystem.Instance().GetCardSoul() ?
                                       Color.red : Color.white;

        CSVMagicWeaponMaterial.Item kItem = CSVMagicWeaponMaterial.Instance().GetItem(m_kFormulaItem.nMaterialType);
        if (kItem != null)
        {
            RenderUtility.LoadUITexture(m_kTexMetrial, 
                                                   "UI/Weapon/" + kItem.strIcon, 
                                                    RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            int nMetrialInventory = Singleton<SYSMagicWeapon>.Instance().GetMaterialValue(kItem.id);
            m_kStrMetrialName = kItem.strName;
            // Shows stock over need. For example, a stock of 3 against a need of 5 gives "name
            // [FF0000]3[-]/5".
            m_kLabMetrialName.text = nMetrialInventory >= m_kFormulaItem.nMaterialValue
                                         ? kItem.strName + " [3DEE11]" + nMetrialInventory + "[-]/" +
                                           m_kFormulaItem.nMaterialValue
                                         : kItem.strName + " [FF0000]" + nMetrialInventory + "[-]/" +
                                           m_kFormulaItem.nMaterialValue;
        }

        m_kFormula.text = updateWeaponDesc(m_kFormulaItem);
    }

    /// <summary>
    /// Builds one color-tagged line per target card of the formula. Each line holds the card name
    /// and the all-stat bonus from arrBaseEnhance, plus the skill name and its arrPassiveLevs level
    /// when a level-1 passive is found. The four arrays are read in parallel by the same index.
    /// </summary>
    string updateWeaponDesc(CSVMagicWeaponFormula.Item kItem)
    {
        string strMagicWeaponDesp = string.Empty;
        int[] nTargetCardArr = kItem.arrTargets;
        float[] fTargetAdvanceValueArr = kItem.arrBaseEnhance;
        int[] nSkillIDArr = kItem.arrPassiveIDs;
        int[] nSkillLevArr = kItem.arrPassiveLevs;

        // When the weapon is equipped (position not -1), the chief card of that position is
        // resolved to its card table id. A missing card or table row makes the whole description
        // empty.
        int nPos = Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponPosition(m_kWeapon.Guid, false);
        int guid = 0;
        int cardID = 0;
        if (nPos != -1)
        {
            guid = SYSBuduiSystem.GetChiefGUID(nPos);
            Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(guid);
            if (card == null)
            {
                return string.Empty;
            }

            CSVCard.Item cardItem = CSVCard.Instance().GetItem(card.GetCsvId());
            if (cardItem == null)
            {
                return string.Empty;
            }

            cardID = cardItem.id;
        }

        // The index runs up to Max_arrTargetsIndex inclusive. The first target with no card row
        // ends the list, and special cards are skipped with a warning.
        for (int i = 0; i <= CSVMagicWeaponFormula.Max_arrTargetsIndex; i++)
        {
            CSVCard.Item cardItem = CSVCard.Instance().GetItem(nTargetCardArr[i]);
            CSVPassiveSkill.Item skillItem = Singleton<SYSMagicWeapon>.Instance().GetSkill(nSkillIDArr[i], 1);
            if (cardItem == null)
            {
                break;
            }

            CSVCardSpecial.Item cardSpItem = CSVCardSpecial.Instance().GetItem(nTargetCardArr[i]);
            if (cardSpItem != null)
            {
                Debug.LogWarning("this is sp card");
                continue;
            }

            // cardID stays 0 when the weapon is not equipped.
            if (cardItem.id == cardID)
            {
                string strColor = string.Empty;
                if (cardItem.nQuality == (int)UIFragment.ITEM_COLOR.ORANGE)
                {
                    strColor = "[ffd700]";
                }
                else
                {
                    strColor = "[ffd700]";
                }

                strMagicWeaponDesp += strColor;
                // For example, card X with bonus 0.5 and skill Y at level 2 gives "X: " +
                // UI_Weapon_All + "0.5, Y+2" on its own line.
                strMagicWeaponDesp += cardItem.strName + ": " + ConstString.UI_Weapon_All + fTargetAdvanceValueArr[i];
                strMagicWeaponDesp += skillItem != null ? ", " + skillItem.strName + "+" + nSkillLevArr[i] : string.Empty;
                strMagicWeaponDesp += "\n";
                strMagicWeaponDesp += "[-]";
            }
            else
            {
                strMagicWeaponDesp += "[ffd700]";
                strMagicWeaponDesp += cardItem.strName + ": " + ConstString.UI_Weapon_All + fTargetAdvanceValueArr[i];
                strMagicWeaponDesp += skillItem != null ? ", " + skillItem.strName + "+" + nSkillLevArr[i] : string.Empty;
                strMagicWeaponDesp += "\n";
                strMagicWeaponDesp += "[-]";
            }
        }

        return  strMagicWeaponDesp;
    }

    /// <summary>
    /// Scroller items call this every frame while centered, so the equality check limits the sound
    /// and refresh to one per change of selection.
    /// </summary>
    public void SetFormulaId(int nId)
    {
        if (m_nFormulaCsvID == nId)
        {
            return;
        }
        m_nFormulaCsvID = nId;

        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_OPEN_UI, "charCreateScene/cardFlyIn", false);

        // Only the left panel refreshes here, and the grid stays as built.
        RefreshUI();
    }

    public void OnClickMetrial(GameObject kGo)
    { 
           // Wraps the cached material name in the UI_NameWithKuang format and a color tag, then
           // puts it into the UI_Weapon_GoDispatch text for the notice.
           string strmetrialName = string.Format(ConstString.UI_Weapon_GoDispatch,
                                                  "[FFCC33]" + string.Format(ConstString.UI_NameWithKuang,m_kStrMetrialName) + "[-]");
            m_kNotice.SetNotic(strmetrialName);
            m_kNotice.gameObject.SetActive(true);
    }


    void OnConfirm(GameObject kGo)
    {      
        // A Guid of 0 is treated as having no weapon.
        if (m_kWeapon.Guid == 0)
        {
            return;
        }

        // The effect stays on until SendRequest runs, so a confirm pressed during it is ignored.
        if (m_kFx1.activeSelf == true)
        {
            return;
        }
        
        // A null result means every check passed; otherwise only the message is shown.
        string strError = CanRecast(m_nFormulaCsvID);
        if (strError != null)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(strError);
            return;
        }

        GameObject box = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_Weapon_Recast_Confirm);
        box.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnDoRecast;
        box.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }

    /// <summary>
    /// Checks, in order, that the formula exists, that card soul is at least nCostSoul and that
    /// material stock is at least nMaterialValue. It returns the message of the first check that
    /// fails.
    /// </summary>
    string CanRecast(int iFormulaCsvID)
    {

        CSVMagicWeaponFormula.Item kItem = CSVMagicWeaponFormula.Instance().GetItem(iFormulaCsvID);
        if (kItem == null)
        {
            return ConstString.UI_Weapon_Cannot_Recast;
        }

        if (SYSInfoSystem.Instance().GetCardSoul() < kItem.nCostSoul)
        {
            return ConstString.CardSoulNotEnough;
        }

        if (Singleton<SYSMagicWeapon>.Instance().GetMaterialValue(kItem.nMaterialType) < kItem.nMaterialValue)
        {
            return ConstString.UI_Weapon_MetNotEnough;
        }

        return null;
    }

    void OnDoRecast()
    {
        PlayFx();
        // The request goes out 2.5 seconds after the effect starts. Invoke finds the method by its
        // name, so renaming SendRequest would stop the call.
        Invoke("SendRequest", 2.5f);
    }

    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    void PlayFx()
    {
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Weapon, "UIAudio/Weapon/MWStrength", false);
        m_kFx1.SetActive(true);
    }

    void SendRequest()
    {
        // Hiding the effect lets OnConfirm accept presses again.
        m_kFx1.SetActive(false);
        Singleton<SYSMagicWeapon>.Instance().Recast(m_kWeapon.Guid, m_nFormulaCsvID);
    }

    public void ShowNotice()
    {
        // Reports success with the stored formula's name, and does nothing when that id has no
        // row.
        CSVMagicWeaponFormula.Item kItem = CSVMagicWeaponFormula.Instance().GetItem(m_nFormulaCsvID);
        if (kItem == null)
        {
            return;
        }

        string strMagicWeaponName = kItem.strName;
        SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UI_Weapon_RecastSuccess, strMagicWeaponName));
    }

    private void OnShowExclusiveDesc(GameObject kGo)
    {
        GameObject kObj = Singleton<UIManager>.Instance().ShowTip();
        if (kObj == null)
        {
            return;
        }

        UITip kTip = kObj.GetComponent<UITip>();
        // Passes the formula last loaded by RefreshUI, which is null if that lookup found none.
        kTip.SetExclusive(m_kFormulaItem);
    }  
}
