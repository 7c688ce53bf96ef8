/*
 * Shows one red-side warrior as a clickable portrait with an HP slider and a skill panel, and
 * reports clicks and castability to the owning UIBattlefield. UIBattlefield clones it and sets its
 * global index before Start runs, and Start then reads the warrior, skill name and morale cost
 * from that index. Each frame, Update keeps the skill panel in step with the parent's selection
 * and refreshes HP, the morale outline and death state.
 */
using UnityEngine;

public class UIBattlefieldBtnItem : MonoBehaviour
{
	public UISlider		m_kHP;
	public GameObject 	m_SkillDescRoot;
	public UILabel 		m_kSkillName;

	public UIBattlefield	m_kUIParent;
	
	private bool m_bCanCastSkill = false;
	
	/// <summary>
	/// Morale cost from the skill table; it stays 0 when the skill id has no entry.
	/// </summary>
	private float m_fNeedMorale = 0;
	
	private UIPortraitById	m_kCardUI;
	
	private int m_nGID;

	private bool m_bExpandOut = false;
	/// <summary>
	/// Latched once the warrior is seen dead and never reset.
	/// </summary>
	private bool m_bDead = false;
	
	// Use this for initialization
	void Start()
	{
		UIEventListener.Get(gameObject).onClick +=OnWarriorBtnClick;
		
		gameObject.SetActive(true);
		
		Warrior warrior = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(m_nGID);
		CSVSkill.Item skillItem = CSVSkill.Instance().GetItem(warrior.GetSkillID());
		string skillName = string.Empty;
		if (skillItem != null)
		{
			skillName = skillItem.strName;
			m_fNeedMorale = skillItem.fNeedMoral;
		}
		m_kSkillName.text = skillName;

		UIPortraitById ui_card = UICardFactory.GetUIPortraitById();
		ui_card.SetId(warrior.m_nCsvID);
		
		UIManager.AddChild(this.gameObject, ui_card.gameObject);
		ui_card.gameObject.SetActive(true);
		
		m_kCardUI = ui_card;
		Collider card_collider = ui_card.GetComponentInChildren<Collider>();
		if (card_collider != null)
		{
			card_collider.enabled = false;
		}
		
		m_SkillDescRoot.SetActive(false);
	}
	
	// Update is called once per frame
    void Update()
    {
        // A dead warrior that is still selected has its panel collapsed, the cast buttons hidden
        // and target monitoring cleared; no HP or morale updates run after death.
        if (m_bDead)
        {
            if (m_kUIParent.m_nSelectedWarrior == m_nGID)
            {
                if(m_bExpandOut)
                {
                    setSkillPanelIn();
                }

                if (Game.Instance().GetBattlefield().m_kUIBattlefield != null)
	            {
	               Game.Instance().GetBattlefield().m_kUIBattlefield.ShowSkillCastBtnRoot(false);
	            }
	            
                if (Game.Instance().GetBattlefield().m_kSkillTargetsUpdater != null)
	            {
	                Game.Instance().GetBattlefield().m_kSkillTargetsUpdater.SetMornitorWarriorID(-1);
	            }
            }
            return;
        }

        // The skill panel expands only while the parent's selection matches this warrior.
        if (m_kUIParent.m_nSelectedWarrior == m_nGID)
        {
            if (!m_bExpandOut)
            {
                setSkillPanelOut();
            }
        }
        else
        {
            if (m_bExpandOut)
            {
                setSkillPanelIn();
            }
        }

        _updateHPMorale();
    }
		
	public void SetLocalPosition(Vector3 kLocalPos)
	{
		gameObject.transform.localPosition = kLocalPos;
	}
	
	public void SetGlobalIndex(int nIndex)
	{
		m_nGID = nIndex;
	}
	
	public void OnWarriorBtnClick(GameObject kGo)
	{
		if (Singleton<SYSBattleSystem>.Instance().GetModeRunning(EDllRunMode.RM_REPLAY))
			return;
		
		// The morale cost is rounded for the parent, for example 3.4 becomes 3.
		m_kUIParent.WarriorBtnClick(m_nGID, m_bCanCastSkill, Mathf.RoundToInt(m_fNeedMorale));
		
		if (m_bCanCastSkill)
		{
			setSkillPanelOut();
		}
	}
	
	private void _updateHPMorale()
	{
		Warrior CurWarrior = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(m_nGID);
		if (CurWarrior == null)
		{
			return ;
		}

		float fPercent = CurWarrior.GetHPPercent();
		float morale = Game.Instance().GetBattlefield().GetWarriors().GetMorale(ESide.SIDE_Red);
		if (m_kUIParent == null)
		{
			return ;
		}

		m_kHP.sliderValue = fPercent;
		// Approximately equal morale counts as enough, so float rounding cannot block a skill
		// exactly at its cost.
		if (morale > m_fNeedMorale || Mathf.Approximately(morale, m_fNeedMorale))
		{
			m_kCardUI.SetOutlineEffect(true);
			if (m_kUIParent.m_nSelectedWarrior == m_nGID)
			{
				// Re-sending the click when the selected warrior becomes affordable makes the
				// parent light its cast button without a second tap.
				if (m_bCanCastSkill == false)
				{
					m_bCanCastSkill = true;
					m_kUIParent.WarriorBtnClick(m_nGID, m_bCanCastSkill, Mathf.RoundToInt(m_fNeedMorale));
				}
			}
		}
		else
		{
			m_kCardUI.SetOutlineEffect(false);
			m_bCanCastSkill = false;
		}

		// On death the portrait is marked killed, the outline is removed and the button's collider
		// is disabled so it can no longer be clicked.
		if (!m_bDead && CurWarrior != null && CurWarrior.m_bWarriorDead)
		{
			m_kCardUI.m_kUIPortrait.SetKilled(true);
			m_bDead = true;
			m_kCardUI.SetOutlineEffect(false);
			if (collider != null)
			{
				collider.enabled = false;
			}
		}
	}
	
	private void SkillExpand()
	{
		if (m_bExpandOut)
		{
			setSkillPanelIn();
		}
		else
		{
			setSkillPanelOut();
		}
	}
	
	private void setSkillPanelOut()
	{
		if (!m_bExpandOut)
		{
			m_SkillDescRoot.SetActive(true);
			
			m_bExpandOut = true;
		}
	}
	
	public void setSkillPanelIn()
	{
		if (m_bExpandOut)
		{
			m_SkillDescRoot.SetActive(false);
			
			m_bExpandOut = false;
		}
	}
}
