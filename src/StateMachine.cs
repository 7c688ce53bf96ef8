/*
 * A generic state machine keyed by an ID type. States are registered with AddState, and one may be
 * marked as the default. The first Update enters the default; later calls run the current state's
 * Update and use its returned ID to choose the next state. Every switch goes through _GoToState,
 * which exits the old state before entering the new one and ignores a null target.
 */
using System;
using System.Collections.Generic;

// 状态机类
internal abstract class StateMachineBase<STATE_ID_T>
{
    public StateMachineBase()
    {
        _states = new List<StateMachineStateBase<STATE_ID_T> >();
    }

    // 添加状态
    public void AddState(StateMachineStateBase<STATE_ID_T> state, Boolean asDefault)
    {
        _states.Add(state);
        // A later AddState call with asDefault true replaces the earlier default.
        if (asDefault)
        {
            _defaultState = state;
        }
    }

    // 获得当前状态
    public StateMachineStateBase<STATE_ID_T> GetCurrentState()
    {
        return _currentState;
    }

    // 切换到指定状态 (an id with no added state is ignored)
    public void GoToState(STATE_ID_T id)
    {
        // Find returns the first registered state with a matching ID, so with duplicate IDs only
        // the earliest one can be reached.
        _GoToState(_states.Find(s => EqualityComparer<STATE_ID_T>.Default.Equals(s.ID, id)));
    }

    // 更新当前状态; the default state is entered first when none is current
    public void Update()
    {
        // The first call only enters the default and does not run its Update. With no default set,
        // every call does nothing.
        if (_currentState == null)
        {
            _GoToState(_defaultState);
            return;
        }
        STATE_ID_T next = _currentState.Update();
        // Returning the current ID keeps the state. An ID with no registered state also keeps it,
        // because _GoToState gets null.
        if (!EqualityComparer<STATE_ID_T>.Default.Equals(next, _currentState.ID))
        {
            GoToState(next);
        }
    }

    // 设置状态
    private void _GoToState(StateMachineStateBase<STATE_ID_T> targetState)
    {
        if (targetState == null)
        {
            return;
        }

        // 离开老状态
        if (_currentState != null)
        {
            _currentState.Exit();
        }

        // 进入新状态
        targetState.Enter();
        // The assignment follows Enter, so GetCurrentState still returns the old state while the
        // new one is entering.
        _currentState = targetState;
    }

    private List<StateMachineStateBase<STATE_ID_T> > _states;       // 状态
    private StateMachineStateBase<STATE_ID_T> _defaultState;        // 缺省状态
    private StateMachineStateBase<STATE_ID_T> _currentState;        // 当前状态
}

internal abstract class StateMachineStateBase<STATE_ID_T>
{
    public STATE_ID_T ID { get; private set; }
    public StateMachineStateBase(STATE_ID_T id)
    {
        ID = id;
    }

    // 进入状态时调用
    public abstract void Enter();

    // 离开状态时调用
    public abstract void Exit();

    // 更新状态
    public abstract STATE_ID_T Update();
}
