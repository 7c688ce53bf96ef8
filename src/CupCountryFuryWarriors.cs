using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 国战怒气: the troops of a fury strike of the nation-war battle, brought on for its few seconds:
/// a line of archers raining arrows (fury 1) or a row of catapults (fury 2) behind the attackers'
/// line, each shooting at the defenders; every hit shows its share of the strike's damage.
/// </summary>
public class CupCountryFuryWarriors
{
    private const int FURY_ARROW = 1;
    private const int FURY_CATAPULT = 2;
    private const int ARCHER_GROUPS = 3;
    private const int CATAPULTS = 4;
    /// <summary>
    /// How far behind the attackers' rearmost troop the fury troops stand.
    /// </summary>
    private const float BEHIND_LINE = 25.0f;

    private List<CupCountryFuryWarrior> m_kWarriors = new List<CupCountryFuryWarrior>();
    private bool m_bShot = false;

    /// <summary>
    /// Brings on the troops of fury nFuryType; each hit shows nDamage.
    /// </summary>
    public void Initialize(int nFuryType, int nDamage)
    {
        Fini();
        CupCountryBattlefield kField = Singleton<CupCountryInstance>.Instance().BattleField;
        List<Vector3> kAttackers = kField != null ? kField.GetWarriorPositions(ESide.SIDE_Red) : new List<Vector3>();
        Vector3 vCenter = Vector3.zero;
        float fRear = 0f;
        for (int i = 0; i < kAttackers.Count; i++)
        {
            vCenter += kAttackers[i];
            fRear = i == 0 ? kAttackers[i].x : Mathf.Min(fRear, kAttackers[i].x);
        }
        if (kAttackers.Count > 0)
        {
            vCenter /= kAttackers.Count;
        }

        CCMiliType eType = nFuryType == FURY_CATAPULT ? CCMiliType.CC_DLLMT_Toushi : CCMiliType.CC_DllMT_GongBing;
        int nCount = nFuryType == FURY_CATAPULT ? CATAPULTS : ARCHER_GROUPS;
        for (int i = 0; i < nCount; i++)
        {
            float fZ = vCenter.z + (i - (nCount - 1) * 0.5f) * 20.0f;
            Vector3 vPos = new Vector3(fRear - BEHIND_LINE, CupCountryConfig.S_IS_CITYWALL ? CupCountryConfig.S_GROUND_HEIGHT : CupCountryConfig.S_NONCITY_HEIGHT, fZ);
            m_kWarriors.Add(new CupCountryFuryWarrior(eType, ESide.SIDE_Red, vPos, nDamage));
        }
        m_bShot = false;
    }

    public void Update(float dTime)
    {
        if (!m_bShot)
        {
            // every fury troop shoots once, each at one of the defenders in turn
            m_bShot = true;
            CupCountryBattlefield kField = Singleton<CupCountryInstance>.Instance().BattleField;
            List<Vector3> kTargets = kField != null ? kField.GetWarriorPositions(ESide.SIDE_Blue) : new List<Vector3>();
            for (int i = 0; i < m_kWarriors.Count && kTargets.Count > 0; i++)
            {
                m_kWarriors[i].Shoot(kTargets[i % kTargets.Count]);
            }
        }
        foreach (CupCountryFuryWarrior kWarrior in m_kWarriors)
        {
            kWarrior.Update(dTime);
        }
    }

    public void Fini()
    {
        foreach (CupCountryFuryWarrior kWarrior in m_kWarriors)
        {
            kWarrior.Fini();
        }
        m_kWarriors.Clear();
    }
}

/// <summary>
/// One troop of a fury strike: a group of archers (drawn as imposters) or a catapult, with the
/// effects of its shot.
/// </summary>
public class CupCountryFuryWarrior
{
    private CCWarriorData m_warriorData;
    private ImposterUnitGroup m_unitGroup;
    private GameObject m_root;
    private EffectStateMachine m_effectMachine;
    private int m_nDamage;

    public CupCountryFuryWarrior(CCMiliType eType, ESide eSide, Vector3 vPos, int nDamage)
    {
        m_nDamage = nDamage;
        m_warriorData = new CCWarriorData();
        m_warriorData.m_playerId = -1;
        m_warriorData.m_eMiliType = eType;
        m_warriorData.m_eSide = eSide;
        m_warriorData.m_kSpawnPoint = vPos;
        m_warriorData.m_nZhanli = 0;

        if (eType == CCMiliType.CC_DllMT_GongBing)
        {
            m_unitGroup = new ImposterUnitGroup("gongbing", eSide, eType, vPos, 0);
            m_unitGroup.m_animInfo = ImposterSystem.getInstance().FindAnimInfo("gongbing");
            m_root = m_unitGroup.m_root;
        }
        else
        {
            GameObject kParent = GameObject.Find("soldiers");
            if (kParent == null)
            {
                kParent = new GameObject("soldiers");
            }
            m_root = UnityTools.AddChild(kParent);
            m_root.name = "fury_" + eType + "_" + eSide;
            GameObject kModel = ResourceMgr.LoadResources("Guozhan/toushiche_prefab");
            if (kModel != null)
            {
                kModel.transform.parent = m_root.transform;
                kModel.transform.localPosition = Vector3.zero;
            }
        }
        if (m_root != null)
        {
            m_root.transform.position = vPos;
        }

        EffectParam kParam = new EffectParam();
        kParam._bulletFollowCamera = false;
        m_effectMachine = new EffectStateMachine();
        m_effectMachine.Init(m_warriorData, this, kParam);
        if (m_unitGroup != null)
        {
            m_unitGroup.m_stateMachine = m_effectMachine;
        }
    }

    public ImposterUnitGroup GetUnitGroup()
    {
        return m_unitGroup;
    }

    public void Shoot(Vector3 vTarget)
    {
        if (m_root == null)
        {
            return;
        }
        m_effectMachine.OnTriggerState(EffectStateID.ES_Long_Dist_Attack);
        m_effectMachine.SetSrcDst(m_root.transform, vTarget, new Bounds(vTarget, new Vector3(10f, 2f, 10f)));
    }

    /// <summary>
    /// A shot has landed: its damage shows where it hit (camp 1 south of the middle, 2 north).
    /// </summary>
    public void OnBulletHit(Vector3 pos)
    {
        int nCampType = pos.z < 0 ? 1 : 2;
        MessageHelper.Broadcast(MessageName.MN_CC_BulletHit, nCampType, m_nDamage, pos);
    }

    public void Update(float dTime)
    {
        if (m_unitGroup != null)
        {
            m_unitGroup.Update(dTime);
        }
        m_effectMachine.Update(dTime);
    }

    public void Fini()
    {
        m_effectMachine.Fini();
        if (m_unitGroup != null)
        {
            m_unitGroup.Fini();
        }
        if (m_root != null)
        {
            Object.Destroy(m_root);
            m_root = null;
        }
    }
}
