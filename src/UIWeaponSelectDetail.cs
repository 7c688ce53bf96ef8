/*
 * Shows the details of one magic weapon in the selection screen: its icon, type, quality, base and
 * enhance attributes, the three ultra-attribute slots, the exclusive-role text and a description.
 * SetData stores the weapon and its Guid, activates the panel and calls RefreshUI. RefreshUI
 * rebuilds each section and then lays out the section backgrounds. Update polls the player's
 * magic-weapon dirty flag every frame; when it changes, Update looks the weapon up again by the
 * stored Guid and refreshes, so a weapon must be set first. SetUpgradeExp narrows an outside exp
 * table to this weapon's ultra attributes, and GetUpgradeExp sums that table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 武器选择界面中的详细信息
/// </summary>
public class UIWeaponSelectDetail : MonoBehaviour
{
    /// <summary>
    /// Created on the first updateAttr call, parented under this panel and reused on later
    /// refreshes.
    /// </summary>
    private UIMagicWeapon kWeaponIcon;
    public UILabel m_kName;
    public UILabel m_kType;
    public UILabel m_kQuality;
    public UILabel m_kWuli;
    public UILabel m_kZhili;
    public UILabel m_kBingli;
    public GameObject m_kExclusiveObj;
    public UILabel m_kLabExclusive;
    public GameObject m_kDetailObj;
    public UILabel m_kLabDetail;
    public GameObject m_kSkillObj;
    public UISprite m_kSprAttBg;
    public UISprite m_kSprSkillBg;
    public UISprite m_kSprExcBg;
    public UISprite m_kSprDetailBg;
    public GameObject m_kBtnHelp;
    public GameObject m_kBtnSkillDesc;
    public BoxCollider m_kCollider;
    /// <summary>
    /// updateSkill indexes slots 0 to 2, so this list needs at least three items assigned in the
    /// inspector.
    /// </summary>
    public List<UIWeaponUltarArrItem> m_kUltraAttrItemList = new List<UIWeaponUltarArrItem>();
    /// <summary>
    /// Null until SetData succeeds; the refresh methods read it directly, so RefreshUI must only
    /// run after SetData.
    /// </summary>
    private MagicWeapon m_kWeapon = null;
    private int m_nAttrCount = 0;
    /// <summary>
    /// When true, OnClick hides the whole panel.
    /// </summary>
    private bool m_bTip = false;
    /// <summary>
    /// Saved by SetData so that Update can fetch a fresh copy of the weapon after the player data
    /// changes.
    /// </summary>
    private int m_nGuid = 0;
    /// <summary>
    /// Maps an ultra-attribute type to its pending upgrade exp; SetUpgradeExp replaces the whole
    /// table.
    /// </summary>
    private Dictionary<int, int> nUpgradeExpDictionary = new Dictionary<int, int>();

    /// <summary>
    /// Cleared at the start of every refresh and appended to by SetSkillDesc.
    /// </summary>
    private List<string> m_kSkillDescList = new List<string>();
    /// <summary>
    /// Captured when the component is constructed; Update compares later flags against it.
    /// </summary>
    private int m_nDecFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);

    void Start()
    {
        // The help button must be assigned; the skill-description button is optional.
        UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
        if (m_kBtnSkillDesc != null)
        {
            UIEventListener.Get(m_kBtnSkillDesc).onClick += OnShowSkillDesc;
        }
    }

    void Update()
    {
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
        // Any change to the flag counts, not only an increase.
        if (m_nDecFlag != nFlag)
        {
            // The new flag is stored before the lookup, so a missing weapon is not looked up again
            // every frame.
            m_nDecFlag = nFlag;
            MagicWeapon kWeapon = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(m_nGuid);
            if (kWeapon == null)
            {
                return;
            }
            m_kWeapon = kWeapon;
            RefreshUI();
        }
    }
    
    void OnShowSkillDesc(GameObject kGo)
    {
        // The tip is opened before the checks below, so an early return leaves it open with only
        // the skills added so far.
        GameObject kTipGo=Singleton<UIManager>.Instance().ShowTip();
        if (kTipGo == null)
        {
            return;
        }
        UITip kTip = kTipGo.GetComponent<UITip>();
        int[] arrAttrLevs;
        if (!Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(m_kWeapon, out arrAttrLevs))
        {
            return;
        }
        CSVMagicWeapon.Item kMagicWeaponItem = CSVMagicWeapon.Instance().GetItem(m_kWeapon.CsvID);
        if (kMagicWeaponItem == null)
        {
            return;
        }
        // Adds one passive skill per ultra-attribute slot, using that slot's level from
        // arrAttrLevs; it stops at the first slot whose skill lookup returns null.
        for (int i = 0; i < 3; i++)
        {
            CSVPassiveSkill.Item kSkillItem = Singleton<SYSMagicWeapon>.Instance().GetSkill(
                                            m_kWeapon.GetUltraAttr(i),arrAttrLevs[i]);
            if (kSkillItem == null)
            {
                return;
            }
            kTip.SetPassiveSkill(kSkillItem.id);
        }
    }

    /// <summary>
    /// 帮助按钮
    /// </summary>
    void OnHelp(GameObject kGo)
    {
        GameObject go = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 21);
        if (go != null)
        {
            // Shifts the help UI by -1 on local z from the position ShowUI gave it.
            go.transform.localPosition += new Vector3(0, 0, -1);
        }
    }
    
    /// <summary>
    /// 设置数据，是否tip显示
    /// </summary>
    /// <param name="kWeapon"></param>
    /// <param name="tip"></param>
    public void SetData(MagicWeapon kWeapon, bool tip=false)
    {
        if (kWeapon == null)
        {
            // A null weapon is ignored, so the previous weapon, Guid and tip mode stay in place.
            return;
        }
        m_bTip = tip;
        m_kWeapon = kWeapon;
        m_nGuid = m_kWeapon.Guid;
        gameObject.SetActive(true);
        this.RefreshUI();
    }

    /// <summary>
    /// 获取选中的道具，tip显示的时候有用
    /// </summary>
    /// <returns></returns>
    public MagicWeapon GetSelectedWeapon()
    {
        // Returns the weapon from SetData or from the last Update refresh; null before any weapon
        // is set.
        return m_kWeapon;
    }

    private void RefreshUI()
    {
        // updatePosition reads the exclusive section's active state and the label sizes that the
        // earlier steps set, so it must run last.
        ResetSkillDesc();
        updateAttr();
        updateSkill();
        updateExclusive();
        updateDetial();
        updatePosition();
    }

    /// <summary>
    /// 更新属性
    /// </summary>
    void updateAttr()
    {
        if (kWeaponIcon == null)
        {
            kWeaponIcon = SYSMagicWeapon.GetUIWeaponIcon();
            kWeaponIcon.transform.parent = gameObject.transform;
            kWeaponIcon.transform.localScale = new Vector3(1, 1, 1);
            // A fixed offset inside the panel; the icon's scale is reset because reparenting keeps
            // the world scale.
            kWeaponIcon.transform.localPosition = new Vector3(-135f, 170f, -2);
        }
        kWeaponIcon.SetWeapon(m_kWeapon, false);
        kWeaponIcon.gameObject.SetActive(true);
        gameObject.SetActive(true);

        int nLev = m_kWeapon.GetEnhanceLev();
        int nType = m_kWeapon.GetWeaponType();
        // The enhance level found above supplies both the name suffix and the per-attribute
        // enhance bonuses.
        m_kType.text = ConstString.UI_Weapon_Type + Singleton<SYSMagicWeapon>.Instance().GetWeaponTypeName(nType);

        int quality = m_kWeapon.GetQuality();
        m_kQuality.text = ConstString.Qualtiy + ": " + Singleton<SYSMagicWeapon>.Instance().GetWeaponQualityName(quality);

        // The enhance lookup uses attribute indices 1, 2 and 3 for wuli, zhili and bingli, while
        // GetBaseAttr below uses 0, 1 and 2 in the same order.
        int nEnhanceWuli = Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(m_kWeapon.GetWeaponType(),
            1, nLev);
        int nEnhanceZhili = Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(m_kWeapon.GetWeaponType(),
            2, nLev);
        int nEnhanceBingli = Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(m_kWeapon.GetWeaponType(),
            3, nLev);

        // These are filled by GetBaseAttrMax; a raw base value at or above its value gets the
        // highlight color.
        int nMinWuli = 0;
        int nMinZhili = 0;
        int nMinBingli = 0;
        CSVMagicWeapon.Item kWeaponItem = CSVMagicWeapon.Instance().GetItem(m_kWeapon.CsvID);
        if (kWeaponItem == null)
        {
            // On a missing CSV row the icon, type and quality are already updated, but the name
            // and attribute labels keep their previous text.
            return;
        }
        Singleton<SYSMagicWeapon>.Instance().GetBaseAttrMax(kWeaponItem.nAttrLootID,out nMinWuli,
            out nMinZhili, out nMinBingli);

        string strColor = "[FF8C00]";

#region 突破后的基础属性
        // 突破后可加内属性
        int nSelectedWpInPosition = Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponPosition(m_kWeapon.Guid, true);
        // The chief is the one in the troop where this weapon is equipped; if no chief card is
        // found, csv id 0 is passed to the bonus lookup.
        int nSelectedCardGUID = SYSBuduiSystem.GetChiefGUID(nSelectedWpInPosition);
        Card chiefCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nSelectedCardGUID);
        // 加成
        float fCsvBaseAttrPercent = 0;
        int nWu = 0;
        int nWen = 0;
        
        Singleton<SYSMagicWeapon>.Instance().GetAddAttrsWithOutEnhance(chiefCard != null ? chiefCard.GetCsvId() : 0, m_kWeapon.FormulaID,
            out fCsvBaseAttrPercent, out nWu, out nWen);

        int[] nArrBaseAttr = new int[3];
        for (int i = 0; i < 3; i++)
        {
            // The bonus is cut to an int and added as a flat amount to every attribute; for
            // example, base 120 with bonus 15.7 shows 135.
            nArrBaseAttr[i] = m_kWeapon.GetBaseAttr(i) + (int)fCsvBaseAttrPercent;
        }
#endregion

        m_kName.text = m_kWeapon.GetName();
        m_kWuli.text = "[ffd700]" + ConstString.Force + "[-] + ";
        int nCurWuli = m_kWeapon.GetBaseAttr(0);
        // The color test uses the raw base value, but the text shows the value with the bonus; for
        // example, with max 100 and base 100 the label shows 100 plus the bonus, colored.
        m_kWuli.text += (nCurWuli < nMinWuli) ?
            nArrBaseAttr[0].ToString() : UT_UIHelper.AddColor(nArrBaseAttr[0].ToString(), strColor);
        m_kZhili.text = "[ffd700]" + ConstString.Intelligence + "[-] + ";
        int nCurZhili = m_kWeapon.GetBaseAttr(1);
        m_kZhili.text += (nCurZhili < nMinZhili) ?
            nArrBaseAttr[1].ToString() : UT_UIHelper.AddColor(nArrBaseAttr[1].ToString(), strColor);
        m_kBingli.text = "[ffd700]" + ConstString.Strength + "[-] + ";
        int nCurBingli = m_kWeapon.GetBaseAttr(2);
        m_kBingli.text += (nCurBingli < nMinBingli) ?
            nArrBaseAttr[2].ToString() : UT_UIHelper.AddColor(nArrBaseAttr[2].ToString(), strColor);

        // 升级后增量信息
        if (nLev > 0)
        {
            // Only an enhanced weapon gets the level suffix and the enhance deltas for each
            // attribute.
            m_kName.text += string.Format(ConstString.UI_Weapon_Title_Upgrade, nLev);
            m_kWuli.text += "[00ff00] ( +" + nEnhanceWuli + " )[-]";
            m_kZhili.text += "[00ff00] ( +" + nEnhanceZhili + " )[-]";
            m_kBingli.text += "[00ff00] ( +" + nEnhanceBingli + " )[-]";
        }
    }

    /// <summary>
    /// 更新技能
    /// </summary>
    void updateSkill()
    {
        int nPassiveSkillCount = 0;

        nPassiveSkillCount = m_kWeapon.GetPassiveSkillCount();
        m_nAttrCount = nPassiveSkillCount;

        // Only a negative count returns here; a count of 0 still goes on and clears all three
        // slots.
        if (m_nAttrCount < 0)
        {
            return;
        }
        int[] arrAttrLev;
        if(!Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(m_kWeapon, out arrAttrLev))
        {
            // If either lookup fails, the three slot items keep what they showed before.
            return;
        }
        CSVMagicWeapon.Item kWeaponItem = CSVMagicWeapon.Instance().GetItem(m_kWeapon.CsvID);
        if (kWeaponItem == null)
        {
            return;
        }
        for (int i = 0; i < 3; i++)
        {
            // This is i < count; with 2 skills, slots 0 and 1 show the weapon and slot 2 is
            // cleared with null.
            if (i <= m_nAttrCount - 1 )
            {
                m_kUltraAttrItemList[i].SetData(
                    m_kWeapon, i);
            }
            else
            {
                m_kUltraAttrItemList[i].SetData(
                   null,i);
            }
        }
    }
    
    /// <summary>
    /// 更新专属
    /// </summary>
    void updateExclusive()
    {
        CSVMagicWeaponFormula.Item tempMagicWeaponFormula = null;
        string str = string.Empty;

        // A FormulaID of 0 means there is no formula, so the section is hidden and updatePosition
        // moves the detail block up into its place.
        if (m_kWeapon != null && m_kWeapon.FormulaID != 0)
        {
            tempMagicWeaponFormula =
                CSVMagicWeaponFormula.Instance().GetItem(m_kWeapon.FormulaID);
        }

        if (tempMagicWeaponFormula == null)
        {
            m_kExclusiveObj.gameObject.SetActive(false);
            return;
        }

        m_kExclusiveObj.gameObject.SetActive(true);

        int[] arrUseRoleId = tempMagicWeaponFormula.arrTargets;
        float[] arrBaseEnhance = tempMagicWeaponFormula.arrBaseEnhance;
        int[] arrPassiveIDs = tempMagicWeaponFormula.arrPassiveIDs;
        int[] arrPassiveLevs = tempMagicWeaponFormula.arrPassiveLevs;

        int wpInPosition = Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponPosition(m_kWeapon.Guid, true);
        int nSelectedCardGUID = 0;
        int nSelectedRoleId = 0;

        // A position of -1 leaves nSelectedRoleId at 0, so no target matches and every line gets
        // the grey tag.
        if (wpInPosition != -1)
        {
            nSelectedCardGUID = SYSBuduiSystem.GetChiefGUID(wpInPosition);
            Card chiefCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nSelectedCardGUID);
            if (chiefCard == null)
            {
                // Returning here leaves the section active with the label's previous text.
                return;
            }
            CSVCard.Item chiefItem = CSVCard.Instance().GetItem(chiefCard.GetCsvId());
            if (chiefItem == null)
            {
                return;
            }
            // 生成的特殊卡牌的Src是一个配置ID，要取具体卡牌
            CSVCardSpecial.Item csvSpecialQuality = CSVCardSpecial.Instance().GetItem(chiefCard.GetCsvId());
            // A special card is mapped to its source card id so that it can match the formula's
            // target ids.
            if (csvSpecialQuality != null)
            {
                nSelectedRoleId = csvSpecialQuality.nSrcCardID;
            }
            else
            {
                nSelectedRoleId = chiefItem.id;
            }
        }

        // The bound is inclusive, so the index runs through Max_arrTargetsIndex. arrTargets,
        // arrBaseEnhance, arrPassiveIDs and arrPassiveLevs are read at the same index.
        for (int i = 0; i <= CSVMagicWeaponFormula.Max_arrTargetsIndex; i++)
        {
            if (arrUseRoleId[i] == 0)
            {
                continue;
            }
            CSVCard.Item cardItem = CSVCard.Instance().GetItem(arrUseRoleId[i]);
            CSVPassiveSkill.Item passiveItem =
                Singleton<SYSMagicWeapon>.Instance().GetSkill(arrPassiveIDs[i],1);
            if (cardItem == null)
            {
                // A target with no card row stops the listing, so the targets after it are not
                // shown.
                break;
            }
            CSVCardSpecial.Item tempSpecial = CSVCardSpecial.Instance().GetItem(arrUseRoleId[i]);
            if (tempSpecial != null)
            {
                // UI不显示特殊武将信息
                continue;
            }
            // Lines build up in str and the label is set on each pass, so it ends with every line.
            // For example, with two targets where the second is the equipped chief, the label
            // shows a grey line and then a highlighted line.
            if (cardItem.id == nSelectedRoleId)
            {
                string quaColor = string.Empty;
                if (cardItem.nQuality == (int)ECardQuality.CQ_Orange)
                {
                    quaColor = "[ffd700]";
                }
                else
                {
                    quaColor = "[ffd700]";
                }
                str += quaColor;
                str += cardItem.strName + ": " +ConstString.UI_Weapon_All + arrBaseEnhance[i];
                str += passiveItem != null
                    ? ", " + passiveItem.strName  + " + " + arrPassiveLevs[i]
                    : string.Empty;
               str += "\n";
                str += "[-]";

                // If no target produces a line, the label is never assigned and keeps its old
                // text.
                m_kLabExclusive.text = str;
            }
            else
            {
                str += "[999999]";
                str += cardItem.strName + ": " + ConstString.UI_Weapon_All + arrBaseEnhance[i];
                str += passiveItem != null
                    ? ", " + passiveItem.strName + " + " + arrPassiveLevs[i]
                    : string.Empty;
                str += "\n";
                str += "[-]";
                m_kLabExclusive.text = str;
            }
            m_kLabExclusive.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 更新详情
    /// </summary>
    void updateDetial()
    {
        string strResult = string.Empty;
        if (m_kWeapon == null)
        {
            // With a formula the formula's description is shown, otherwise the weapon's own; a
            // missing row leaves the label empty.
            strResult = ConstString.UI_Weapon_NoExclusive;
        }
        else if (m_kWeapon.FormulaID != 0)
        {
            CSVMagicWeaponFormula.Item formulaItem =
                CSVMagicWeaponFormula.Instance().GetItem(m_kWeapon.FormulaID);
            if (formulaItem != null)
            {
                strResult = formulaItem.strDesc11;
            }
        }
        else
        {
            CSVMagicWeapon.Item weaponItem = CSVMagicWeapon.Instance().GetItem(m_kWeapon.CsvID);
            if (weaponItem != null)
            {
                strResult = weaponItem.strDesc;
            }
        }

        m_kLabDetail.text = strResult;
    }

    // 根据数据，更新三个部分的位置
    void updatePosition()
    {
        // The attribute background always gets the fixed height 105.
        float attrBgbaseScale = 105.0f;
        m_kSprAttBg.transform.localScale = new Vector3(m_kSprAttBg.transform.localScale.x,
    attrBgbaseScale, m_kSprAttBg.transform.localScale.z);
        
        // 计算专属位置
        float extraScaleY = m_kWeapon.GetPassiveSkillCount() * 40.0f + 140.0f;
        // The offset is 40 per passive skill plus 140; for example, 3 skills give 260, which
        // places the exclusive block 260 below the skill block and gives the skill background a
        // height of 190.
        m_kExclusiveObj.transform.localPosition = m_kSkillObj.transform.localPosition -
                                                  new Vector3(0, extraScaleY, 0);
        
        // 计算技能背景的尺寸
        m_kSprSkillBg.transform.localScale = new Vector3(m_kSprSkillBg.transform.localScale.x,
            extraScaleY - 70.0f, m_kSprSkillBg.transform.localScale.z);

        // 专属的位置
        float excScaleY = 0.0f;
        if (!m_kExclusiveObj.activeSelf)
        {
            // With the exclusive section hidden, the detail block takes the exclusive block's
            // position.
            m_kDetailObj.transform.localPosition = m_kExclusiveObj.transform.localPosition;
        }
        else
        {
            // The exclusive block's height is the label's rendered height plus 75; for example, a
            // 40-unit label gives 115, and the background gets 75.
            excScaleY = m_kLabExclusive.relativeSize.y*m_kLabExclusive.transform.localScale.y + 75; 
            m_kDetailObj.transform.localPosition = m_kExclusiveObj.transform.localPosition - 
                                                new Vector3(0,excScaleY,0);
            //计算专属背景的尺寸
            m_kSprExcBg.transform.localScale = new Vector3(m_kSprExcBg.transform.localScale.x,
                  excScaleY - 40.0f,  m_kSprExcBg.transform.localScale.z); 
                                                                  
        }

        // 计算描述背景的尺寸
        float detailScaleY = 40.0f + m_kLabDetail.relativeSize.y * m_kLabDetail.transform.localScale.y;
        // The detail background is 40 plus the label's rendered height.
        m_kSprDetailBg.transform.localScale = new Vector3(m_kSprDetailBg.transform.localScale.x,
         detailScaleY,  m_kSprDetailBg.transform.localScale.z); 

    }

    #region 升级属性
    /// <summary>
    /// 设置升级后的经验值
    /// </summary>
    /// <param name="dExpDictionary"></param>
    public void SetUpgradeExp(Dictionary<int, int> dExpDictionary)
    {
        if (m_kWeapon == null)
        {
            return;
        }
        // The field is assigned before the null check, so passing null makes GetUpgradeExp return
        // 0 afterwards.
        nUpgradeExpDictionary = dExpDictionary;
        if (nUpgradeExpDictionary == null)
        {
            return;
        }

        Dictionary<int, int> kTmpDictionary = new Dictionary<int, int>();

        // The loop walks the ultra-attribute slots until the first invalid type. Each valid type
        // gets an entry that defaults to 0, and keys from the input that are not among these types
        // are dropped. For example, types {5,7} with input {5:30, 9:10} give {5:30, 7:0}, for a
        // total of 30.
        for (int i = 0; i < MagicWeapon.MW_ATTR_MAX; i++)
        {
            if (m_kWeapon.GetUltraAttr(i) == MagicWeapon.MW_INVALID_ATTR_TYPE)
            {
                break;
            }
            kTmpDictionary[m_kWeapon.GetUltraAttr(i)] = 0;
            int nTmpExp = 0;
            if (dExpDictionary.TryGetValue(m_kWeapon.GetUltraAttr(i), out nTmpExp))
            {
                kTmpDictionary[m_kWeapon.GetUltraAttr(i)] = dExpDictionary[m_kWeapon.GetUltraAttr(i)];
            }
        }

        nUpgradeExpDictionary = kTmpDictionary;

        RefreshUI();
    }

    /// <summary>
    /// 获取当前升级经验值
    /// </summary>
    /// <returns></returns>
    public int GetUpgradeExp()
    {
        // Returns the sum of all pending exp values; it is 0 when no table is set.
        if (nUpgradeExpDictionary == null)
        {
            return 0;
        }
        int nTotalExp = 0;
        foreach (int nExp in nUpgradeExpDictionary.Values)
        {
            nTotalExp += nExp;
        }
        return nTotalExp;
    }
    #endregion

    /// <summary>
    /// NGUI sends OnClick to the collider's object; the panel only hides itself in tip mode.
    /// </summary>
    private void OnClick()
    {
        if (m_bTip)
        {
            gameObject.SetActive(false);
        }
    }

    public void SetSkillDesc(string desc)
    {
        // The list is cleared again on the next RefreshUI.
        m_kSkillDescList.Add(desc);
    }

    private void ResetSkillDesc()
    {
        m_kSkillDescList.Clear();
    }

    public void SetCollider(bool flag)
    {
        // m_kCollider must be assigned before this is called.
        m_kCollider.enabled = flag;
    }
}
