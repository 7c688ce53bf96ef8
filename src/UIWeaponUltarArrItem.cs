/*
 * Shows one ultra attribute slot of a weapon: skill name, level, experience within the current
 * level and a fill bar, and pushes the current and next skill descriptions to the select-detail
 * panel when one is set. SetData does all the work. When a fuse panel is set, it compares that
 * panel's weapon with the given one and raises flags that make Update pulse the alpha of the bar
 * and the level label.
 */
using UnityEngine;

public class UIWeaponUltarArrItem : MonoBehaviour
{
	public UIWeaponFuse m_kWeaponFuse = null;
	public UIWeaponSelectDetail m_kWeaponSelect = null;

	public UILabel m_kSkillDec = null;
	public UILabel m_kLevel = null;

	public UILabel m_kCurExp = null;
	public UILabel m_kMaxExp = null;

	public UISprite m_kSprExp = null;

	MagicWeapon m_kWeapon = null;

	bool m_bExpFlag = false;
	bool m_bLevelFlag = false;

	/// <summary>
	/// Shared direction of the pulse; only the sprite overload flips it, bouncing between 0.3 and
	/// 1.0 in 0.02 steps per frame, and the label overload follows whatever direction it last set.
	/// </summary>
	bool m_bDownFlag = true;

	void Awake()
	{
	}

	void Update()
	{
		if (m_bExpFlag == true)
		{
			ChangeAlpha(m_kSprExp);
		}

		if (m_bLevelFlag == true)
		{
			ChangeAlpha(m_kLevel);
		}
	}

	void ChangeAlpha(UILabel kLabel)
	{
		if (m_bDownFlag == true)
		{
			kLabel.alpha -= 0.02f;
		}
		else
		{
			kLabel.alpha += 0.02f;
		}
	}

	void ChangeAlpha(UISprite kSprite)
	{
		if (m_bDownFlag == true)
		{
			kSprite.alpha -= 0.02f;
			if (kSprite.alpha <= 0.3f)
			{
				m_bDownFlag = false;
			}
		}
		else
		{
			kSprite.alpha += 0.02f;
			if (kSprite.alpha >= 1.0f)
			{
				m_bDownFlag = true;
			}
		}
	}

	/// <summary>
	/// Chooses the passive-skill experience column when the skill's nPassive is nonzero, otherwise
	/// the attribute experience column; a missing row or skill counts as 0.
	/// </summary>
	int getSkillExp(CSVMagicWeaponLevel.Item level, CSVPassiveSkill.Item skill)
	{
		if (level == null || skill == null)
		{
			return 0;
		}

		return (skill.nPassive != 0) ? level.nPassiveSkillExp : level.nAttrExp;
	}


	// -1， 没吞噬
	// 0,  显示减少
	// 1,  显示增加
	public void SetData(MagicWeapon kWeapon, int nIndex, int nType = -1)
	{
		if (kWeapon == null)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);

		m_kWeapon = kWeapon;


		// 强化
		int[] nAttrLevel = null;
		if (Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(kWeapon, out nAttrLevel) == false)
		{
			return;
		}

		CSVPassiveSkill.Item skillitem = Singleton<SYSMagicWeapon>.Instance().GetSkill(kWeapon.GetUltraAttr(nIndex), nAttrLevel[nIndex]);
		if (skillitem == null)
		{
			return;
		}

		CSVMagicWeapon.Item csvWeapon = CSVMagicWeapon.Instance().GetItem(kWeapon.CsvID);
		if (csvWeapon == null)
		{
			return;
		}

		

		// 增加描述
		string dec = skillitem.strName;

		int nLevel = nAttrLevel[nIndex];


		// 上限级别
		int nMaxLevel = (skillitem.nPassive == 0) ? csvWeapon.nAttrMaxLev : csvWeapon.nPassiveMaxLev;

		int begin = 0;
		int end = 0;

		CSVMagicWeaponLevel.Item currentLevel = CSVMagicWeaponLevel.Instance().GetItem(nLevel);
		if (currentLevel != null) 
		{
			// Experience gained inside the current level: total 150 with a current threshold of
			// 100 gives 50.
			begin = kWeapon.GetUltraExp(nIndex) - getSkillExp(currentLevel, skillitem);
		}

		CSVMagicWeaponLevel.Item nextLevel = CSVMagicWeaponLevel.Instance().GetItem(nLevel+1);
		if (nextLevel != null)
		{
			// Width of the level: a next threshold of 300 minus 100 gives 200, so the bar fills 50
			// / 200 = 0.25.
			end = getSkillExp(nextLevel, skillitem) - getSkillExp(currentLevel, skillitem);
		}
		else
		{
			// With no next-level row, end equals begin, so the bar reads full as long as begin is
			// not 0.
			end = begin;
		}

		// title
		m_kSkillDec.text = "[ffd700]"+dec+"[-]  Lv. ";

		// 级别显示
		if (nLevel >= nMaxLevel)
		{
			// 满级
			begin = 1;
			end = 1;

			m_kLevel.text = nLevel.ToString() + "( Max )";
			m_kCurExp.gameObject.SetActive(false);
			m_kMaxExp.text = "Max";

			// 设置介绍
			string str = SetDesc(ConstString.UI_Weapon_SkillDescCur, skillitem.strName, skillitem.nLevel, skillitem.strDesc);
			if (m_kWeaponSelect != null)
			{
				m_kWeaponSelect.SetSkillDesc(str);
			}
		}
		else
		{
			m_kLevel.text = nLevel.ToString();
			m_kCurExp.text = begin.ToString();
			m_kCurExp.gameObject.SetActive(true);
			m_kMaxExp.text = "/ " + end.ToString();

			// 设置介绍
			string str = SetDesc("[ffd700]"+ConstString.UI_Weapon_SkillDescCur+"[-]", skillitem.strName, skillitem.nLevel, skillitem.strDesc);
			if (m_kWeaponSelect != null)
			{
				m_kWeaponSelect.SetSkillDesc(str);
			}

			// Every passive skill of the same nType one level higher is sent to the panel after
			// the current description.
			foreach(var kvp in CSVPassiveSkill.Instance().m_kItems)
			{
				CSVPassiveSkill.Item kitem = kvp.Value;
				if (kitem.nType == skillitem.nType && kitem.nLevel == skillitem.nLevel + 1)
				{
					str = SetDesc("[ffd700]"+ConstString.UI_Weapon_SkillDescNext+"[-]", kitem.strName, kitem.nLevel, kitem.strDesc);
					if (m_kWeaponSelect != null)
					{
						m_kWeaponSelect.SetSkillDesc(str);
					}
				}
			}
		}

		// 级别位置
		m_kLevel.transform.localPosition  = m_kSkillDec.transform.localPosition + new Vector3(m_kSkillDec.relativeSize.x * m_kSkillDec.transform.localScale.x + 20, 0, 0);

		// 进度
		float fAmount = (float)begin / (float)end;
		m_kSprExp.fillAmount = fAmount;


		if (m_kWeaponFuse == null)
		{
			return;
		}

		MagicWeapon weapon = m_kWeaponFuse.GetWeapon();
		if (weapon == null)
		{
			return;
		}

		// Different experience from the fuse panel's weapon starts the bar pulse, and nType picks
		// the bar sprite; otherwise the pulse stops at full alpha.
		if (weapon.GetUltraExp(nIndex) != kWeapon.GetUltraExp(nIndex))
		{
			m_bExpFlag = true;

			switch(nType)
			{
				case -1: m_kSprExp.spriteName = "ProgressBarFg11"; break;
				case 0: m_kSprExp.spriteName = "ProgressBarFg11"; break;
				case 1: m_kSprExp.spriteName = "ProgressBarFg12"; break;
				default: break;
			}
		}
		else
		{
			m_bExpFlag = false;

			m_kSprExp.spriteName = "ProgressBarFg11";
			m_kSprExp.alpha = 1.0f;
		}



		// 强化
		int[] nAttrLevel0 = null;
		if (Singleton<SYSMagicWeapon>.Instance().CalcWeaponAttrLev(weapon, out nAttrLevel0) == false)
		{
			return;
		}

		// 级别变化
		if (nAttrLevel0[nIndex] != nAttrLevel[nIndex])
		{
			m_bLevelFlag = true;

			m_kLevel.text = UT_UIHelper.AddColor(nLevel.ToString(), "[7cfc00]");
		}
		else
		{
			m_bLevelFlag = false;

			m_kLevel.text = UT_UIHelper.AddColor(nLevel.ToString(), "[FFFFFF]");
			m_kLevel.alpha = 1.0f;
		}
	}

	string SetDesc(string title, string name, int level, string desc)
	{
		return title+" "+name+"  Lv. [ffd700]"+level+"[-]\n\n"+desc;
	}
}
