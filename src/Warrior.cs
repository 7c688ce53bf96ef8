using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One warrior on the battlefield: a commander (a BOSS unit) leading a block of soldiers (NPC
/// units), or a single unit for a creature (tower, turret, golem). The battle playback moves the
/// commander and sets the group's action; the soldiers follow the commander in formation and act
/// on the group's action through their state machines. Health, force and intelligence are kept in
/// the warrior's WarriorData, and soldiers fall as the health goes down.
/// </summary>
public class Warrior
{
    public enum eGroupAction
    {
        GA_IDLE,
        GA_MOVE,
        GA_HAND2HAND_ATTACK,
        GA_GONGBING_SHEJI,
        GA_TOWER_SHEJI,
        GA_TURRET_SHEJI,
        GA_TUJI,
        GA_YINGJI,
        GA_QIANGJIAN,
        GA_GUANSHE,
        GA_WIN,
    }

    // soldiers of a block, in rows of SOLDIER_ROW behind the commander
    private const int SOLDIER_COUNT = 9;
    private const int SOLDIER_ROW = 3;
    private const float SOLDIER_SPACING = 1.5f;

    public bool m_bWarriorDead = false;
    public int m_nCsvID = 0;

    private int m_nGlobalIndex;
    private ESide m_eSide;
    private WarriorDesc m_kDesc;
    private WarriorData m_kData = new WarriorData();
    private eGroupAction m_eAction = eGroupAction.GA_IDLE;
    private AttackTargetMgr m_kAttackTargetMgr;
    private GameObject m_kRoot;
    private Unit m_kCommander;
    private List<Unit> m_kUnits = new List<Unit>();
    private Vector3[] m_arrFormation;

    public Warrior(int nGlobalIndex, ESide eSide, WarriorDesc kDesc)
    {
        m_nGlobalIndex = nGlobalIndex;
        m_eSide = eSide;
        m_kDesc = kDesc;
        m_nCsvID = kDesc.m_csvid;

        m_kData.m_fHPInit = kDesc.m_fHP;
        m_kData.m_fHP = kDesc.m_fHP;
        m_kData.m_fForce = kDesc.m_fPower;
        m_kData.m_eMiliType = kDesc.m_eMiliType;
        m_kData.m_nZhanfa = kDesc.m_nZhanfa;
        m_kData.m_nSkillId = kDesc.m_nSkillID;
        m_kData.m_nAdvLevel = kDesc.m_nAdvLevel;
        m_kData.m_nLevel = kDesc.m_nLevel;
        m_kData.m_strName = kDesc.m_bCreature ? CSVUtility.GetGolemName(kDesc.m_csvid) : CSVUtility.GetWarriorName(kDesc.m_csvid);
        m_kData.m_strBigIcon = CSVUtility.GetWarriorBitIcon(kDesc.m_csvid);

        m_kAttackTargetMgr = new AttackTargetMgr(this);

        m_kRoot = new GameObject("Warrior_" + nGlobalIndex);
        CreateUnits();
    }

    /// <summary>
    /// The commander stands at the spawn point facing the other side; its soldiers stand in rows
    /// behind it.
    /// </summary>
    private void CreateUnits()
    {
        Vector3 kFacing = (m_eSide == ESide.SIDE_Blue) ? Vector3.left : Vector3.right;
        Quaternion kRot = MathUtils.LookDir(kFacing, true);

        GameObject kCommanderGo = LoadModel(m_kDesc.m_strCommanderModel);
        kCommanderGo.transform.position = m_kDesc.m_kSpawnPoint;
        kCommanderGo.transform.rotation = kRot;
        m_kCommander = new BOSS(kCommanderGo, this, 0, m_kDesc.m_eMiliType);
        m_kCommander.SetTargetPos(m_kDesc.m_kSpawnPoint);
        m_kUnits.Add(m_kCommander);

        int nSoldiers = m_kDesc.m_bCreature ? 0 : SOLDIER_COUNT;
        m_arrFormation = new Vector3[nSoldiers + 1];
        for (int i = 1; i <= nSoldiers; ++i)
        {
            int nRow = (i - 1) / SOLDIER_ROW;
            int nColumn = (i - 1) % SOLDIER_ROW;
            // local space: forward is +z, the rows go back from the commander
            m_arrFormation[i] = new Vector3((nColumn - (SOLDIER_ROW - 1) * 0.5f) * SOLDIER_SPACING, 0f,
                -(nRow + 1) * SOLDIER_SPACING);

            GameObject kGo = LoadModel(m_kDesc.m_strUnitModel);
            Vector3 kPos = m_kDesc.m_kSpawnPoint + kRot * m_arrFormation[i];
            kGo.transform.position = kPos;
            kGo.transform.rotation = kRot;
            NPC kSoldier = new NPC(kGo, this, i, m_kDesc.m_eMiliType);
            kSoldier.SetTargetPos(kPos);
            m_kUnits.Add(kSoldier);
        }
    }

    private GameObject LoadModel(string strModel)
    {
        GameObject kGo = null;
        if (!string.IsNullOrEmpty(strModel))
        {
            kGo = ResourceMgr.LoadResource<GameObject>(strModel);
        }
        if (kGo == null)
        {
            kGo = new GameObject(string.IsNullOrEmpty(strModel) ? "Unit" : strModel);
        }
        kGo.transform.parent = m_kRoot.transform;
        return kGo;
    }

    public void Update(float fDelta)
    {
        for (int i = 0; i < m_kUnits.Count; ++i)
        {
            m_kUnits[i].Update(fDelta);
        }
    }

    public void Pause()
    {
        for (int i = 0; i < m_kUnits.Count; ++i)
        {
            m_kUnits[i].Pause();
        }
    }

    public void Resume()
    {
        for (int i = 0; i < m_kUnits.Count; ++i)
        {
            m_kUnits[i].Resume();
        }
    }

    public int GetGlobalIndex()
    {
        return m_nGlobalIndex;
    }

    /// <summary>
    /// The side as a number (ESide; WarriorData.SIDE names the two fighting sides).
    /// </summary>
    public int GetSide()
    {
        return (int)m_eSide;
    }

    public int GetCSVID()
    {
        return m_kDesc.m_csvid;
    }

    public int GetSkillID()
    {
        return m_kDesc.m_nSkillID;
    }

    public string GetName()
    {
        return m_kData.m_strName;
    }

    /// <summary>
    /// The card picture shown when the warrior casts a skill or falls.
    /// </summary>
    public string GetCardTexture()
    {
        return m_kData.m_strBigIcon;
    }

    public bool IsCreature()
    {
        return m_kDesc.m_bCreature;
    }

    public WarriorData GetData()
    {
        return m_kData;
    }

    /// <summary>
    /// Whether the warrior is in the given state this frame (moving, hurt, attacking...), as
    /// the battle playback marks it in its data.
    /// </summary>
    public bool GetSelfState(PassiveSkillFxPool.ShowTime eState)
    {
        int nIndex = (int)eState;
        if (nIndex < 0 || nIndex >= m_kData.m_bSelfState.Length)
        {
            return false;
        }
        return m_kData.m_bSelfState[nIndex];
    }

    public AttackTargetMgr GetAttackTargetMgr()
    {
        return m_kAttackTargetMgr;
    }

    public Unit GetCommander()
    {
        return m_kCommander;
    }

    public Vector3 GetPos()
    {
        return m_kCommander.GetPos();
    }

    public Unit GetUnitAt(int nIndex)
    {
        if (nIndex < 0 || nIndex >= m_kUnits.Count)
        {
            return null;
        }
        return m_kUnits[nIndex];
    }

    public int GetUnitCount()
    {
        return m_kUnits.Count;
    }

    public eGroupAction GetAction()
    {
        return m_eAction;
    }

    public void SetAction(eGroupAction eAction)
    {
        m_eAction = eAction;
    }

    /// <summary>
    /// The commander walks to kPos, arriving after fTime seconds.
    /// </summary>
    public void CommanderGoto(Vector3 kPos, float fTime)
    {
        Vector3 kDelta = kPos - m_kCommander.GetPos();
        kDelta.y = 0f;
        m_kCommander.SetTargetPos(kPos);
        m_kCommander.SetVel(fTime > 0f ? kDelta / fTime : Vector3.zero);
        if (kDelta.sqrMagnitude > 1e-6f)
        {
            m_kCommander.SetTargetDir(kDelta.normalized);
        }
    }

    /// <summary>
    /// The commander stops where it is.
    /// </summary>
    public void Idle()
    {
        m_kCommander.SetVel(Vector3.zero);
        m_kCommander.SetTargetPos(m_kCommander.GetPos());
    }

    /// <summary>
    /// Puts each living soldier's target at its place in the formation around the commander, as
    /// the commander faces now.
    /// </summary>
    public void UpdateFormationPosition()
    {
        Vector3 kCommanderPos = m_kCommander.GetPos();
        Quaternion kRot = MathUtils.LookDir(m_kCommander.GetDir(), true);
        for (int i = 1; i < m_kUnits.Count; ++i)
        {
            if (m_kUnits[i].GetDeath())
            {
                continue;
            }
            m_kUnits[i].SetTargetPos(kCommanderPos + kRot * m_arrFormation[i]);
        }
    }

    public float GetHPPercent()
    {
        if (m_kData.m_fHPInit <= 0f)
        {
            return 0f;
        }
        return Mathf.Clamp01(m_kData.m_fHP / m_kData.m_fHPInit);
    }

    /// <summary>
    /// Health lost (fChange is negative): the damage is kept for the health bar to show (once or
    /// as repeated damage), and soldiers fall so that the living ones match the health left.
    /// </summary>
    public void HpChangeDecrese(float fChange, EDamageType eType, bool bOnce)
    {
        float fDamage = -fChange;
        m_kData.m_fHP = Mathf.Max(0f, m_kData.m_fHP - fDamage);

        WarriorData.DamageData kDamage = m_kData.GetDamageData(CSVUtility.GetDamageNumShowType(eType), bOnce);
        if (kDamage != null)
        {
            kDamage.fDamage += fDamage;
            ++kDamage.nDirty;
        }
        KillSoldiersByHP();
    }

    /// <summary>
    /// Health healed, up to the warrior's full health; the cure is kept for the health bar.
    /// </summary>
    public void HpChangeIncrease(float fCure, bool bOnce)
    {
        m_kData.m_fHP = Mathf.Min(m_kData.m_fHPInit, m_kData.m_fHP + fCure);
        WarriorData.CureData kCure = m_kData.GetCureData(bOnce);
        if (kCure != null)
        {
            kCure.fCure += fCure;
            ++kCure.nDirty;
        }
    }

    private void KillSoldiersByHP()
    {
        int nSoldiers = m_kUnits.Count - 1;
        if (nSoldiers <= 0)
        {
            return;
        }
        int nAlive = Mathf.CeilToInt(nSoldiers * GetHPPercent());
        // the rearmost soldiers fall first
        for (int i = m_kUnits.Count - 1; i >= 1 && CountAliveSoldiers() > nAlive; --i)
        {
            KillUnit(i);
        }
    }

    private int CountAliveSoldiers()
    {
        int nCount = 0;
        for (int i = 1; i < m_kUnits.Count; ++i)
        {
            if (!m_kUnits[i].GetDeath())
            {
                ++nCount;
            }
        }
        return nCount;
    }

    private void KillUnit(int nIndex)
    {
        if (m_kUnits[nIndex].GetDeath())
        {
            return;
        }
        m_kUnits[nIndex].SetDeath();
        MessageHelper.Broadcast<int, int>(MessageName.MN_SoldireDead, m_nGlobalIndex, nIndex);
    }

    /// <summary>
    /// The whole warrior falls, commander and soldiers.
    /// </summary>
    public void SetAllDeath()
    {
        m_kData.m_fHP = 0f;
        for (int i = m_kUnits.Count - 1; i >= 0; --i)
        {
            KillUnit(i);
        }
        m_bWarriorDead = true;
    }

    /// <summary>
    /// A creature that is destroyed vanishes from the field.
    /// </summary>
    public void PlayDestroyEffect()
    {
        for (int i = 0; i < m_kUnits.Count; ++i)
        {
            m_kUnits[i].Hide();
        }
    }

    /// <summary>
    /// The commander strikes: a special attack (charge, counter, spear or piercing shot) with
    /// its second attack, any other with its first.
    /// </summary>
    public void PlayAttackEffect(EDamageType eType)
    {
        bool bSpecial = CSVUtility.GetDamageNumShowType(eType) == ESkillUIEffectType.SUI_SpecialAttack;
        m_kCommander.PlayAnim(bSpecial ? "attack2" : "attack1");
    }

    public void SetForce(float fForce)
    {
        m_kData.m_fForce = fForce;
    }

    public float GetForce()
    {
        return m_kData.m_fForce;
    }

    public void SetIntel(float fIntel)
    {
        m_kData.m_fIntel = fIntel;
    }

    /// <summary>
    /// The soldiers are charged (tuji) from direction kDir and thrown back.
    /// </summary>
    public void SetSufferTuji(Vector3 kDir)
    {
        for (int i = 1; i < m_kUnits.Count; ++i)
        {
            m_kUnits[i].SetSufferTujiDir(kDir);
            m_kUnits[i].SetSufferTuji(true);
        }
    }

    /// <summary>
    /// The soldiers are caught by a trap pushing from direction kDir.
    /// </summary>
    public void SetSufferTrap(Vector3 kDir)
    {
        for (int i = 1; i < m_kUnits.Count; ++i)
        {
            m_kUnits[i].SetSufferTrapDir(kDir);
            m_kUnits[i].SetSufferTrap(true);
        }
    }

    /// <summary>
    /// The soldiers are hit by a counter-charge (yingji).
    /// </summary>
    public void SetSufferYingji()
    {
        for (int i = 1; i < m_kUnits.Count; ++i)
        {
            m_kUnits[i].SetSufferYingji(true);
        }
    }

    /// <summary>
    /// Whether the target being attacked is a tower (the soldiers keep a longer distance).
    /// </summary>
    public void SetTargetTower(bool bTower)
    {
        for (int i = 0; i < m_kUnits.Count; ++i)
        {
            m_kUnits[i].SetTargetTower(bTower);
        }
    }

    /// <summary>
    /// Every unit shoots at kPos.
    /// </summary>
    public void SetLongDistanceAttackTarget(Vector3 kPos)
    {
        for (int i = 0; i < m_kUnits.Count; ++i)
        {
            if (!m_kUnits[i].GetDeath())
            {
                m_kUnits[i].LongDistanceAttack(kPos);
            }
        }
    }
}
