/*
 * Defines the presentation states the battle effect controller switches between, each bound to the
 * controller through BattleEffectStateBase. Enter hides the battlefield's skill and warrior button
 * roots and the HP bars and starts the effect. Update returns the state's own ID to keep running,
 * or NORMAL once its timer or awaited message has finished. Exit removes cached data and listeners
 * and, in most states, shows the buttons again. The death and duel states take their parameters
 * from the head of the controller's cached lists in Enter and remove that head in Exit, and these
 * effect states broadcast MN_BattlePause with true while the Normal state broadcasts it with
 * false.
 */
using System;
using UnityEngine;

abstract class BattleEffectStateBase : StateMachineStateBase<BattleEffectStateId>
{
	public BattleEffectStateBase(BattleEffectStateId id, BattleEffectController controller) : base(id)
	{
		Controller = controller;
	}

	/// <summary>
	/// Gives each state access to the shared camera controller, the cached effect data and the
	/// effect UIs.
	/// </summary>
	protected BattleEffectController Controller { get; private set; }
}

class BattleEffectStateMachine : StateMachineBase<BattleEffectStateId>
{
	public BattleEffectStateMachine(BattleEffectController controller) : base()
	{
	}
}

class BattleEffectState_Backstage : BattleEffectStateBase
{
	public BattleEffectState_Backstage(BattleEffectController controller) : base(BattleEffectStateId.BACKSTAGE, controller)
	{
	}

	public override void Enter()
	{
		// Hides buttons and HP bars; Update never leaves this state by itself, so only another
		// GoToState call ends it.
		Game.Instance().GetBattlefield().m_kUIBattlefield.ShowSkillCastBtnRoot(false);
		Game.Instance().GetBattlefield().m_kUIBattlefield.ShowWarriorsBtnRoot(false);
		Game.Instance().GetBattlefield().GetUIHPMgr().HideAll();
	}

	public override void Exit()
	{
		Game.Instance().GetBattlefield().GetUIHPMgr().ShowAll();
		Game.Instance().GetBattlefield().m_kUIBattlefield.ShowSkillCastBtnRoot(true);
		Game.Instance().GetBattlefield().m_kUIBattlefield.ShowWarriorsBtnRoot(true);
	}

	public override BattleEffectStateId Update()
	{
		return ID;
	}
}
internal class BattleEffectState_Death : BattleEffectStateBase
{
    /// <summary>
    /// Seconds the death UI stays up before Update returns NORMAL.
    /// </summary>
    private const float UI_ANIM_DURATION = 1.8f;
    private float _startTime;
    public BattleEffectState_Death(BattleEffectController controller)
        :base(BattleEffectStateId.DEATH, controller)
    {
    }

    public override void Enter()
    {
		MessageHelper.Broadcast(MessageName.MN_BattlePause, true);
        _startTime = Time.time;

		BattleEffectController.SkillCastData cachedData = Controller.CachedDeathData[0];
        // Stores the camera position as it was before the focus move on the caster begins.
        Controller.CachedLookAtPos = Camera.main.transform.position;
        Controller.CameraCtlr.ActivateFocusOnTarget(cachedData.CasterPos);
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowSkillCastBtnRoot(false);
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowWarriorsBtnRoot(false);
        Game.Instance().GetBattlefield().GetUIHPMgr().HideAll();

        Controller.DeathUI.gameObject.SetActive(true);

		Controller.DeathUI.Show(cachedData.CardTextureName, cachedData.SkillId, cachedData.CasterGid, cachedData.CasterName);
    }

    public override void Exit()
    {
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowSkillCastBtnRoot(true);
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowWarriorsBtnRoot(true);
        Game.Instance().GetBattlefield().GetUIHPMgr().ShowAll();

        Controller.DeathUI.gameObject.SetActive(false);
		// Removing the head here, not in Enter, keeps the entry available while the state runs;
		// the next death then finds its data at index 0.
		Controller.CachedDeathData.RemoveAt(0);
    }

    public override BattleEffectStateId Update()
    {
        BattleEffectStateId ret = ID;

        // E.g. with Time.time at 10.0 on entry, Update returns NORMAL from the first frame after
        // 11.8.
        if (Time.time - _startTime > UI_ANIM_DURATION)
        {
            ret = BattleEffectStateId.NORMAL;
        }

        return ret;
    }
}

class BattleEffectState_Normal : BattleEffectStateBase
{
	public BattleEffectState_Normal(BattleEffectController controller) : base(BattleEffectStateId.NORMAL, controller)
	{
	}

	public override void Enter()
	{
		// Resets the camera to normal framing, brings back HP bars hidden by the effect states
		// (PKEnd does not restore them itself), and lifts the battle pause.
		Controller.CameraCtlr.ActivateNormal();
		Game.Instance().GetBattlefield().GetUIHPMgr().ShowAll();
		MessageHelper.Broadcast(MessageName.MN_BattlePause, false);
	}

	public override void Exit()
	{
	}

	public override BattleEffectStateId Update()
	{
		// Stays in NORMAL; the controller starts pending effects only while this state is current.
		return ID;
	}
}

class BattleEffectState_OpeningShow : BattleEffectStateBase
{
	private float _startTime;
	private float _duration;
	private Boolean _birdsEyeViewPlayed;

	public BattleEffectState_OpeningShow(BattleEffectController controller) : base(BattleEffectStateId.OPENING_SHOW, controller)
	{
	}

	public override void Enter()
	{
		_startTime = Time.time;
		// The duration is the length of the randomly chosen camera clip, or 3.5 s if none was
		// found.
		_duration = Controller.CameraCtlr.ActivateOpeningShow();
		_birdsEyeViewPlayed = false;
		Game.Instance().GetBattlefield().m_kUIBattlefield.ShowSkillCastBtnRoot(false);
		Game.Instance().GetBattlefield().m_kUIBattlefield.ShowWarriorsBtnRoot(false);
		Game.Instance().GetBattlefield().GetUIHPMgr().HideAll();
	}

	public override void Exit()
	{
		Game.Instance().GetBattlefield().m_kUIBattlefield.ShowSkillCastBtnRoot(true);
		Game.Instance().GetBattlefield().m_kUIBattlefield.ShowWarriorsBtnRoot(true);
		Game.Instance().GetBattlefield().GetUIHPMgr().ShowAll();
	}

	public override BattleEffectStateId Update()
	{
		// The flag makes the completion event and the bird's-eye switch fire once; the state
		// itself keeps returning OPENING_SHOW until another activation, e.g. ActivateNormal, moves
		// it.
		if (Time.time - _startTime > _duration && !_birdsEyeViewPlayed)
		{
			EventCenter.Battlefield.RaiseOpeningShowCompletedEvent();
			Controller.CameraCtlr.ActivateBirdsEyeView();
			_birdsEyeViewPlayed = true;
		}

		return ID;
	}
}

class BattleEffectState_PKEnd : BattleEffectStateBase
{
	private float _resultTime;
	private Boolean _resultFinished;
    private BattleEffectController.PkData _cachedData;
	public BattleEffectState_PKEnd(BattleEffectController controller) : base(BattleEffectStateId.PKEnd, controller)
	{
	}

	/// <summary>
	/// Set by the MN_BattlePKResultFinish message, which makes the next Update return NORMAL.
	/// </summary>
	private void OnResultFinish ()
	{
		_resultFinished = true;
	}
	public override void Enter()
	{
		MessageHelper.Broadcast(MessageName.MN_BattlePause, true);
		Game.Instance().GetBattlefield().GetUIHPMgr().HideAll();
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowSkillCastBtnRoot(false);
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowWarriorsBtnRoot(false);
        _resultFinished = false;
        // This is the entry added by DeactivatePK, since PKStart removed the ActivatePK entry
        // ahead of it.
        _cachedData = Controller.CachedPkData[0];
        if (Controller.GetPkUI () != null)
        {
            Controller.GetPkUI().Hide(_cachedData.CasterGid, _cachedData.Result);
		}
		// Registered in Enter and removed in Exit, so repeated duels never leave a second handler
		// attached.
		MessageHelper.AddListener (MessageName.MN_BattlePKResultFinish, OnResultFinish);
	}

	public override void Exit()
	{
		_cachedData = null;
		Controller.CachedPkData.RemoveAt (0);
		MessageHelper.RemoveListener (MessageName.MN_BattlePKResultFinish, OnResultFinish);
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowSkillCastBtnRoot(true);
        Game.Instance().GetBattlefield().m_kUIBattlefield.ShowWarriorsBtnRoot(true);
	}

	public override BattleEffectStateId Update()
	{
		if(_resultFinished) 
		{
			return BattleEffectStateId.NORMAL;
		}
		return ID;
	}
}
internal class BattleEffectState_PKStart : BattleEffectStateBase
{
	private BattleEffectController.PkData _cachedData;
    private bool m_bPKFinished;

    public BattleEffectState_PKStart(BattleEffectController controller)
        : base(BattleEffectStateId.PKStart, controller)
    {
    }

	public override void Enter()
    {
		MessageHelper.Broadcast(MessageName.MN_BattlePause, true);
        Game.Instance().GetBattlefield().GetUIHPMgr().HideAll();
		Game.Instance().GetBattlefield().m_kUIBattlefield.ShowSkillCastBtnRoot(false);
		Game.Instance().GetBattlefield().m_kUIBattlefield.ShowWarriorsBtnRoot(false);

        // The flag is cleared after registering; the state then waits until MN_BattlePKFinish is
        // broadcast.
        MessageHelper.AddListener(MessageName.MN_BattlePKFinish, OnPKFinished);
        m_bPKFinished = false;

        _cachedData = Controller.CachedPkData[0];
        UIDantiao pkUI = Controller.GetPkUI ();
        if (pkUI != null)
        {
            pkUI.gameObject.SetActive(true);
            pkUI.Show(_cachedData.CasterGid, _cachedData.TargetGid);
        }
	}
	
	public override void Exit()
	{
		_cachedData = null;
	    // Drops the ActivatePK entry so the matching DeactivatePK entry becomes the head PKEnd
	    // reads; buttons and HP bars are left hidden here.
	    Controller.CachedPkData.RemoveAt(0);
		MessageHelper.RemoveListener (MessageName.MN_BattlePKFinish, OnPKFinished);
	}
	
	public override BattleEffectStateId Update()
	{
        if (m_bPKFinished)
        {
            return BattleEffectStateId.NORMAL;
        }
        return ID;
	}

    private void OnPKFinished()
    {
        m_bPKFinished = true;
    }
}
