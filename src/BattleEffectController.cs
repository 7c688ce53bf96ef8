/*
 * Queues and sequences the battle's presentation effects (opening show, skill casts, one-on-one
 * duels and deaths), each played as a state of a BattleEffectStateMachine. Each Activate call
 * stores its parameters at the end of a cached list. It then enters the matching state at once if
 * the current state is NORMAL, or otherwise appends that state's ID to a pending queue. Update
 * starts queued effects one at a time, only while the machine sits in NORMAL, so effects play one
 * after another in arrival order. The duel and death states read the head of their cached list on
 * entry and remove it on exit, so each list must stay in step with the order its states are
 * entered.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;


public class BattleEffectController
{
	private const string SKILL_CAST_UI_RES = "UI/UI_SKILL_CAST_Prefab";
	private const string DEATH_UI = "UI/UI_DEATH_Prefab";
	private const string PK_UI_RES = "UI/UI_DANTIAO_Prefab";
	/// <summary>
	/// Created once per controller; every state added to it is bound to this same controller.
	/// </summary>
	private BattleEffectStateMachine _stateMachine = null;

	/// <summary>
	/// FIFO of effects requested while another effect was playing; Update starts its head only from
	/// NORMAL.
	/// </summary>
	private List<BattleEffectStateId> _pendingStateIDs;

	/// <summary>
	/// Loaded on first use by GetPkUI rather than in the constructor, so it stays null until a duel
	/// is shown; RelaseResource checks for that.
	/// </summary>
	private UIDantiao PkUI;

	public BattleEffectController()
	{
		CameraCtlr = new BfCameraController();

		_stateMachine = new BattleEffectStateMachine(this);
		_stateMachine.AddState(new BattleEffectState_OpeningShow(this), false);
		_stateMachine.AddState(new BattleEffectState_Normal(this), false);
		_stateMachine.AddState(new BattleEffectState_SkillCast(this), false);
		_stateMachine.AddState(new BattleEffectState_SkillDescription(this), false);
		_stateMachine.AddState(new BattleEffectState_PKStart(this), false);
		_stateMachine.AddState(new BattleEffectState_PKEnd(this), false);
		_stateMachine.AddState(new BattleEffectState_Death(this), false);

		_pendingStateIDs = new List<BattleEffectStateId>();

		CachedSkillCastData = new List<SkillCastData> ();
		CachedPkData = new List<PkData> ();
		CachedDeathData = new List<SkillCastData>();
		// The skill-cast and death UIs are loaded up front and kept hidden until their states
		// activate them.
		GameObject SkillCastObj = ResourceMgr.LoadUIResources(SKILL_CAST_UI_RES);
		SkillCastUI = SkillCastObj.GetComponent<UISkillCast> ();
		SkillCastUI.gameObject.SetActive (false);

		GameObject deathObj = ResourceMgr.LoadUIResources(DEATH_UI);
		DeathUI = deathObj.GetComponent<UIDeath>();		
		DeathUI.gameObject.SetActive(false);
	}

	public class PkData
	{
		public PkData(){}
		public Int32 CasterGid {get;set;}	//攻击玩家id
		public Int32 TargetGid {get;set;}	//被攻击玩家id
		public PkResult Result {get;set;}	// 战斗结果
	}

	public class SkillCastData
	{
		public SkillCastData()
		{

		}
		
		public Int32 SkillId { get; set; }
		public Int32 CasterGid { get; set; }
		public String CasterName { get; set; }
		public Vector3 CasterPos { get; set; }
		public String CardTextureName { get; set; }
		public List<SCBattleResult.Action.TargetDetail> Targets { get; set; }
	}
	
	public BfCameraController CameraCtlr { get; set; }
	public Vector3 CachedLookAtPos { get; set; }
	public List<SkillCastData> CachedSkillCastData { get; set; }
	public List<SkillCastData> CachedDeathData { get; private set; }
	/// <summary>
	/// Shared by ActivatePK and DeactivatePK: each adds one entry, consumed in order by the PKStart
	/// state and then the PKEnd state.
	/// </summary>
	public List<PkData> CachedPkData {get;private set;}	

	public UISkillCast SkillCastUI { get; private set; }
	public UIDeath DeathUI { get; private set; }
	
	public UIDantiao GetPkUI ()
	{
		if (PkUI == null)
		{
			GameObject pkObj = ResourceMgr.LoadUIResources (PK_UI_RES);
			PkUI = pkObj.GetComponent<UIDantiao>();		
			PkUI.gameObject.SetActive(false);
		}
		return PkUI;
	}

	// Activate the brand new opening-show effect.
	public void ActivateOpeningShow()
	{
		// Only valid as the very first effect: any current state means the battle presentation has
		// already started, and the call throws.
		if (_stateMachine.GetCurrentState() != null)
		{
			throw new Exception("It's not the right time to activate battle's opening-show effect!");
		}

		_stateMachine.GoToState(BattleEffectStateId.OPENING_SHOW);
	}

	public void ActivateNormal()
	{
		_stateMachine.GoToState(BattleEffectStateId.NORMAL);
	}

	public void ActivateSkillCast(Int32 skillId, Int32 casterGid, String casterName, Vector3 casterPos, String cardTextureName, List<SCBattleResult.Action.TargetDetail> targets)
	{
		SkillCastData cachedData = new SkillCastData();
		cachedData.SkillId = skillId;
		cachedData.CasterGid = casterGid;
		cachedData.CasterName = casterName;
		cachedData.CasterPos = casterPos;
		cachedData.CardTextureName = cardTextureName;
		cachedData.Targets = targets;
		CachedSkillCastData.Add(cachedData);

		// Assumes a state is already active, since it reads the current state's ID; the data is
		// queued before this check so a deferred cast still finds its entry when its state
		// eventually starts.
		if (_stateMachine.GetCurrentState().ID != BattleEffectStateId.NORMAL)
		{
			_pendingStateIDs.Add(BattleEffectStateId.SKILL_CAST);
		}
		else
		{
			_stateMachine.GoToState(BattleEffectStateId.SKILL_CAST);
		}
	}

	public void ActivatePK (Int32 casterGid, Int32 targetGid)
	{
        PkData cachedData = new PkData();
        cachedData.CasterGid = casterGid;
        cachedData.TargetGid = targetGid;
        // Result stays UNKNOWN here; the outcome arrives later through DeactivatePK.
        cachedData.Result = PkResult.UNKNOWN;
        CachedPkData.Add(cachedData);

        if (_stateMachine.GetCurrentState().ID != BattleEffectStateId.NORMAL)
        {
            _pendingStateIDs.Add(BattleEffectStateId.PKStart);
        }
        else
        {
            _stateMachine.GoToState(BattleEffectStateId.PKStart);
        }
	}

    public void DeactivatePK(int casterGid, PkResult result)
    {
        // Only CasterGid and Result are set; TargetGid keeps its default of 0, and PKEnd reads
        // only the two set fields.
        PkData cachedData = new PkData();
        cachedData.CasterGid = casterGid;
        cachedData.Result = result;
        CachedPkData.Add(cachedData);

        if (_stateMachine.GetCurrentState().ID != BattleEffectStateId.NORMAL)
        {
            _pendingStateIDs.Add(BattleEffectStateId.PKEnd);
        }
        else
        {
            _stateMachine.GoToState(BattleEffectStateId.PKEnd);
        }
    }

    public void ActivateDeath(Int32 skillId, Int32 casterGid, String casterName, Vector3 casterPos, String cardTextureName)
    {
		SkillCastData cachedData = new SkillCastData();
		cachedData.SkillId = skillId;
		cachedData.CasterGid = casterGid;
		cachedData.CasterName = casterName;
		cachedData.CasterPos = casterPos;
        cachedData.CardTextureName = cardTextureName;
        // Death entries reuse SkillCastData without targets; the death state reads only the caster
        // fields, card texture and skill ID.
        cachedData.Targets = null;
		CachedDeathData.Add(cachedData);

        if (_stateMachine.GetCurrentState().ID != BattleEffectStateId.NORMAL)
        {
            _pendingStateIDs.Add(BattleEffectStateId.DEATH);
        }
        else
        {
            _stateMachine.GoToState(BattleEffectStateId.DEATH);
        }
	}

	public void ActivateBackstage()
	{
		_stateMachine.GoToState(BattleEffectStateId.BACKSTAGE);
	}

	public void Update()
	{
		if (_stateMachine.GetCurrentState() == null)
		{
			return;
		}

		// At most one pending effect is started per frame, and only from NORMAL; e.g. a skill cast
		// and then a death queued during a duel play in that order once the machine is back in
		// NORMAL.
		if (_pendingStateIDs.Count > 0 && _stateMachine.GetCurrentState().ID == BattleEffectStateId.NORMAL)
		{
			_stateMachine.GoToState(_pendingStateIDs[0]);
			_pendingStateIDs.RemoveAt(0);

		}

		_stateMachine.Update();
		CameraCtlr.Update();
	}



	/// <summary>
	/// Reports whether no effect is playing; like the Activate methods it requires a current state.
	/// </summary>
	public Boolean IsIdleState()
	{
		if (_stateMachine.GetCurrentState().ID == BattleEffectStateId.NORMAL) 
		{
			return true;
		}
		return false;

	}

	/// <summary>
	/// Destroys the UI objects this controller loaded; the PK UI is destroyed only if GetPkUI ever
	/// loaded it.
	/// </summary>
	public void RelaseResource()
	{
		UnityEngine.Object.Destroy (SkillCastUI.gameObject);
		SkillCastUI = null;

        UnityEngine.Object.Destroy(DeathUI.gameObject);
        DeathUI = null;

		if (PkUI!=null)
		{
			UnityEngine.Object.Destroy (PkUI.gameObject);
			PkUI = null;
		}
	}
}
