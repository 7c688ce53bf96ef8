/*
 * Keeps the on-screen skill-target markers in step with the targets reported for one monitored
 * warrior. Each Update asks LogicDllInterface for two target snapshots, and redraws only when
 * either differs from the last one drawn. A redraw clears all markers first, then draws one HP-bar
 * flag per set mask bit and a circle on the center unit. Pause hides every marker and stores the
 * warrior id, and Resume puts it back.
 */
using UnityEngine;

public class SkillTargetsUpdater {
    /// <summary>
    /// Snapshot of one target query: the side, a bitmask of unit indices on that side, a positive
    /// flag, and the center unit id with the side taken from it.
    /// </summary>
    struct _targetFlag
    {
        public int iSide;
        public int iMask;
        public int positive;
        public ESide centerSide;
        public int centerid;
        /// <summary>
        /// centerSide is left unchanged here, so two cleared flags can still differ under Equals.
        /// </summary>
        public void Clear()
        {
            this.iSide = 0;
            this.iMask = 0;
            this.positive = 0;
            this.centerid = 0;
        }
        public bool Equal(_targetFlag stFlag)
        {
            return stFlag.iSide == this.iSide && stFlag.iMask == this.iMask && stFlag.positive == this.positive && stFlag.centerid == this.centerid;
        }
    }
    class _targetState
    {
        /// <summary>
        /// Slot 0 holds the result of query 0 and slot 1 the result of query 1, as last drawn.
        /// </summary>
        public _targetFlag[] m_State = new _targetFlag[2];
        public _targetState()
        {
        }
        public void Clear()
        {
            this.m_State[0].Clear();
            this.m_State[1].Clear();
        }
    }
    /// <summary>
    /// -1 means no warrior is monitored, and Update then clears every marker on each call.
    /// </summary>
    private int m_nMornitorWarrior = -1;
    private int m_nPauseWarrior = -1;
    private _targetState m_LastTarget = new _targetState();
    
    public void SetMornitorWarriorID(int nId)
    {
        this.m_nMornitorWarrior = nId;
    }
    /// <summary>
    /// Call Pause and Resume in pairs: a second Pause before Resume stores -1 and the earlier id is
    /// lost.
    /// </summary>
    public void Pause()
    {
        this.m_nPauseWarrior = this.m_nMornitorWarrior;
        this.m_nMornitorWarrior = -1;
        this.m_LastTarget.Clear();
        Game.Instance().GetBattlefield().GetUIHPMgr().ClearSkillTargetFlag();
        ClearAll();
    }
    public void Resume()
    {
        this.m_nMornitorWarrior = this.m_nPauseWarrior;
        this.m_nPauseWarrior = -1;
    }

    public void Update () {
        if (this.m_nMornitorWarrior == - 1)
        {
            Game.Instance().GetBattlefield().GetUIHPMgr().ClearSkillTargetFlag();
            ClearAll();
            this.m_LastTarget.Clear();
            return;
        }
        int side = 0;
        int mask = 0;
        int centerid = -1;
        int positive = 1;
        _targetFlag state1;
        // The ref variables start at 0, 0, -1 and 1 for this first query; the second query starts
        // from whatever this one returned.
        LogicDllInterface.GetRedSideSkillTagets(this.m_nMornitorWarrior, 0, ref side, ref mask, ref centerid, ref positive);
        state1.iSide = side;
        state1.iMask = mask;
        state1.centerid = centerid;
        state1.positive = positive;
        // Ids of 10000 and up are Blue units. -1 maps to SIDE_Count, which makes _setSkillCircle
        // draw nothing.
        if (centerid == -1) state1.centerSide = ESide.SIDE_Count;
        else if (centerid >= 10000) state1.centerSide = ESide.SIDE_Blue;
        else state1.centerSide = ESide.SIDE_Red;

        _targetFlag state2;
        LogicDllInterface.GetRedSideSkillTagets(this.m_nMornitorWarrior, 1, ref side, ref mask, ref centerid, ref positive);
        state2.iSide = side;
        state2.iMask = mask;
        state2.centerid = centerid;
        state2.positive = positive;
        if (centerid == -1) state2.centerSide = ESide.SIDE_Count;
        else if (centerid < 10000)  state2.centerSide = ESide.SIDE_Red;
        else state2.centerSide = ESide.SIDE_Blue;



        // Struct Equals compares every field, centerSide included. A change in either snapshot
        // clears and redraws both sides, and an unchanged frame draws nothing.
        if (this.m_LastTarget.m_State[0].Equals(state1) == false
            || this.m_LastTarget.m_State[1].Equals(state2) == false)
        {
            Game.Instance().GetBattlefield().GetUIHPMgr().ClearSkillTargetFlag();
            ClearAll();
            
            this._setSkillFlag((ESide)state1.iSide, state1.iMask, state1.positive);
            this._setSkillCircle(state1.centerSide, state1.centerid, state1.positive);

            this._setSkillFlag((ESide)state2.iSide, state2.iMask, state2.positive);
            this._setSkillCircle(state2.centerSide, state2.centerid, state2.positive);

            this.m_LastTarget.m_State[0] = state1;
            this.m_LastTarget.m_State[1] = state2;

        }
     
    }

    /// <summary>
    /// A center index of -1 and a mask of 0 on both sides; a mask of 0 never enters the flag loop.
    /// </summary>
    public void ClearAll()
    {
        this._setSkillCircle(ESide.SIDE_Red, -1, 0);
        this._setSkillCircle(ESide.SIDE_Blue, -1, 0);

        this._setSkillFlag(ESide.SIDE_Red, 0, 0);
        this._setSkillFlag(ESide.SIDE_Blue, 0, 0);
    }


    void _setSkillFlag(ESide side, int idMask, int nPositive)
    {
        int _iMask = idMask;
        // Bit i of the mask marks unit base+i. For example, mask 5 (binary 101) on Blue flags ids
        // 10000 and 10002, and a zero or negative mask flags none.
        int idIndex = side == ESide.SIDE_Red ? 0 : 10000;
        while (_iMask > 0)
        {
            if (_iMask % 2 == 1)
            {
                // A positive value of 0 or less gives a green flag, and anything above 0 gives
                // yellow.
                Game.Instance().GetBattlefield().GetUIHPMgr().ShowSkillTagetFlag(side, idIndex, true, nPositive <= 0 ? UIHPBarItem.COLOR.GREEN : UIHPBarItem.COLOR.YELLOW);
                
            }
            _iMask >>= 1;
            idIndex++;
        }

    }
    void _setSkillCircle(ESide side, int nIndex, int nPositive)
    {
        if (side == ESide.SIDE_Count) return;
        // Positive values give circle color 0, and zero or negative values give color 1, the
        // reverse of the flag test.
        Game.Instance().GetBattlefield().GetWarriors().SetSkillCircle(side, nIndex, (SkillTargetCircle.Color)(nPositive > 0 ? 0 : 1));
    }
}
