/*
 * Fills a magic weapon tip with the weapon icon, type icon, quality stars and name, the three base
 * attributes with their enhancement bonuses, the passive skill lines, and the exclusive bonuses of
 * the weapon's formula. SetTipWeapon stores the weapon and calls InitUI. InitUI reads the weapon,
 * its table rows and the card found from the weapon's position, then calls updateExclusive to
 * write the formula block and size the backgrounds. The background scales are captured once and
 * reused, so repeated calls resize from the same base.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITipWeapon : MonoBehaviour
{
    /// <summary>
    /// This is the number of star objects toggled, so m_kStarList needs at least this many entries.
    /// </summary>
    const int Max_Quality_Count = 5;

    private UIMagicWeapon m_kIconWeapon; // 神器显示
    public UITexture m_kTypeIcon;        // 图标武神器类型图标贴图    
    public UILabel m_kName;              // 名字
    public UILabel m_kWuli;              // 武力值
    public UILabel m_kZhili;             // 智力值
    public UILabel m_kBingli;            // 兵力值
    public UILabel m_kLabelkExclusive;   // 对武将的加成属性
    public GameObject m_kExclusiveObj;   // 神器说明
    public GameObject m_kBg;              // 背影
    public GameObject m_kBgShadow;        // 背影阴影

    public List<GameObject> m_kStarList = new List<GameObject>();

    public List<UILabel> m_kSkillName = new List<UILabel>();
    private int m_nSkillCount;

    /// <summary>
    /// These are the Y positions of the exclusive block for 1, 2 or 3 passive skills, indexed by
    /// the skill count minus 1.
    /// </summary>
    private float[] m_kPosListY = new float[3]
    {
        -95, -120, -150
    };

    private MagicWeapon m_kWeapon;

    private Vector3 m_kBgScale;
    private Vector3 m_kBgShadowScale;
    /// <summary>
    /// This is set once updateExclusive has copied the two background scales.
    /// </summary>
    private bool m_bBgScaleSaved;

    public void SetTipWeapon(MagicWeapon kWeapon)
    {
        m_kWeapon = kWeapon;
        InitUI();
        this.gameObject.SetActive(true);
    }

    private void InitUI()
    {
        // 无数据
        if (m_kWeapon == null)
        {
            // Destroy(this) removes only this component and not its GameObject, which SetTipWeapon
            // then activates.
            Destroy(this);
            return;
        }

        // The weapon icon is created once, attached under this object at scale 1 and a fixed
        // position, and reused on later calls.
        if (m_kIconWeapon == null)
        {
            m_kIconWeapon = SYSMagicWeapon.GetUIWeaponIcon();
            m_kIconWeapon.transform.parent = this.gameObject.transform;
            m_kIconWeapon.transform.localScale = new Vector3(1, 1, 1);
            m_kIconWeapon.transform.localPosition = new Vector3(-110, 208, -2);
        }

        m_kIconWeapon.SetWeapon(m_kWeapon, false);
        m_kIconWeapon.gameObject.SetActive(true);

        // 类型刷新
        refreshType(m_kWeapon.GetWeaponType());

        int i;
        // Stars below the quality are shown and the rest are hidden, so quality 3 shows stars 0 to
        // 2 and hides stars 3 and 4.
        for (i = 0; i < Max_Quality_Count;i++)
        {
            if (i < this.m_kWeapon.GetQuality())
            {
                m_kStarList[i].gameObject.SetActive(true);
            }
            else
            {
                m_kStarList[i].gameObject.SetActive(false);
            }
        }

        // The card found through GetChiefGUID for the weapon's position supplies the card bonus;
        // when there is no card, 0 is passed as its CSV id.
        int pos = Singleton<SYSMagicWeapon>.Instance().GetMagicWeaponPosition( this.m_kWeapon.Guid, false);
        int chiefId = SYSBuduiSystem.GetChiefGUID(pos, EBattleType.EBT_None);
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(chiefId);
        int weaponLevel = m_kWeapon.GetEnhanceLev();
        int wuliPlus = Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(m_kWeapon.GetWeaponType(), (int)WeaponEnhanceType.WeaponEnhanceType_WuLi, weaponLevel);
        int zhiliPlus = Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(m_kWeapon.GetWeaponType(), (int)WeaponEnhanceType.WeaponEnhanceType_ZhiLi, weaponLevel);
        int bingliPlus = Singleton<SYSMagicWeapon>.Instance().GetEnhanceSingleAttr(m_kWeapon.GetWeaponType(), (int)WeaponEnhanceType.WeaponEnhanceType_BingLi, weaponLevel);
        int wuliMax = 0;
        int zhiliMax = 0;
        int bingliMax = 0;
        CSVMagicWeapon.Item itemCSV = CSVMagicWeapon.Instance().GetItem(m_kWeapon.CsvID);
		// A missing weapon row ends InitUI here, after the icon, type and stars are set but before
		// any text, skills or exclusive block.
		if( null == itemCSV)
		{
			return;
		}
        Singleton<SYSMagicWeapon>.Instance().GetBaseAttrMax(itemCSV.nAttrLootID, out wuliMax, out zhiliMax, out bingliMax);

        // 显示颜色
        string curColor = "[FF8C00]";
        float cardEnhance = 0f;
        int passiveEnhance_1 = 0;
        int passiveEnhance_2 = 0;
        // cardEnhance is truncated and added to each base attribute, so a base of 50 with 12.7
        // shows 62.
        Singleton<SYSMagicWeapon>.Instance().GetAddAttrsWithOutEnhance(kCard != null ? kCard.GetCsvId() : 0, this.m_kWeapon.FormulaID, out cardEnhance, out passiveEnhance_1, out passiveEnhance_2);
        int[] baseAttrs = new int[3];
        for (i = 0; i < 3; i++)
        {
            baseAttrs[i] = this.m_kWeapon.GetBaseAttr(i) + (int)cardEnhance;
        }
        m_kName.text = this.m_kWeapon.GetName();
        int strengthBase = this.m_kWeapon.GetBaseAttr(0);          // 武力
        // The shown value includes the card bonus, but the highlight test uses the raw base: once
        // the raw base reaches the maximum from the attribute loot table, the number is colored.
        m_kWuli.text = "[fedc6f]" + ConstString.Force + "[-]" + " + " + (strengthBase < wuliMax ? baseAttrs[0].ToString() : UT_UIHelper.AddColor(baseAttrs[0].ToString(), curColor));

        int wisdomBase = this.m_kWeapon.GetBaseAttr(1);         // 智力
        m_kZhili.text = "[fedc6f]" + ConstString.Intelligence + "[-]" + " + " + (wisdomBase < zhiliMax ? baseAttrs[1].ToString() : UT_UIHelper.AddColor(baseAttrs[1].ToString(), curColor));

        int hpBase = this.m_kWeapon.GetBaseAttr(2);       // 兵力
        m_kBingli.text = "[fedc6f]" + ConstString.Strength + "[-]" + " + " + (hpBase < bingliMax ? baseAttrs[2].ToString() : UT_UIHelper.AddColor(baseAttrs[2].ToString(), curColor));
        // A positive enhance level adds the level to the name and the enhance bonus after each
        // attribute value.
        if (weaponLevel > 0)
        {
            m_kName.text += string.Format(ConstString.UI_Weapon_Title_Upgrade, weaponLevel);
            m_kWuli.text += "[00ff00]" + " ( +" + wuliPlus + " )" + "[-]";
            m_kZhili.text += "[00ff00]" + " ( +" + zhiliPlus + " )" + "[-]";
            m_kBingli.text += "[00ff00]" + " ( +" + bingliPlus + " )" + "[-]";
        }

        m_nSkillCount = m_kWeapon.GetPassiveSkillCount();

        int[] arrLev;
        if (!Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(this.m_kWeapon, out arrLev))
            return;

        CSVMagicWeapon.Item csvWeapon = CSVMagicWeapon.Instance().GetItem(this.m_kWeapon.CsvID);
        if (csvWeapon == null)
        {
            return;
        }
        // All skill labels are hidden first, so only the lines filled below stay visible.
        for (i = 0; i < m_kSkillName.Count; i++)
        {
             m_kSkillName[i].gameObject.SetActive(false);
        }

        // At most three skill lines are filled, one for each passive up to m_nSkillCount, each at
        // the level from CalcWeaponAttrLev.
        for (i = 0; i < 3; i++)
        {
            if (i <= m_nSkillCount - 1)
            {
                CSVPassiveSkill.Item passiveSkill = Singleton<SYSMagicWeapon>.Instance().GetSkill(this.m_kWeapon.GetUltraAttr(i), arrLev[i]);

                // A missing skill row ends InitUI, leaving the exclusive block and the remaining
                // lines untouched.
                if (passiveSkill == null)
                {
                    return;
                }
                m_kSkillName[i].text = "[fedc6f]" + passiveSkill.strName + "[-]";
                m_kSkillName[i].text = m_kSkillName[i].text + " Lv " + arrLev[i];

                // Passive skills are compared with nPassiveMaxLev and other skills with
                // nAttrMaxLev, and reaching that level appends Max.
                int maxLev = passiveSkill.nPassive != 0 ? csvWeapon.nPassiveMaxLev : csvWeapon.nAttrMaxLev;

                if (arrLev[i] >= maxLev)
                {
                    m_kSkillName[i].text += " [00ff00]Max[-]";
                }

                m_kSkillName[i].gameObject.SetActive(true);
            }
        }

        // With a skill count of 2 the block moves to y -120, and with no skills it keeps its
        // current position.
        if (m_nSkillCount > 0)
            m_kExclusiveObj.transform.localPosition = new Vector3(0f, m_kPosListY[m_nSkillCount - 1], 0f);
        updateExclusive();
    }

    private void refreshType(int type)
    {
        string typepath = Singleton<SYSMagicWeapon>.Instance().GetTypeIcon(type);
        RenderUtility.LoadUITexture(m_kTypeIcon, typepath, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
    }

    private void updateExclusive()
    {
        CSVMagicWeaponFormula.Item csvItem = null;
        string strAddAttr = string.Empty;
        if (!m_bBgScaleSaved)
        {
            m_kBgScale = m_kBg.transform.localScale;
            m_kBgShadowScale = m_kBgShadow.transform.localScale;
            m_bBgScaleSaved = true;
        }
        if (this.m_kWeapon != null && this.m_kWeapon.FormulaID != 0)
        {
            csvItem = CSVMagicWeaponFormula.Instance().GetItem(this.m_kWeapon.FormulaID);
        }
        // A FormulaID of 0 or an unknown formula takes this path, so a saved background scale of
        // (1, 400, 1) becomes (1, 240, 1).
        if (csvItem == null)
        {
            m_kExclusiveObj.gameObject.SetActive(false);
            // Without a formula the block is hidden and both backgrounds are 160 shorter than
            // their original scale.
            m_kBg.transform.localScale = m_kBgScale - new Vector3(0, 160, 0);
            m_kBgShadow.transform.localScale = m_kBgShadowScale - new Vector3(0, 160, 0);
            return;
        }

        // With a formula, both backgrounds return to their saved scale, which undoes any earlier
        // shrink.
        m_kBg.transform.localScale = m_kBgScale;
        m_kBgShadow.transform.localScale = m_kBgShadowScale;
        m_kExclusiveObj.gameObject.SetActive(true);
        
        int[] arrTargets = csvItem.arrTargets;
        float[] arrBaseEnhance = csvItem.arrBaseEnhance;
        int[] arrPassiveIDs = csvItem.arrPassiveIDs;
        int[] arrPassiveLevs = csvItem.arrPassiveLevs;

        // Slots follow the same rules as UITipSkill.SetEvclusive: empty targets are skipped and an
        // unknown card stops the list. Cards that have a CSVCardSpecial row are also left out.
        for (int i = 0; i <= CSVMagicWeaponFormula.Max_arrTargetsIndex; i++)
        {
            if (arrTargets[i] == 0)
            {
                continue;
            }
            CSVCard.Item csvCard = CSVCard.Instance().GetItem(arrTargets[i]);
            CSVPassiveSkill.Item csvSkill = Singleton<SYSMagicWeapon>.Instance().GetSkill(arrPassiveIDs[i], 1);
             
            if (csvCard == null)
            {
                break;
            }
            CSVCardSpecial.Item csvCardSpecial = CSVCardSpecial.Instance().GetItem(arrTargets[i]);
            if (csvCardSpecial != null)
            {
                continue;
            }
            strAddAttr += "[ffe07a]" + csvCard.strName + ":[-]" + " " + ConstString.MilitaryProperty + " + " + arrBaseEnhance[i];
			strAddAttr += csvSkill != null ? ", " + csvSkill.strName + " + " + arrPassiveLevs[i] : string.Empty;
            strAddAttr += "\n";
        }

        m_kLabelkExclusive.text = strAddAttr;
    }
}
