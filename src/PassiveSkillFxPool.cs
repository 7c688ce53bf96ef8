/*
 * Shows passive-skill visual effects on battlefield warriors and pools the effect objects by skill
 * type. On each battle frame change message, the warriors of both sides are polled for an attack
 * flag and two 32-bit passive masks. Each set bit whose skill has an effect config claims a pooled
 * effect for that warrior, and effects that are no longer claimed are released. Update then runs
 * every frame: it binds each claimed effect to the warrior's commander when the effect first
 * shows, and shows or hides it by the warrior's state for the skill's ShowTime condition. The pool
 * and the per-warrior lists share the same PassiveFxState objects, and m_bInUse marks which ones a
 * warrior holds.
 */
using System.Collections.Generic;

using UnityEngine;

public class PassiveSkillFxPool : MonoBehaviour
{
    /// <summary>
    /// Every effect object ever loaded, grouped by skill type. An entry is handed out again
    /// whenever its m_bInUse is false, and entries are destroyed only in OnDestroy.
    /// </summary>
    private Dictionary<EPassiveSkill, List<PassiveFxState>> m_kFxPool = new Dictionary<EPassiveSkill, List<PassiveFxState>>();
    /// <summary>
    /// Effects each warrior currently holds, keyed by the warrior's global index. The lists hold
    /// the same objects as m_kFxPool, not copies.
    /// </summary>
    private Dictionary<int, List<PassiveFxState>> m_kPassiveFxState = new Dictionary<int, List<PassiveFxState>>();
    private class PassiveParam
    {
        public EPassiveSkill m_eType;
        public float m_fDistance;
        public EPosition m_nPosition;
        public EDirection m_nDir;
        public string m_sPath;
    };
    /// <summary>
    /// Static, so it is filled once across all instances. The constructor adds a skill only if its
    /// key is not yet present, so the first table row of a type wins. A skill absent from it never
    /// gets an effect.
    /// </summary>
    private static Dictionary<EPassiveSkill, PassiveParam> m_kPassiveSkillFx = new Dictionary<EPassiveSkill, PassiveParam>();

    public enum ShowTime
    {
        Moving,
        BeHurted,
        GetPhysicalDamage,
        GetMagicDamage,
        PhysicalAttacking,

        Count
    }

    private class PassiveFxState
    {
        public CP_FxBinder m_kFx;
        public readonly EPassiveSkill m_eType;
        public readonly EPosition m_ePos;
        public readonly EDirection m_eDir;
        public readonly float m_fDistance;
        /// <summary>
        /// True when the loaded prefab has no HideSelfAfterTime component. Only such effects are
        /// hidden by this class; the others are left to hide themselves.
        /// </summary>
        public bool m_bLasting;
        /// <summary>
        /// Set while a warrior's list holds this state. UpdateWarriors clears it at the start of
        /// each pass, and _refreshFx sets it again for skills that are still active.
        /// </summary>
        public bool m_bInUse;
        public Vector3 m_kRotateDiff;

        public PassiveFxState(EPassiveSkill type, float fDistance = 0.0f, EPosition ePos = EPosition.None, EDirection eDir = EDirection.None)
        {
            m_eType = type;
            m_fDistance = fDistance;
            m_ePos = ePos;
            m_eDir = eDir;
            m_kFx = null;
            m_bInUse = false;
            m_bLasting = false;
            m_kRotateDiff = Vector3.back;
        }
    }

    /// <summary>
    /// Skills listed here show only while the warrior's matching self state is true; checkValid
    /// treats every other skill as always shown.
    /// </summary>
    private Dictionary<EPassiveSkill, ShowTime> m_kShowTime = new Dictionary<EPassiveSkill, ShowTime>();

    public PassiveSkillFxPool()
    {
        m_kShowTime.Add(EPassiveSkill.ES_DamageResist, ShowTime.BeHurted);
        m_kShowTime.Add(EPassiveSkill.ES_HandAreaAttrDamage, ShowTime.PhysicalAttacking);
        m_kShowTime.Add(EPassiveSkill.ES_HandBloodSuck, ShowTime.PhysicalAttacking);
        m_kShowTime.Add(EPassiveSkill.ES_ShenSu, ShowTime.Moving);

        MessageHelper.AddListener<int>(MessageName.MN_BattleFrameChanged, OnMSGBattleFrameChanged);

        foreach (var csv in CSVPassiveSkill.Instance().m_kItems)
        {
            // A row is skipped when its type is already registered, when its effect path is the
            // literal text "null", or when its type is ES_DmgReduce.
            if (!m_kPassiveSkillFx.ContainsKey((EPassiveSkill) csv.Value.nType) && csv.Value.strFx != @"null" && csv.Value.nType != ((int)EPassiveSkill.ES_DmgReduce))
            {
                var param = new PassiveParam();
                param.m_eType = (EPassiveSkill)csv.Value.nType;
                // The table columns hold bit positions, which become single-bit flag values: a
                // column value of 3 gives flag 8. m_fDistance is not assigned here, so it keeps
                // its default of 0.
                param.m_nDir = (EDirection) ((int) 1 << csv.Value.nDirection);
                param.m_nPosition = (EPosition) ((int) 1 << csv.Value.nPostion);
                param.m_sPath = csv.Value.strFx;

                m_kPassiveSkillFx.Add((EPassiveSkill) csv.Value.nType, param);
            }
        }
    }

    public void AddPassiveSkillFx(int nWarriorId, int nLifeRound, EPassiveSkill eType, int nPos = 0, int nDir = 0, float fDistance = 10.0f)
    {
    }

    public void RemovePassiveSkillFx(int nWarriorId)
    {
    }

    public void OnDestroy()
    {
        // Each pooled effect object is destroyed here. The per-warrior lists hold the same
        // objects, so clearing them afterwards only drops references.
        MessageHelper.RemoveListener<int>(MessageName.MN_BattleFrameChanged, OnMSGBattleFrameChanged);
        //release
        foreach (var kv in m_kFxPool)
        {
            foreach (var fx in kv.Value)
            {
                GameObject.Destroy(fx.m_kFx.gameObject);
                fx.m_kFx = null;
            }
        }
        m_kFxPool.Clear();
        m_kPassiveFxState.Clear();
    }

    /// <summary>
    /// Returns a free effect for the skill. It gives null if the skill has no config, otherwise the
    /// first pooled state with m_bInUse false, otherwise a newly loaded state added to the pool.
    /// The caller sets m_bInUse, so a state returned here counts as free until then.
    /// </summary>
    private PassiveFxState _getAvailableSkillBuff(EPassiveSkill eType)
    {
        if (!m_kPassiveSkillFx.ContainsKey(eType))
        {
            return null;
        }

        PassiveParam param = m_kPassiveSkillFx[eType];
        if (!m_kFxPool.ContainsKey(eType))
        {
            m_kFxPool.Add(eType, new List<PassiveFxState>());
        }

        List<PassiveFxState> fxs = m_kFxPool[eType];
        for (int i = 0; i < fxs.Count; ++i)
        {
            if (!fxs[i].m_bInUse)
            {
                return fxs[i];
            }
        }

        PassiveFxState fxsh = null;
        if (m_kPassiveSkillFx.ContainsKey(eType))
        {
            fxsh = new PassiveFxState(eType, param.m_fDistance, param.m_nPosition, param.m_nDir);
            // The prefab is loaded from the Battlefield folder and gets a CP_FxBinder added. It
            // starts inactive so that Update can bind it to a target before showing it.
            fxsh.m_kFx = ResourceMgr.LoadResources("Battlefield/" + m_kPassiveSkillFx[eType].m_sPath).AddComponent<CP_FxBinder>();
            fxsh.m_bLasting = (fxsh.m_kFx.GetComponent<HideSelfAfterTime>() == null);
            fxsh.m_kFx.gameObject.SetActive(false);
            fxs.Add(fxsh);
        }
        return fxsh;
    }

    /// <summary>
    /// Marks the warrior's effect for a skill as in use. It reuses the one already in the warrior's
    /// list, so an effect kept across frames is not swapped; otherwise it takes one from the pool
    /// and adds it. A skill with no config is skipped without error.
    /// </summary>
    private void _refreshFx(List<PassiveFxState> fxs, EPassiveSkill passive)
    {
        PassiveFxState temp = null;
        foreach (PassiveFxState s in fxs)
        {
            if (s.m_eType == passive)
            {
                temp = s;
                break;
            }
        }

        if (temp == null)
        {
            temp = _getAvailableSkillBuff(passive);
            if (temp == null)
            {
                return;
            }
            fxs.Add(temp);
        }
        temp.m_bInUse = true;
    }

    /// <summary>
    /// Runs every frame over the claims made by UpdateWarriors. An effect is bound to the commander
    /// only while it is inactive, so binding happens on first show and again after each time the
    /// effect was hidden.
    /// </summary>
    public void Update()
    {
        foreach (var row in m_kPassiveFxState)
        {
            Warrior w = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(row.Key);

            if (row.Value != null)
            {
                foreach (var state in row.Value)
                {
                    if (state.m_kFx != null && state.m_bInUse)
                    {
                        if (checkValid(w, state.m_eType))
                        {
                            if (!state.m_kFx.gameObject.activeSelf)
                            {
                                state.m_kFx.SetTarget(w.GetCommander().GetGameObject().transform, state.m_fDistance, true, state.m_ePos, state.m_eDir);
                                state.m_kFx.gameObject.SetActive(true);
                            }
                            // Called on every frame the condition holds, including the frame of
                            // first activation.
                            state.m_kFx.ManualUpdate();
                        }
                        else
                        {
                            // When the condition fails, effects without m_bLasting are not hidden
                            // here.
                            if (state.m_bLasting)
                            {
                                state.m_kFx.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }

    private bool checkValid(Warrior w, EPassiveSkill eType)
    {
        if (!m_kShowTime.ContainsKey(eType))
        {
            return true;
        }
        else
        {
            return w.GetSelfState(m_kShowTime[eType]);
        }
    }

    /// <summary>
    /// Called for each side on every battle frame change. A warrior in attack state loses all its
    /// effects at once. Otherwise its claims are rebuilt from the two masks: all are cleared, each
    /// set bit re-marks one, and unmarked states are dropped.
    /// </summary>
    void UpdateWarriors(ESide eSide)
    {
        WarriorList dic = Game.Instance().GetBattlefield().GetWarriors().GetMilitary(eSide);
        foreach (Warrior warrior in dic.m_Warriors.Values)
        {
            int passive1 = 0;
            int passive2 = 0;
            bool attackstate = false;
            int nGlobalIndex = warrior.GetGlobalIndex();
            Singleton<SYSBattleSystem>.Instance().GetWarriorState(nGlobalIndex, ref attackstate, ref passive1, ref passive2);

            if (attackstate)
            {
                if (m_kPassiveFxState.ContainsKey(nGlobalIndex))
                {
                    foreach (var status in m_kPassiveFxState[nGlobalIndex])
                    {
                        status.m_bInUse = false;
                        status.m_kFx.gameObject.SetActive(false);
                    }
                    m_kPassiveFxState.Remove(nGlobalIndex);
                }
            }
            else
            {
                if (!m_kPassiveFxState.ContainsKey(nGlobalIndex))
                {
                    m_kPassiveFxState.Add(nGlobalIndex, new List<PassiveFxState>());
                }

                foreach (var status in m_kPassiveFxState[nGlobalIndex])
                {
                    status.m_bInUse = false;
                }

                // passive1 covers skill values 0 to 31 and passive2 covers values 32 to 63. With
                // passive1 = 5 (bits 0 and 2), the skills with values 0 and 2 are refreshed; bit 1
                // of passive2 maps to skill 33.
                for (int i = 0; i < 32; ++i)
                {
                    if ((passive1 & (1 << i)) == 0)
                    {
                        continue;
                    }

                    if (!m_kPassiveSkillFx.ContainsKey((EPassiveSkill) i))
                    {
                        continue;
                    }

                    _refreshFx(m_kPassiveFxState[nGlobalIndex], (EPassiveSkill) i);
                }

                for (int i = 32; i < 64; ++i)
                {
                    if ((passive2 & (1 << (i - 32))) == 0)
                    {
                        continue;
                    }

                    if (!m_kPassiveSkillFx.ContainsKey((EPassiveSkill) i))
                    {
                        continue;
                    }

                    _refreshFx(m_kPassiveFxState[nGlobalIndex], (EPassiveSkill) i);
                }

                // Dropping an unmarked state returns it to the pool, since its m_bInUse is now
                // false. Only lasting states are hidden here.
                m_kPassiveFxState[nGlobalIndex].RemoveAll(
                    delegate (PassiveFxState fx)
                    {
                        if (!fx.m_bInUse && fx.m_bLasting)
                        {
                            fx.m_kFx.gameObject.SetActive(false);
                        }
                        return !fx.m_bInUse;
                    });
            }
        }
    }

    private void UpdateRound()
    {
        // The red side is processed before the blue side.
        UpdateWarriors(ESide.SIDE_Red);
        UpdateWarriors(ESide.SIDE_Blue);
    }

    private void OnMSGBattleFrameChanged(int nCurFrame)
    {
        UpdateRound();
    }
}
