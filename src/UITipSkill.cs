/*
 * Builds a vertical list of text entries in one tip panel. The list can show equipment limits per
 * level group, a card's skills, a passive skill's current and next level, or the exclusive bonuses
 * of magic weapon formulas. Each Set method clones the m_kItem template under m_kGrid, fills the
 * clone through UITextTipItem.SetData and appends it to m_kItemList, then ends with UpdatePos,
 * which shows the panel, hides the template and stacks the entries. Inside the loops a local
 * m_kItem hides the field, so the template is reached as this.m_kItem.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITipSkill : MonoBehaviour 
{
	public GameObject m_kGrid;
	public UITextTipItem m_kItem;
    public UILabel m_kLab;
	public GameObject m_kBtnClose;
    public UITip m_kTip;
    public UILabel m_kLabTitle;
	private List<UITextTipItem>  m_kItemList = new List<UITextTipItem>();
	
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_kBtnClose).onClick += OnClose;
	}
	
	private void OnClose(GameObject kGo)
	{
		 m_kTip.CloseTip(null);
	}
    public void SetEquipmentText()
    {
        m_kLabTitle.text = ConstString.UI_EquipmentTitle01;
        // There is one group per nine table rows. With 27 rows, count is 3, so i runs from 1 to 3,
        // reading rows 9, 18 and 27 and the titles UI_Login_Level01 to UI_Login_Level03.
        int count = CSVZhanliLevel.Instance().m_kItems.Count / 9;
        for (int i = 1; i < count + 1; i++)
        {
            GameObject obj = NGUITools.AddChild(m_kGrid.gameObject, this.m_kItem.gameObject);
            // A failed clone, a clone without UITextTipItem or a missing row skips only that
            // group.
            if (obj == null)
            {
                continue;
            }
            UITextTipItem m_kItem = obj.GetComponent<UITextTipItem>();
            if (m_kItem == null)
            {
                continue;
            }
            string strTitle = ConstString.Lan("UI_Login_Level0" + i);
            int position = i * 9;
            CSVZhanliLevel.Item csvItem = CSVZhanliLevel.Instance().GetItem(position);
            if (csvItem == null)
            {
                continue;
            }
            string strDesc = string.Format(ConstString.UI_EquipmentTitle02, csvItem.nEquipmentLimit1) + "\n"
                        + string.Format(ConstString.UI_EquipmentTitle03, csvItem.nEquipmentLimit2);
            m_kItem.SetData(strTitle, strDesc, string.Empty);
            m_kItemList.Add(m_kItem);
        }
        UpdatePos();
    }
	public void SetSkill(Card kCard)
	{
        m_kLabTitle.text = ConstString.BuduiUI_WarriorSkill;
        // Cards of quality 5 show a single entry for their current skill.
        if (kCard.Quality() == 5)
        {
            SYSBattleSystem.CSVSkillItem csvItem = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(kCard.SkillId());
            if (csvItem == null)
            {
                return;
            }
            GameObject obj = NGUITools.AddChild(m_kGrid.gameObject, this.m_kItem.gameObject);
            string strTitle = string.Format(ConstString.UI_Tip_FormatDesc, csvItem.strName);
            // The entry's side text is the morale cost: the cost label and the skill's
            // fNeedMorale, each wrapped in NGUI color tags.
            string strMorale = "[FFFFFF]" + ConstString.CostMorale + " [-][ffe07a]" + csvItem.fNeedMorale + "[-]";
            string strDesc = Singleton<SYSCardSystem>.Instance().GetCardSkillDesc(kCard, false);
            UITextTipItem m_kItem = obj.GetComponent<UITextTipItem>();
            m_kItem.SetData(strTitle, strDesc, strMorale);
            m_kItemList.Add(m_kItem);
        }
        else
        {
            // Other cards show one entry per advance level, from 0 to ADVANCE_TOTALCOUNT - 1. Each
            // entry is read from the card returned by Clone after its level is set, and
            // SetAdvancedLevel is never called on kCard.
            for (int i = 0; i < (int)CardAdvanceLevel.ADVANCE_TOTALCOUNT; i++)
            {
                Card cardClone = kCard.Clone();
                cardClone.SetAdvancedLevel(i);
                int skill = cardClone.SkillId();
                SYSBattleSystem.CSVSkillItem csvItem = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(skill);
                // A level with no skill row ends the method at once, which keeps the earlier
                // entries but skips UpdatePos.
                if (csvItem == null)
                {
                    return;
                }
                GameObject obj = NGUITools.AddChild(m_kGrid.gameObject, this.m_kItem.gameObject);
                string strTitle = string.Format(ConstString.UI_Tip_FormatDesc, csvItem.strName);
                string strMorale = "[FFFFFF]" + ConstString.CostMorale + " [-][ffe07a]" + csvItem.fNeedMorale + "[-]";
                string strDesc = Singleton<SYSCardSystem>.Instance().GetCardSkillDesc(cardClone, false);
                UITextTipItem m_kItem = obj.GetComponent<UITextTipItem>();
                m_kItem.SetData(strTitle, strDesc, strMorale);
                m_kItemList.Add(m_kItem);
            }
        }
        UpdatePos();
	}
    public void SetPassiveSkill(int nId)
    {
        m_kLabTitle.text = ConstString.PassiveSkill;
        // The template is activated first, so every clone starts active because instantiation
        // copies the active state; UpdatePos hides the template again.
        m_kItem.gameObject.SetActive(true);
        CSVPassiveSkill.Item csvItem = CSVPassiveSkill.Instance().GetItem(nId);
        if (csvItem == null)
        {
            return;
        }

        int type = csvItem.nType;
        int level = csvItem.nLevel;
        foreach (var item in CSVPassiveSkill.Instance().m_kItems)
        {
            CSVPassiveSkill.Item csv = item.Value;
            // Only rows with the requested type and an id below 900001 are considered.
            if (csv.nType == type&&csv.id<900001)
            {
                // Default-type passives list only the requested row. Other types list the rows at
                // the current level and the next one, so a requested row at level 3 gives the rows
                // at levels 3 and 4.
                if (csv.nType == (int)PassiveType.PASSIVE_DEFAULE)
                {
                    if (csv.id != csvItem.id)
                    {
                        continue;
                    }
                }
                else
                {
                    if (csv.nLevel != level && csv.nLevel != level + 1)
                    {
                        continue;
                    }
                }
                string strPassiveMark = ConstString.UI_Weapon_SkillDescCur;
                // Rows one level up get the next-level marker, and the others get the
                // current-level marker.
                if (csv.nLevel == level + 1)
                {
                    strPassiveMark = ConstString.UI_Weapon_SkillDescNext;
                }
                GameObject obj = NGUITools.AddChild(m_kGrid.gameObject, this.m_kItem.gameObject);
                string strTitle = string.Format(ConstString.UI_Tip_FormatDesc, csv.strName);
                string strMorale = strPassiveMark + " [ffe07a]" + "Lv " +csv.nLevel + "[-]";
                string strDesc = csv.strDesc;
                UITextTipItem m_kItem = obj.GetComponent<UITextTipItem>();
                m_kItem.SetData(strTitle, strDesc, strMorale,csv.nAddZhanli);
                m_kItemList.Add(m_kItem);
            }
        }
        UpdatePos();
    }
    public void SetEvclusive(CSVMagicWeaponFormula.Item kItem)
    {
        m_kLabTitle.text = ConstString.UI_Weapon_Exclusive;
        if (kItem == null)
        {
            return;
        }
        int type = kItem.nType;
        int subType = kItem.nSubType;
        foreach (var item in CSVMagicWeaponFormula.Instance().m_kItems)
        {
            CSVMagicWeaponFormula.Item csv = item.Value;
            // Every formula that shares the given type and subtype becomes one entry, in the
            // table's enumeration order.
            if (csv.nType == type && csv.nSubType == subType)
            { 
                int[] arrTargets = csv.arrTargets;
                float[] arrBaseEnhance = csv.arrBaseEnhance;
                int[] arrPassiveIDs = csv.arrPassiveIDs;
                int[] arrPassiveLevs = csv.arrPassiveLevs;
                string weaponName = csv.strName;
                    
                string strAddAttr = string.Empty;
                // Target slots run from 0 through Max_arrTargetsIndex inclusive. Empty slots (0)
                // are skipped, and a card id with no CSVCard row ends that formula's list but
                // keeps the lines built so far.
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
                    strAddAttr += csvCard.strName + ": " + ConstString.MilitaryProperty + "[ffe07a] + " + arrBaseEnhance[i] + "[-]";
                    // The passive skill part, looked up at level 1, is added only when GetSkill
                    // returns a row.
                    strAddAttr += csvSkill != null ? ", " + csvSkill.strName + "[ffe07a] + " + arrPassiveLevs[i] + "[-]" : string.Empty;
                    strAddAttr += "\n";
                }

                GameObject obj = NGUITools.AddChild(m_kGrid.gameObject, this.m_kItem.gameObject);
                string strTitle = string.Format(ConstString.UI_Tip_FormatDesc, weaponName);
                string strDesc = strAddAttr;
                UITextTipItem m_kItem = obj.GetComponent<UITextTipItem>();
                m_kItem.SetData(strTitle, strDesc, string.Empty);
                m_kItemList.Add(m_kItem);
            }
        }
        UpdatePos();
    }
    private void UpdatePos()
    {
        this.gameObject.SetActive(true);
        m_kItem.gameObject.SetActive(false);
        // From the second entry on, each entry is placed at the previous entry's position minus
        // that entry's GetOffset. An entry at (0, 0, 0) with offset (0, 80, 0) puts the next one
        // at (0, -80, 0).
        for (int i = 1; i < m_kItemList.Count; i++)
        {
            m_kItemList[i].transform.localPosition = m_kItemList[i - 1].transform.localPosition - m_kItemList[i - 1].GetOffset();
        }
    }
}
