/*
 * Two states of the battle effect state machine play one queued skill cast in sequence. The cast
 * state broadcasts a battle pause, darkens every warrior but the caster, shows the skill card UI
 * and focuses the camera on the caster, and after three seconds its Update returns
 * SKILL_DESCRIPTION. The description state returns the camera to normal, lights the targets with a
 * fade chosen by skill id, shows the description, fires the skill effects half a second in, and
 * returns NORMAL after 1.5 seconds. Both states read the head of Controller.CachedSkillCastData,
 * but only the description state's Exit removes it. The queue must therefore be non-empty whenever
 * either Enter runs.
 */
using UnityEngine;

internal class BattleEffectState_SkillCast : BattleEffectStateBase
{
    /// <summary>
    /// Seconds the cast stage lasts before Update hands over to SKILL_DESCRIPTION.
    /// </summary>
    private const float UI_ANIM_DURATION = 3.0f;
    private float _startTime = 0.0f;
    private BattleEffectController.SkillCastData _cachedSkillCastData;

    public BattleEffectState_SkillCast( BattleEffectController controller )
        : base( BattleEffectStateId.SKILL_CAST, controller )
    {}

    public override void Enter( )
    {
        MessageHelper.Broadcast<bool>( MessageName.MN_BattlePause, true );
        Game.Instance( ).GetBattlefield( ).GetUIHPMgr( ).HideAll( );
        // Update measures elapsed time from this start time.
        _startTime = Time.time;

        // fetch a temporary skill cast; the formal one will be
        // removed in the exit phase of the skill description state
        _cachedSkillCastData = Controller.CachedSkillCastData[0];

        // Highlighting reads _cachedSkillCastData.CasterGid, so it must run after the entry is
        // fetched.
        _StartCasterHighlighting();
        Game.Instance( ).GetBattlefield( ).GetUIHPMgr( ).Show( _cachedSkillCastData.CasterGid, true );
        // hide skill cast cards and warrior inspection buttons
        Game.Instance( ).GetBattlefield( ).m_kUIBattlefield.ShowSkillCastBtnRoot( false );
        Game.Instance( ).GetBattlefield( ).m_kUIBattlefield.bFlagFirstShowBtn = false;
        Game.Instance( ).GetBattlefield( ).m_kUIBattlefield.ShowWarriorsBtnRoot( false );
        {
            // The first warrior on the neutral side is compared against the caster to decide
            // whether this is the extra skill path.
            WarriorList kEnemyW = Game.Instance().GetBattlefield().GetWarriors().GetMilitary(ESide.SIDE_Neutral);

            // check if it's an extra skill, if yes, then display the extra skill effect
            int iGolbeID = -1;
            if (kEnemyW != null)
            {
                Warrior kWarrior = kEnemyW.GetWarriorAt(0);
                if (kWarrior != null)
                    iGolbeID = kWarrior.GetGlobalIndex();
            }
            // On the extra skill path the method returns before showing the skill card UI and
            // before moving the camera. Update still moves on to the description after three
            // seconds.
            if (_cachedSkillCastData.CasterGid == iGolbeID)
            {
                GameObject pkAllyPrefab = ResourceMgr.LoadUIResources("UI/UI_ally_Prefab");
                UIExtraSkillEffect kInstance = pkAllyPrefab.GetComponent<UIExtraSkillEffect>();
                if (kInstance != null)
                {
                    Warrior caster = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(iGolbeID);
                    kInstance.Init(caster.GetCSVID());
                }
                return;
            }
        }
        // The skill card UI is shown only when a skill row exists for the id. The warrior id falls
        // back to 0 when the caster cannot be found.
        SYSBattleSystem.CSVSkillItem skill_csv = Singleton<SYSBattleSystem>.Instance( ).GetCSVSkill( _cachedSkillCastData.SkillId );
        if( skill_csv != null )
        {
            Warrior warrior = Game.Instance( ).GetBattlefield( ).GetWarriors( ).GetWarriorByGlobalID( _cachedSkillCastData.CasterGid );
            int warrior_id = 0;
            if( warrior != null )
                warrior_id = warrior.GetCSVID( );
            Controller.SkillCastUI.gameObject.SetActive(true);
            Controller.SkillCastUI.Show(warrior_id, _cachedSkillCastData.CardTextureName, _cachedSkillCastData.SkillId,
                                                _cachedSkillCastData.CasterGid, _cachedSkillCastData.CasterName);
        }

        // cache the current lookAt position and move the camera focus
        // to the casting warrior
        Controller.CachedLookAtPos = Camera.main.transform.position;
        Controller.CameraCtlr.ActivateFocusOnTarget( _cachedSkillCastData.CasterPos );
    }

    public override void Exit()
    {
        // Exit only undoes the caster's HP bar and highlight. The queue entry stays for the
        // description state.
        Game.Instance().GetBattlefield().GetUIHPMgr().Show(_cachedSkillCastData.CasterGid, false);
        _StopCasterHighlighting();
    }

    public override BattleEffectStateId Update( )
    {
        float curr_time = Time.time;
        // Example: Enter at t=10.0. An Update at 12.9 stays in this state, and one at 13.05
        // returns SKILL_DESCRIPTION, because the check is a strict greater-than against 3 seconds.
        if( (curr_time - _startTime) > UI_ANIM_DURATION ) {
            return BattleEffectStateId.SKILL_DESCRIPTION;
        }

        return ID;
    }

    /// <summary>
    /// Every Red and Blue warrior is set to receive fade messages. The caster is then excluded and
    /// set to bright, so the dark fade broadcast that follows darkens everyone else.
    /// </summary>
    private void _StartCasterHighlighting( )
    {
        BattleWarriors warriors = Game.Instance( ).GetBattlefield( ).GetWarriors( );
        warriors.SetAllRecvFadeMSG( ESide.SIDE_Red, true );
        warriors.SetAllRecvFadeMSG( ESide.SIDE_Blue, true );
        warriors.SetRecvFadeMSG( _cachedSkillCastData.CasterGid, false );
        warriors.SetFadeType( _cachedSkillCastData.CasterGid, FadeBlackCtrl.FadeOP.FS_BRIGHT );
        MessageHelper.Broadcast( MessageName.MN_ObjectFadeBlack, FadeBlackCtrl.FadeOP.FS_NORMAL_TO_DARK );
    }

    /// <summary>
    /// The caster rejoins the fade messages with a dark fade type. The broadcast in the description
    /// state's Exit later brings everyone back to normal.
    /// </summary>
    private void _StopCasterHighlighting( )
    {
        BattleWarriors warriors = Game.Instance( ).GetBattlefield( ).GetWarriors( );
        warriors.SetRecvFadeMSG( _cachedSkillCastData.CasterGid, true );
        warriors.SetFadeType( _cachedSkillCastData.CasterGid, FadeBlackCtrl.FadeOP.FS_NORMAL_TO_DARK );
    }
}



internal class BattleEffectState_SkillDescription : BattleEffectStateBase
{
	/// <summary>
	/// Total seconds of the description stage before Update returns NORMAL.
	/// </summary>
	private const float SKILL_DESC_DURATION = 1.5f;
    /// <summary>
    /// Seconds into the description stage before the skill effects are shown.
    /// </summary>
    private const float CAMERA_ANIM_DURATION = 0.5f;
    private float _startTime = 0.0f;
    private bool _fxPlayed = false;
    private BattleEffectController.SkillCastData _cachedSkillCastData;

    public BattleEffectState_SkillDescription( BattleEffectController controller )
        : base( BattleEffectStateId.SKILL_DESCRIPTION, controller )
    {}

    public override void Enter( )
    {
        _startTime = Time.time;
        // This is the same head entry the cast state used; it is still queued until this state's
        // Exit.
        _cachedSkillCastData = Controller.CachedSkillCastData[0];
        Game.Instance( ).GetBattlefield( ).GetUIHPMgr( ).HideAll( );
        Controller.CameraCtlr.ActivateNormal( );
        _StartTargetHighlighting();
        Controller.SkillCastUI.ShowSkillDesc( true, _cachedSkillCastData.SkillId );
        
        // Reset so the effects fire once for each queue entry.
        _fxPlayed = false;
    }

    public override void Exit( )
    {
        _cachedSkillCastData = null;
        // Removing the head consumes this cast, so the next cast state Enter reads the following
        // entry.
        Controller.CachedSkillCastData.RemoveAt( 0 );
        Game.Instance( ).GetBattlefield( ).m_kUIBattlefield.ShowSkillCastBtnRoot( true );
        Game.Instance( ).GetBattlefield( ).m_kUIBattlefield.ShowWarriorsBtnRoot( true );
        Controller.SkillCastUI.ShowSkillDesc( false, 0 );
        Controller.SkillCastUI.gameObject.SetActive( false );
        _StopTargetHighlighting();
    }

    public override BattleEffectStateId Update( )
    {
        float curr_time = Time.time;
        // Example: Enter at t=20. The effects show once at the first Update after 20.5, and an
        // Update after 21.5 returns NORMAL. Because the NORMAL check comes first, the effects
        // never fire if the first Update already falls past 1.5 seconds.
        if( (curr_time - _startTime) > SKILL_DESC_DURATION ) {
            return BattleEffectStateId.NORMAL;
        }

        if( !_fxPlayed && ( curr_time - _startTime ) > CAMERA_ANIM_DURATION ) {
            _fxPlayed = true;
            Game.Instance().GetBattlefield().GetSkillFxPoll().ShowFx();
        }

        return  ID;
    }

    private void _StartTargetHighlighting( )
    {
        BattleWarriors warriors = Game.Instance( ).GetBattlefield( ).GetWarriors( );
        // A single fade type is computed from the skill id and applied to every target.
        FadeBlackCtrl.FadeOP fadeType = FadeBlackCtrl.GetFadeTypeBySkillID( _cachedSkillCastData.SkillId, false );
        // Each target gets the fade type and a visible HP bar.
        foreach( sanguoprotocol.SCBattleResult.Action.TargetDetail target in _cachedSkillCastData.Targets ) {
            warriors.SetFadeType( target.targetID, fadeType );
            Game.Instance( ).GetBattlefield( ).GetUIHPMgr( ).Show( target.targetID, true );
        }
    }

    private void _StopTargetHighlighting( )
    {
        // Lifts the darkening that the cast state started, for all warriors that receive fade
        // messages.
        MessageHelper.Broadcast( MessageName.MN_ObjectFadeBlack, FadeBlackCtrl.FadeOP.FS_DARK_TO_NORMAL );
    }
}
