/*
 * Holds the battlefield's warriors in one dictionary per side, keyed by global index, plus one
 * morale value and one lazily loaded skill-target circle per side. Init fills the dictionaries
 * from the sides SYSBattleSystem set up, placing each warrior where frame 0 of the battle
 * library's verify data puts it. Update, Pause and Resume go over every side, and lookups by
 * global index search the sides in order. The paused flag is shared state: a warrior added after
 * Pause starts paused too. Release empties the dictionaries and destroys the circles.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All warriors of a battlefield, by side (red, blue, neutral), keyed by the global index the battle
/// library gave them; also each side's morale as the last played frame set it, and the skill-target
/// circle shown under a warrior of each side.
/// </summary>
public class BattleWarriors
{
    /// <summary>
    /// One list per ESide value below SIDE_Count, all made in the constructor, so the loops below
    /// index any side without a null check.
    /// </summary>
    private WarriorList[] m_kMilitary = new WarriorList[(int)ESide.SIDE_Count];
    /// <summary>
    /// Starts at 0 for each side; a side keeps 0 until Init finds a warrior for it or SetMorale is
    /// called.
    /// </summary>
    private float[] m_fMorale = new float[(int)ESide.SIDE_Count];
    private SkillTargetCircle[] m_kSkillCircles = new SkillTargetCircle[(int)ESide.SIDE_Count];
    /// <summary>
    /// Kept so AddWarrior can pause a warrior that joins while the battle is paused.
    /// </summary>
    private bool m_bPaused = false;

    private const string SKILL_CIRCLE_RES = "Battlefield/SkillTargetCircle_Prefab";

    public BattleWarriors()
    {
        for (int i = 0; i < (int)ESide.SIDE_Count; i++)
        {
            m_kMilitary[i] = new WarriorList();
        }
    }

    /// <summary>
    /// Puts every warrior of the battle set up in SYSBattleSystem on the field, at the place the
    /// battle library starts it from.
    /// </summary>
    public void Init()
    {
        Dictionary<int, Vector3> kStartPos = new Dictionary<int, Vector3>();
        // Start positions come only from verify frame 0; with no verify frames the map stays empty
        // and every warrior starts at the origin.
        if (LogicDllInterface.GetVerifyFrameCount() > 0)
        {
            int nCount = LogicDllInterface.GetVerifyFrameDataCount(0);
            for (int i = 0; i < nCount; i++)
            {
                int nGid = 0;
                int nState = 0;
                float fHP = 0f, fForce = 0f, fIntel = 0f, fX = 0f, fY = 0f, fMorale = 0f;
                LogicDllInterface.GetVerifyData(0, i, ref nGid, ref nState, ref fHP, ref fForce, ref fIntel, ref fX, ref fY, ref fMorale);
                // The library's 2D point becomes a point on the ground plane: X stays X, Y goes to
                // Z and the height is 0. For example (12, 5) becomes (12, 0, 5).
                kStartPos[nGid] = new Vector3(fX, 0f, fY);
            }
        }

        for (int nSide = 0; nSide < (int)ESide.SIDE_Count; nSide++)
        {
            List<int> lGids = Singleton<SYSBattleSystem>.Instance().GetSideGids((ESide)nSide);
            List<WarriorDesc> lDescs = Singleton<SYSBattleSystem>.Instance().GetBattleWarrior((ESide)nSide);
            // Global ids and descriptions are paired by index; when one list is longer, its extra
            // entries are skipped.
            for (int i = 0; i < lGids.Count && i < lDescs.Count; i++)
            {
                WarriorDesc kData = lDescs[i];
                EMiliType eMiliType = (EMiliType)kData.nMiliType;
                Vector3 vPos = Vector3.zero;
                // A gid missing from the map leaves vPos at Vector3.zero, because TryGetValue sets
                // its out value to the default when it fails.
                kStartPos.TryGetValue(lGids[i], out vPos);
                // A fresh description: the models come from the military type, the position is
                // replaced by the start position, and force plus intelligence is passed as one
                // sum; the other fields are copied from the set-up description.
                WarriorDesc kDesc = new WarriorDesc(eMiliType,
                    WarriorDesc.GetBossModel(eMiliType),
                    WarriorDesc.GetSoldireModel(eMiliType),
                    kData.fTroops, vPos, kData.nZhanfa, kData.csvid, kData.nSkillID,
                    kData.fForce + kData.fIntelligence, kData.nAdvLevel, kData.nLevel,
                    false, kData.nAbility, false);
                AddWarrior(lGids[i], (ESide)nSide, kDesc);
                // The same library morale is written once for each warrior of the side, so a side
                // with no warriors never gets it.
                m_fMorale[nSide] = LogicDllInterface.GetMorale(nSide);
            }
        }
    }

    public void AddWarrior(int nGlobalIndex, ESide eSide, WarriorDesc kDesc)
    {
        WarriorList kList = GetMilitary(eSide);
        // A side out of range or a global index already in that side's dictionary adds nothing, so
        // a repeated call keeps the first warrior.
        if (kList == null || kList.m_Warriors.ContainsKey(nGlobalIndex))
        {
            return;
        }
        Warrior kWarrior = new Warrior(nGlobalIndex, eSide, kDesc);
        kList.m_Warriors.Add(nGlobalIndex, kWarrior);
        if (m_bPaused)
        {
            kWarrior.Pause();
        }
    }

    public WarriorList GetMilitary(ESide eSide)
    {
        // Any value outside 0 to SIDE_Count - 1, SIDE_Count itself included, gives null, which the
        // callers here test for.
        if ((int)eSide < 0 || (int)eSide >= (int)ESide.SIDE_Count)
        {
            return null;
        }
        return m_kMilitary[(int)eSide];
    }

    public Warrior GetWarriorByGlobalID(int nGlobalIndex)
    {
        // The first side holding the index wins; null when no side has it.
        for (int i = 0; i < (int)ESide.SIDE_Count; i++)
        {
            Warrior kWarrior = null;
            if (m_kMilitary[i].m_Warriors.TryGetValue(nGlobalIndex, out kWarrior))
            {
                return kWarrior;
            }
        }
        return null;
    }

    public void Update(float fDelta)
    {
        for (int i = 0; i < (int)ESide.SIDE_Count; i++)
        {
            foreach (Warrior kWarrior in m_kMilitary[i].m_Warriors.Values)
            {
                kWarrior.Update(fDelta);
            }
        }
    }

    public void Pause()
    {
        m_bPaused = true;
        for (int i = 0; i < (int)ESide.SIDE_Count; i++)
        {
            foreach (Warrior kWarrior in m_kMilitary[i].m_Warriors.Values)
            {
                kWarrior.Pause();
            }
        }
    }

    public void Resume()
    {
        m_bPaused = false;
        for (int i = 0; i < (int)ESide.SIDE_Count; i++)
        {
            foreach (Warrior kWarrior in m_kMilitary[i].m_Warriors.Values)
            {
                kWarrior.Resume();
            }
        }
    }

    /// <summary>
    /// Clears the per-frame states (attacking, hurt, moving...) of one side's warriors.
    /// </summary>
    public void ClearSelfState(ESide eSide)
    {
        WarriorList kList = GetMilitary(eSide);
        if (kList == null)
        {
            return;
        }
        foreach (Warrior kWarrior in kList.m_Warriors.Values)
        {
            // The array is the one the warrior's data holds, so clearing its elements in place
            // clears the warrior's own flags.
            bool[] arrState = kWarrior.GetData().m_bSelfState;
            for (int i = 0; i < arrState.Length; i++)
            {
                arrState[i] = false;
            }
        }
    }

    public void SetMorale(ESide eSide, float fMorale)
    {
        // Unlike GetMilitary there is no range check: eSide must be a real side, or the array
        // access throws IndexOutOfRangeException; the same holds for GetMorale.
        m_fMorale[(int)eSide] = fMorale;
    }

    public float GetMorale(ESide eSide)
    {
        return m_fMorale[(int)eSide];
    }

    /// <summary>
    /// The positions of the living warriors' commanders (the camera frames them).
    /// </summary>
    public List<Vector3> GetLiveWarriorPositions()
    {
        List<Vector3> lPos = new List<Vector3>();
        for (int i = 0; i < (int)ESide.SIDE_Count; i++)
        {
            foreach (Warrior kWarrior in m_kMilitary[i].m_Warriors.Values)
            {
                // Dead warriors and warriors with no commander are left out, so the list can be
                // empty.
                if (!kWarrior.m_bWarriorDead && kWarrior.GetCommander() != null)
                {
                    lPos.Add(kWarrior.GetCommander().GetPos());
                }
            }
        }
        return lPos;
    }

    /// <summary>
    /// Shows the skill-target circle of a side under the warrior nGlobalIndex, or hides it (-1).
    /// </summary>
    public void SetSkillCircle(ESide eSide, int nGlobalIndex, SkillTargetCircle.Color eColor)
    {
        int nSide = (int)eSide;
        if (nSide < 0 || nSide >= (int)ESide.SIDE_Count)
        {
            return;
        }
        // A negative index skips the lookup and goes straight to hiding the circle.
        Warrior kWarrior = nGlobalIndex < 0 ? null : GetWarriorByGlobalID(nGlobalIndex);
        if (kWarrior == null || kWarrior.GetCommander() == null)
        {
            if (m_kSkillCircles[nSide] != null)
            {
                m_kSkillCircles[nSide].gameObject.SetActive(false);
            }
            return;
        }
        // Each side's circle is loaded on first use and afterwards only moved and recoloured; if
        // the load fails nothing is shown and the next call tries again.
        if (m_kSkillCircles[nSide] == null)
        {
            GameObject kGo = ResourceMgr.LoadResources(SKILL_CIRCLE_RES);
            if (kGo == null)
            {
                return;
            }
            m_kSkillCircles[nSide] = kGo.GetComponent<SkillTargetCircle>();
            if (m_kSkillCircles[nSide] == null)
            {
                // The prefab may lack the component; it is added then so the colour can still be
                // set.
                m_kSkillCircles[nSide] = kGo.AddComponent<SkillTargetCircle>();
            }
        }
        SkillTargetCircle kCircle = m_kSkillCircles[nSide];
        kCircle.gameObject.SetActive(true);
        // Lifted 0.1 units above the commander's position so it shows just over the ground.
        kCircle.transform.position = kWarrior.GetCommander().GetPos() + Vector3.up * 0.1f;
        kCircle.SetColor(eColor);
    }

    /// <summary>
    /// Whether the units of all warriors of a side take the broadcast fades.
    /// </summary>
    public void SetAllRecvFadeMSG(ESide eSide, bool bRecv)
    {
        WarriorList kList = GetMilitary(eSide);
        if (kList == null)
        {
            return;
        }
        foreach (Warrior kWarrior in kList.m_Warriors.Values)
        {
            SetRecvFadeMSG(kWarrior, bRecv);
        }
    }

    public void SetRecvFadeMSG(int nGlobalIndex, bool bRecv)
    {
        Warrior kWarrior = GetWarriorByGlobalID(nGlobalIndex);
        if (kWarrior != null)
        {
            SetRecvFadeMSG(kWarrior, bRecv);
        }
    }

    private void SetRecvFadeMSG(Warrior kWarrior, bool bRecv)
    {
        // Every unit with a fade controller is set; units without one are skipped.
        for (int i = 0; i < kWarrior.GetUnitCount(); i++)
        {
            Unit kUnit = kWarrior.GetUnitAt(i);
            if (kUnit != null && kUnit.m_kFadeBlackCtrl != null)
            {
                kUnit.m_kFadeBlackCtrl.SetRecvFadeMSG(bRecv);
            }
        }
    }

    public void SetFadeType(int nGlobalIndex, FadeBlackCtrl.FadeOP eFadeOP)
    {
        Warrior kWarrior = GetWarriorByGlobalID(nGlobalIndex);
        if (kWarrior == null)
        {
            return;
        }
        for (int i = 0; i < kWarrior.GetUnitCount(); i++)
        {
            Unit kUnit = kWarrior.GetUnitAt(i);
            if (kUnit != null && kUnit.m_kFadeBlackCtrl != null)
            {
                kUnit.m_kFadeBlackCtrl.SetFadeType(eFadeOP);
            }
        }
    }

    public void Release()
    {
        for (int i = 0; i < (int)ESide.SIDE_Count; i++)
        {
            foreach (Warrior kWarrior in m_kMilitary[i].m_Warriors.Values)
            {
                // Each warrior's attack-target manager is released before the dictionary is
                // cleared, since the warriors can no longer be reached once it is.
                kWarrior.GetAttackTargetMgr().Release();
            }
            m_kMilitary[i].m_Warriors.Clear();
            if (m_kSkillCircles[i] != null)
            {
                Object.Destroy(m_kSkillCircles[i].gameObject);
                // Nulled so a later SetSkillCircle loads a new circle instead of touching a
                // destroyed one.
                m_kSkillCircles[i] = null;
            }
        }
    }
}
