/*
 * Drives the battle morale bar. Twelve cells in groups of three show the current morale, quarter
 * fractions of the next cell, and the cells reserved by a pending spend, with a numeric label
 * beside them. Awake clones the cells from a template. Start reads the red side's warriors to find
 * the cheapest skill cost and whether any of them carries jianghun passive skills, and sets up the
 * jianghun button and lock. Each frame, Update polls morale and jianghun progress from
 * LogicDllInterface, redraws the bar, starts guide 5 once morale first covers the cheapest skill,
 * and turns on the encouragement effects after three seconds.
 */
using System;
using UnityEngine;

public class UIBattleFieldMoralBar : MonoBehaviour
{
    public GameObject m_kItem;
    public UILabel m_kLabel;
    public UILabel m_kJianghunDebug;
    public GameObject[] m_kFx = new GameObject[4];
    private const int ms_nCells = 12;
    private const int ms_fMaxMoral = 12;
    private const float ms_f25Percent = 0.25f;
    private const float ms_f50Percent = 0.5f;
    private const float ms_f75Pervent = 0.75f;
    private UISprite[] m_kCells = new UISprite[ms_nCells];
    public MeshRenderer m_kMatJianghuFx;
    public GameObject m_kObjJiangHun;
	public GameObject m_kObjLock;
	
    private float m_fMorale;
    /// <summary>
    /// Lowest fNeedMoral among the red side's skills; starts at 100 and stays there when no skill
    /// is found.
    /// </summary>
    private int m_nCurWarrirMinMorale = 100;
    /// <summary>
    /// Number of cells shown as "using"; set through SetConsum and reapplied on every redraw.
    /// </summary>
    private int m_nMoraleUsing;
    private float m_fActiveTime = 0.0f;
    private bool m_bCanFx = true;
    /// <summary>
    /// True when at least one red-side warrior has jianghun passive skills; otherwise jianghun
    /// progress is never drawn.
    /// </summary>
    private bool m_bShowJianghun;
    private bool m_bLan;
    /// <summary>
    /// Set when guide 5 starts, so the guide is not shown a second time.
    /// </summary>
    private bool m_bIsGuide;

    void Awake()
    {
        cloneItems();
    }

    void Start()
    {
        if (m_kObjJiangHun != null)
        {
			m_kObjJiangHun.SetActive(SYSInfoSystem.Instance().IsOpened((int)EModuleId.EMD_GeneralSoul));
            UIEventListener.Get(m_kObjJiangHun).onClick = OnShowJiangHun;
			int jianghunGuid = Singleton<SYSBuduiSystem>.Instance().GetJianghunCard(EBattleType.EBT_None);
			
			// In replay mode the lock is always hidden; otherwise it shows when no jianghun card
			// is assigned.
			if ( Singleton<SYSBattleSystem>.Instance().GetModeRunning(EDllRunMode.RM_REPLAY) )
			{
				m_kObjLock.SetActive(false);
			}
			else
			{
				m_kObjLock.SetActive( jianghunGuid == SYSCardSystem.INVALID_GUID );
			}
        }
        m_kMatJianghuFx.material.SetFloat("_Progress", 0.0f);

        System.Collections.Generic.List<WarriorDesc> kList = Singleton<SYSBattleSystem>.Instance().GetBattleWarrior(ESide.SIDE_Red);
        if (null == kList)
        {
            return;
        }
        for (int i = 0; i < kList.Count; i++ )
        {
            WarriorDesc item = kList[i];
            CSVSkill.Item kSkillItem = CSVSkill.Instance().GetItem(item.nSkillID);
            if (null == kSkillItem)
            {
                continue;
            }
            int needMorale = (int)kSkillItem.fNeedMoral;
            if (needMorale < m_nCurWarrirMinMorale)
            {
                m_nCurWarrirMinMorale = needMorale;
            }

            if (!m_bShowJianghun)
            {
                m_bShowJianghun = null != item.jianghun_passiveskills && item.jianghun_passiveskills.Count > 0;
            }
        }
        m_bLan = SYSServerSystem.Instance().BeConnectLan;
        if (m_bLan)
        {
            m_kJianghunDebug.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        _updateMorale();
        _updateJianghun();
    }

    void cloneItems()
    {
        Vector3 startPos = m_kItem.transform.localPosition;
        float xPos = m_kItem.transform.localScale.x;
        float xPosOffset = 0;
        const float gap = 6.5f;
        for (int i = 0; i < ms_nCells; i++)
        {
            GameObject copyObj = NGUITools.AddChild(m_kItem.transform.parent.gameObject, m_kItem);
            m_kCells[i] = copyObj.GetComponent<UISprite>();
            // Cells step by the template's scale x, with an extra 6.5 after every third cell; with
            // a width of 10, the x offsets run 0, 10, 20, 36.5, 46.5, 56.5, 73.
            m_kCells[i].transform.localPosition = startPos + Vector3.right * xPosOffset;
            xPosOffset += xPos;
            if ((i + 1) % 3 == 0)
            {
                xPosOffset += gap;
            }
        }

        UnityEngine.Object.Destroy(m_kItem);
    }

    public void SetConsum(int nConsume)
    {
        m_nMoraleUsing = nConsume;
        SetMorale(m_fMorale, m_nMoraleUsing);
    }

    public void SetMorale(float fMoral, int nConsumCells)
    {
        for (int i = 0; i < ms_nCells; i++ )
        {
            // If any cell is missing, for example before Awake has cloned them, the redraw is
            // skipped.
            if ( m_kCells[i] == null )
            { 
                return; 
            }
        }

        fMoral = Mathf.Min(fMoral, ms_fMaxMoral);
        for (int i = 0; i < ms_nCells; ++i)
        {
            m_kCells[i].spriteName = "empty";
        }

        int nFull = Mathf.FloorToInt(fMoral);
        if (nFull < 0)
        {
            nFull = 0;
        }

        float percent = fMoral - nFull;
        if ( percent > 0 )
        {
            // Fractions within 0.001 of a whole count as a full cell, so 4.9995 becomes 5 full
            // cells and no partial one.
            if ( 1.0f - percent < 0.001f )
            {
                nFull++;
                percent = 0.0f;
            }    
        }

        for ( int i = 0; i < nFull; ++i)
        {
            m_kCells[i].spriteName = "full";
        }

        // The partial cell sits right after the full ones: 4.6 fills cells 0 to 3 and draws cell 4
        // as "50%", while a fraction under 0.25 leaves it empty. When all twelve cells are full,
        // there is no partial cell.
        if (nFull < ms_nCells)
        {
            if (percent < ms_f25Percent)
            {
            }
            else if (percent < ms_f50Percent)
            {
                m_kCells[nFull].spriteName = "25%";
            }
            else if (percent < ms_f75Pervent)
            {
                m_kCells[nFull].spriteName = "50%";
            }
            else
            {
                m_kCells[nFull].spriteName = "75%";
            }
        }

        nConsumCells = Mathf.Min(nConsumCells, ms_nCells);
        // Reserved cells overwrite whatever the morale drew, starting from the left.
        for (int i = 0; i < nConsumCells; i++ )
        {
            m_kCells[i].spriteName = "using";
        }
    }

    void SetFxActive()
    {
        for (int i = 0; i < 4; ++i)
        {
            // The integer part of m_fEncourageMoral sets how many of the four effects turn on, so
            // 2.7 enables the first two. Effects already on are never switched off here.
            if ((int)(Singleton<SYSBattleSystem>.Instance().m_fEncourageMoral) >= (i + 1))
            {
                m_kFx[i].SetActive(true);
            }
        }
    }

    void _updateMorale()
    {
        m_fMorale = LogicDllInterface.GetMorale(0);
        SetMorale(m_fMorale, m_nMoraleUsing);
        // The label shows the truncated morale, so 5.8 reads "5/12".
        m_kLabel.text = (int)m_fMorale + "/12";

        // Fires once morale reaches the cheapest skill cost plus a quarter cell, provided the
        // player has not finished guide 5.
        if (m_fMorale >= m_nCurWarrirMinMorale + ms_f25Percent && !PlayerData.Instance().IsGuideFinish(5) && !m_bIsGuide)
        {
            Guide();
        }
        if (m_bCanFx)
        {
            m_fActiveTime += Time.deltaTime;
            if (m_fActiveTime >= 3f)
            {
                SetFxActive();
                m_bCanFx = false;
            }
        }
    }

    void _updateJianghun()
    {
        if (!m_bShowJianghun)
        {
            return;
        }

        float percent = LogicDllInterface.GetJianghunPercent(0);
        m_kMatJianghuFx.material.SetFloat("_Progress", percent);
        if (m_bLan)
        {
            string accStat = Singleton<SYSBattleSystem>.Instance().GetJianghunAccStat();
            // Progress is shown in ten-thousandths, so 0.4567 reads 4567/10000.
            int deltaPercent = (int)(percent * 10000);
            m_kJianghunDebug.text = "[ffff00]" + accStat + "\n" + deltaPercent.ToString() + "/10000[-]\n\n\n\n";
        }
    }

    void Guide()
    {
        // Pauses the battle while the guide is shown; OnGuideFinish unpauses it and removes its
        // own subscription, so it runs once.
        MessageHelper.Broadcast(MessageName.MN_BattlePause, true);
        Game.Instance().GetGuide().Show(5, gameObject);
        Game.Instance().GetGuide().m_kFinishGuide += OnGuideFinish;
        m_bIsGuide = true;
    }

    void OnGuideFinish()
    {
        Game.Instance().GetGuide().m_kFinishGuide -= OnGuideFinish;
        MessageHelper.Broadcast(MessageName.MN_BattlePause, false);
    }

    void OnDestroy()
    {
        
    }

    void OnShowJiangHun(GameObject kGo)
    {
		// A click gives feedback only when the module is closed or no jianghun card is set.
		if (!SYSInfoSystem.Instance().IsOpened((int)EModuleId.EMD_GeneralSoul))
		{
			SYSInfoSystem.Instance().GetSystemOpenDesc((int)EModuleId.EMD_GeneralSoul);
			return;
		}
		
		if ( Singleton<SYSBuduiSystem>.Instance().GetJianghunCard(EBattleType.EBT_None) == SYSCardSystem.INVALID_GUID )
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UT_GeneralSoul31);
			return;
		}
    }
}
