/*
 * Holds one side's warriors for a cup country battle and builds them asynchronously. The
 * constructor starts _Load on the Game coroutine runner, which creates a CupCountryBattleWarrior
 * per group definition, waits for each to initialize and only then sets IsInitialized. Warriors
 * are stored in m_lsGroups by index and, when their player ID is not −1, also in m_players by that
 * ID. Most other methods forward a call to every warrior in list order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CupCountryWarriorList
{
    /// <summary>
    /// Callers should wait for this before using the list, since _Load fills it over several
    /// frames.
    /// </summary>
    public bool IsInitialized { get; private set; }    
    Dictionary<int, CupCountryBattleWarrior> m_players;
    List<CupCountryBattleWarrior> m_lsGroups = new List<CupCountryBattleWarrior>();

    public CupCountryWarriorList(CCMilitaryDesc kDef, ESide eMySide)
    {
        IsInitialized = false;
        Game.Instance().StartCoroutine(_Load(kDef, eMySide));
    }

    public void StopAudio()
    {
        for (int i = 0; i < m_lsGroups.Count; ++i)
        {
            m_lsGroups[i].StopAudio();
        }
    }

    public void OnFinish()
    {
        for (int i = 0; i < m_lsGroups.Count; ++i)
        {
            m_lsGroups[i].OnFinish();
        }
        // Both collections are null afterwards, so the other methods cannot be used once this has
        // run.
        m_lsGroups = null;
        m_players = null;
    }

    public void Hide(bool hideState)
    {
        for(int i = 0; i < m_lsGroups.Count; ++i)
        {
            m_lsGroups[i].Hide(hideState, true);
        }
    }

    /// <summary>
    /// Only warriors whose X is below 680 are included.
    /// </summary>
    public List<Vector3> GetPositions()
    {

        List<Vector3> positionList = new List<Vector3>();
        for (int i = 0; i < m_lsGroups.Count; ++i)
        {
            Vector3 temp = m_lsGroups[i].GetWarriorPosition();
            if(temp.x < 680f)
            {
                positionList.Add(temp);
            }
        }
        return positionList;
    }

    /// <summary>
    /// With setAll false, climbing and fighting warriors only count down their round and dead ones
    /// are left as they are. Everyone else, or every warrior when setAll is true, is set idle with
    /// its list index.
    /// </summary>
    public void ResetAction(bool setAll)
    {
        int nCount = m_lsGroups.Count; 
        for (int i = 0; i < nCount; ++i)
        {
            if (!setAll)
            {
                if (m_lsGroups[i].IsClimbingUp())
                {
                    m_lsGroups[i].DecreaseClimbingRound();
                    continue;
                }
                else if (m_lsGroups[i].IsFighting())
                {
                    m_lsGroups[i].DecreaseFightingRound();
                    continue;
                }
                else if (m_lsGroups[i].IsDead())
                {
                    continue;
                }
            }
            m_lsGroups[i].SetCurrentAction(CCTroopStateType.CC_ACT_IDLE, i, 0, 0, 0, 0);
        }
    }

    /// <param name="prevIndex">要替换的士兵的索引</param>
    public CupCountryBattleWarrior ReplaceWarrior(CCWarriorDesc warriorDesc, int prevIndex)
    {
        // The new warrior takes prevIndex. The replaced warrior stays in m_players under its old
        // ID unless the new one has the same ID.
        CupCountryBattleWarrior item = new CupCountryBattleWarrior(warriorDesc, this, prevIndex);
        m_lsGroups[prevIndex] = item;
        if (warriorDesc.m_playerID != -1)
        {
            m_players[warriorDesc.m_playerID] = item;
        }
        return item;
    }

    public CupCountryBattleWarrior AddWarrior(CCWarriorDesc warriorDesc)
    {
        // The index passed is the count before adding, which equals the slot the warrior takes.
        CupCountryBattleWarrior item = new CupCountryBattleWarrior(warriorDesc, this, m_lsGroups.Count);
        m_lsGroups.Add(item);
        if (warriorDesc.m_playerID != -1)
        {
            m_players[warriorDesc.m_playerID] = item;
        }
        return item;
    }

    IEnumerator _Load(CCMilitaryDesc kDef, ESide side)
    {
        m_lsGroups = new List<CupCountryBattleWarrior>();
        m_players = new Dictionary<int, CupCountryBattleWarrior>();
        int nCount = kDef.GetGroupDefCount();
        for (int i = 0; i < nCount; i++)
        {
            CCWarriorDesc kGroupDef = kDef.GetGroupDefAt(i);
            CupCountryBattleWarrior kGroup = new CupCountryBattleWarrior(kGroupDef, this, i);
            // Yields the warrior itself each frame until it reports initialized, so groups load
            // one at a time in definition order.
            while (!kGroup.IsInitialized)
            {
                yield return kGroup;
            }
            m_lsGroups.Add(kGroup);
            if (kGroupDef.m_playerID != -1)
            {
                m_players[kGroupDef.m_playerID] = kGroup;
            }
        }
        IsInitialized = true;
        yield return null;
    }

    public void Update(float fDelta)
    {
        for (int i = 0; i < m_lsGroups.Count; i++)
        {
            m_lsGroups[i].Update(fDelta);
        }
    }

    public CupCountryBattleWarrior GetWarriorByIndex(int index)
    {
        // Any index outside the list returns null rather than throwing.
        if (m_lsGroups.Count <= index || index < 0)
        {
            return null;
        }
        return m_lsGroups[index];
    }

    public CupCountryBattleWarrior GetWarriorByID(int id)
    {
        if (m_players.ContainsKey(id))
        {
            return m_players[id];
        }
        return null;
    }

    public List<CupCountryBattleWarrior> GetWarriors()
    {
        // Returns the live list, so changes made by the caller affect this collection.
        return m_lsGroups;
    }
}
