/*
 * Drives one battle unit: it builds a visual body, registers its state-machine states, then reacts
 * to action commands pushed through SetCurrentAction. The body is an imposter unit group for the
 * three infantry-style types, a loaded prefab for siege types, or an existing scene object for the
 * wall. Each Update ticks the state machine, moves the body, runs the effect machine and plays
 * audio timed to animation progress. Attacks apply damage to the enemy warrior at once through
 * SetDamage, and OnBulletHit later reports that damage when a projectile lands. Creating the local
 * player's own unit also writes shared static flags in CupCountryConfig.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;

public class CupCountryBattleWarrior : FSMControl
{
    /// <summary>
    /// m_index is set before the coroutine starts because _Initialize copies it into
    /// CupCountryConfig.S_INDEX. Unity runs a coroutine's body up to its first yield inside
    /// StartCoroutine, and _Initialize yields only at its end, so IsInitialized is normally already
    /// true when this constructor returns.
    /// </summary>
    public CupCountryBattleWarrior(CCWarriorDesc warriorDesc, CupCountryWarriorList military, int index)
    {
        IsInitialized = false;
        m_index = index;
        Game.Instance().StartCoroutine(_Initialize(warriorDesc, military));
    }

    /// <summary>
    /// Becomes true only after the model, audio source, effect machine and state-machine states all
    /// exist.
    /// </summary>
    public bool IsInitialized { get; private set; }

    public void StopAudio()
    {
        if (m_audio != null)
            m_audio.Stop();
    }

    /// <summary>
    /// Only imposter-based units react to this; prefab and wall units have no imposter group and
    /// ignore the call.
    /// </summary>
    public void SetForceLOD0(bool isLOD0)
    {
        if (m_imposterUnits != null)
            m_imposterUnits.m_forceLOD0 = isLOD0;
    }

    /// <summary>
    /// Reports the damage of the most recent attack once, when its projectile lands. campType is 1
    /// for negative z and 2 otherwise, so pos.z = -3 gives 1 and pos.z = 0 gives 2.
    /// </summary>
    public void OnBulletHit(Vector3 pos)
    {
        int campType = 1;
        if (pos.z < 0)
            campType = 1;
        else
            campType = 2;
        // m_lastDamage is set when an attack command is applied; clearing it afterwards means
        // later hits from the same attack broadcast nothing.
        if (m_lastDamage > 0)
        {
            MessageHelper.Broadcast(MessageName.MN_CC_BulletHit, campType, m_lastDamage, pos);
            // Only the Toushi type plays a landing sound, and only on the hit that carries damage.
            if (m_audio != null && m_warriorData.m_eMiliType == CCMiliType.CC_DLLMT_Toushi)
            {
                m_audio.clip = Resources.Load("Cupcountry/effect/CatapultInField") as AudioClip;
                m_audio.loop = false;
                m_audio.Play();
            }
            m_lastDamage = 0;
        }
    }

    public ImposterUnitGroup GetUnitGroup()
    {
        return m_imposterUnits;
    }

    public int GetIndex()
    {
        return m_index;
    }

    public CCWarriorData GetWarriorData()
    {
        return m_warriorData;
    }

    /// <summary>
    /// A dead unit returns a point far outside the field (-1000 on every axis), which moves any UI
    /// anchored to it out of view. A moving group reports its live location, and any other group
    /// reports the centre of its bounds.
    /// </summary>
    public Vector3 GetUIPosition()
    {
        if (m_imposterUnits != null)
        {
            if (m_currentAction == CCTroopStateType.CC_ACT_DEAD)
            {
                return new Vector3(-1000, -1000, -1000);
            }
            if (m_currentAction == CCTroopStateType.CC_ACT_MOVE)
            {
                return m_imposterUnits.m_location;
            }
            return m_imposterUnits.m_bounds.center;
        }
        // Prefab and wall units have no group, so the root transform is used whatever the action.
        return m_root.transform.position;
    }

    public Vector3 GetWarriorPosition()
    {
        if (m_imposterUnits != null)
        {
            return m_imposterUnits.m_location;
        }
        return m_root.transform.position;
    }

    public CCMiliType GetWarriorMiliType()
    {
        return m_warriorData.m_eMiliType;
    }

    /// <summary>
    /// Non-imposter units and dead units get a 1x1x1 box at the origin, so BeginFight and
    /// _SetEffectSrcDst aim at the origin for such enemies.
    /// </summary>
    public Bounds GetWorldBound()
    {
        if (m_imposterUnits == null)
        {
            return new Bounds(Vector3.zero, Vector3.one);
        }
        if (IsDead())
        {
            return new Bounds(Vector3.zero, Vector3.one);
        }
        return m_imposterUnits.m_bounds;
    }

    /// <summary>
    /// The order of steps matters. _Locate fills m_name, m_useImposters and the animation infos
    /// that _CreateModel reads. _CreateModel sets m_root, which receives the AudioSource. The
    /// effect machine must exist before it is shared with the imposter group. The states are
    /// registered last.
    /// </summary>
    private IEnumerator _Initialize(CCWarriorDesc warriorDesc, CupCountryWarriorList military)
    {
        m_currentAction = CCTroopStateType.CC_ACT_IDLE;
        m_military = military;

        // m_nBornBingli keeps the starting count; SetDamage divides by it to get loss ratios, and
        // Born resets it.
        m_warriorData = new CCWarriorData();
        m_warriorData.m_playerId = warriorDesc.m_playerID;
        m_warriorData.m_eMiliType = warriorDesc.m_eMiliType;
        m_warriorData.m_kSpawnPoint = warriorDesc.m_kSpawnPoint;
        m_warriorData.m_nMaxBingli = warriorDesc.m_nMaxBingli;
        m_warriorData.m_nBingli = warriorDesc.m_nBingli;
        m_warriorData.m_nBornBingli = warriorDesc.m_nBingli;
        m_warriorData.m_eSide = warriorDesc.m_eSide;
        m_warriorData.m_nZhanli = warriorDesc.m_nZhanli;
        // Only the local player's own unit writes these statics. A blue-side player gets all three
        // info flags true. A red-side player gets only the flag of their own type, so a red
        // CC_DLLMT_QiangBing ends with S_QIANGINFO true and the other two false. Any other side
        // leaves the flags as they were.
        if ((long)PlayerData.Instance().GetPlayerID() == warriorDesc.m_playerID)
        {
            CupCountryConfig.S_MILITYPE = warriorDesc.m_eMiliType;
            CupCountryConfig.S_INDEX = m_index;
            if (warriorDesc.m_eSide == ESide.SIDE_Blue)
            {
                CupCountryConfig.S_QIANGINFO = true;
                CupCountryConfig.S_QIINFO = true;
                CupCountryConfig.S_GONGINFO = true;

            }
            else if (warriorDesc.m_eSide == ESide.SIDE_Red)
            {
                CupCountryConfig.S_QIANGINFO = false;
                CupCountryConfig.S_QIINFO = false;
                CupCountryConfig.S_GONGINFO = false;
                if (warriorDesc.m_eMiliType == CCMiliType.CC_DLLMT_QiangBing)
                {
                    CupCountryConfig.S_QIANGINFO = true;
                }
                else if (warriorDesc.m_eMiliType == CCMiliType.CC_DllMT_QiBing)
                {
                    CupCountryConfig.S_QIINFO = true;
                }
                else if (warriorDesc.m_eMiliType == CCMiliType.CC_DllMT_GongBing)
                {
                    CupCountryConfig.S_GONGINFO = true;
                }

            }
        }
        _Locate();

        _CreateModel();

        // The first move command measures its velocity from the spawn point, because
        // _OnActionUpdated uses m_targetPos as the previous target.
        m_targetPos = m_warriorData.m_kSpawnPoint;

        m_audio = m_root.AddComponent<AudioSource>();

        m_effectMachine = new EffectStateMachine();
        m_effectMachine.Init(m_warriorData, this, null);

        // The imposter group and this warrior drive the same effect machine instance.
        if (m_imposterUnits != null)
            m_imposterUnits.m_stateMachine = m_effectMachine;

        _InitFSM();

        IsInitialized = true;

        yield return null;
    }

    /// <summary>
    /// Maps the unit type to a resource name and chooses imposters or a prefab. The three imposter
    /// types break out of the switch to look up animation infos. The siege and wall types return
    /// true at once with no animation lookup. Unknown types return false and leave m_name null.
    /// </summary>
    private bool _Locate()
    {

        switch (m_warriorData.m_eMiliType)
        {
            case CCMiliType.CC_DllMT_GongBing:
                m_name = "gongbing";
                m_useImposters = true;
                break;
            case CCMiliType.CC_DllMT_QiangBing:
                m_name = "qiangbing";
                m_useImposters = true;
                break;
            case CCMiliType.CC_DllMT_QiBing:
                m_name = "qibing";
                m_useImposters = true;
                break;
            case CCMiliType.CC_DLLMT_Toushi:
                m_name = "toushiche_prefab";
                m_useImposters = false;
                return true;

            case CCMiliType.CC_DLLMT_Chongche:
                m_name = "chongche_prefab";
                m_useImposters = false;
                return true;
            case CCMiliType.CC_DLLMT_Yunti:
                m_name = "yunti_prefab";
                m_useImposters = false;
                return true;
            case CCMiliType.CC_DllMT_Wall:
                m_name = "chengqiang";
                m_useImposters = false;
                return true;
            default:
                return false;
        }

        // An empty lookup logs an error and returns false; nothing else on this path checks that
        // result.
        m_simpleAnimInfos = ImposterSystem.getInstance().FindAnimInfo(m_name);
        if (m_simpleAnimInfos == null)
        {
            Debug.LogError("can't find animations for " + m_name);
            return false;
        }

        return true;
    }

    /// <summary>
    /// The imposter path lets the group create its own root at the spawn point. The wall reuses the
    /// scene object "chengmen" and creates nothing. Other types load a prefab from "Guozhan/", put
    /// it under a new child of the shared "soldiers" container, place it at the spawn point, face
    /// it by side and start "idle2".
    /// </summary>
    private bool _CreateModel()
    {
        if (m_useImposters)
        {
            m_imposterUnits = new ImposterUnitGroup(m_name, m_warriorData.m_eSide, m_warriorData.m_eMiliType, m_warriorData.m_kSpawnPoint, m_warriorData.m_nZhanli);
            m_imposterUnits.m_animInfo = m_simpleAnimInfos;
            m_root = m_imposterUnits.m_root;
        }
        else
        {
            if (m_warriorData.m_eMiliType == CCMiliType.CC_DllMT_Wall)
            {
                m_root = GameObject.Find("chengmen");
                if (m_root == null)
                {
                    Debug.LogError("Can't find chengmen");
                    return false;
                }
                return true;
            }
            GameObject obj = ResourceMgr.LoadResources("Guozhan/" + m_name);
            if (obj == null)
            {
                Debug.LogError("Load Model Failed! " + m_name);
                return false;
            }
            // One "soldiers" container is shared by all prefab units; the first unit to arrive
            // creates it.
            GameObject parent = GameObject.Find("soldiers");
            if (parent == null)
            {
                parent = new GameObject("soldiers");
            }
            m_root = UnityTools.AddChild(parent);
            // Names the root after type and side so each unit can be told apart in the hierarchy.
            m_root.name = m_warriorData.m_eMiliType.ToString() + "_" + m_warriorData.m_eSide;
            obj.transform.parent = m_root.transform;
            Vector3 viewDir = Vector3.right;
            // Red units face -x and every other side faces +x; ClimbDown and Born repeat this same
            // rule when they reposition the model.
            if (m_warriorData.m_eSide == ESide.SIDE_Red)
            {
                viewDir = Vector3.left;
            }
            m_root.transform.position = m_warriorData.m_kSpawnPoint;
            // m_rot is stored because later move commands keep it whenever they carry no
            // horizontal direction.
            m_rot = MathUtils.LookDir(viewDir, true);
            m_root.transform.rotation = m_rot;
            PlayAnimation("idle2");
        }
        return true;
    }

    /// <summary>
    /// Registers idle, attack, move, die, climb-down and born states for every unit, and adds
    /// climb-up only for CC_DLLMT_QiangBing and CC_DLLMT_Yunti. Idle is the default state.
    /// </summary>
    private void _InitFSM()
    {
        // add state idle
        CCFSMStateIdle state = new CCFSMStateIdle(StateID.CC_SID_IDLE, this);
        m_kMachine.AddState(state);

        // add state attack
        CCFSMStateAttack stateAttack = new CCFSMStateAttack(StateID.CC_SID_ATTACK, this);
        m_kMachine.AddState(stateAttack);

        CCFSMStateMove stateMove = new CCFSMStateMove(StateID.CC_SID_MOVE, this);
        m_kMachine.AddState(stateMove);

        CCFSMStateDie stateDie = new CCFSMStateDie(StateID.CC_SID_DIE, this);
        m_kMachine.AddState(stateDie);

        CCFSMStateClimbDown climbDown = new CCFSMStateClimbDown(StateID.CC_SID_CLIMBDOWN, this);
        m_kMachine.AddState(climbDown);

        CCFSMStateBorn born = new CCFSMStateBorn(StateID.CC_SID_BORN, this);
        m_kMachine.AddState(born);

        if (m_warriorData.m_eMiliType == CCMiliType.CC_DLLMT_QiangBing || m_warriorData.m_eMiliType == CCMiliType.CC_DLLMT_Yunti)
        {
            CCFSMStateClimbUp climbUp = new CCFSMStateClimbUp(StateID.CC_SID_CLIMBUP, this);
            m_kMachine.AddState(climbUp);
        }
        m_kMachine.SetDefaultState(state);
    }

    /// <summary>
    /// Does nothing until m_root exists. The state machine updates first. The imposter group is
    /// then updated with the current enemy's group, which is refreshed each frame because
    /// BeginFight can change m_enemy. Prefab units are moved by hand instead.
    /// </summary>
    public void Update(float dTime)
    {
        if (m_root == null)
        {
            return;
        }
        m_kMachine.UpdateMachine(dTime);
        if (m_imposterUnits != null)
        {
            m_imposterUnits.Update(dTime);
            if (m_enemy != null)
            {
                m_imposterUnits.m_enemy = m_enemy.GetUnitGroup();
            }
        }
        else
        {
            _UpdateMoveRot(dTime);
        }

        if (m_effectMachine != null)
        {
            // This state is only set after PlayAnimation("attack1") on a Toushi unit. Early in the
            // clip (normalizedTime below 0.1) the launch sound plays once, and the flag stops it
            // repeating every frame. Between 0.12 and 0.3 the effect is triggered on each frame
            // and the flag is cleared so the next launch can sound again.
            if (m_toushiAttackState != null)
            {
                // 播放音效
                if (m_toushiAttackState.normalizedTime < 0.1f && m_toushiAudioPlayed == false)
                {
                    if (m_audio != null)
                    {
                        m_audio.clip = Resources.Load("CupCountry/effect/CatapultInField01") as AudioClip;
                        m_audio.loop = false;
                        m_audio.Play();
                    }
                    m_toushiAudioPlayed = true;
                }
                if (m_toushiAttackState.normalizedTime > 0.12f && m_toushiAttackState.normalizedTime < 0.3f)
                {
                    m_effectMachine.TriggerStart();
                    m_toushiAudioPlayed = false;
                }
            }
            m_effectMachine.Update(dTime);
        }
        _SyncSoundWithAnimation();
    }

    /// <summary>
    /// Uses only the fractional part of normalizedTime so that every loop of the clip is treated
    /// the same: 2.55 becomes 0.55, which lies inside the 0.5 to 0.6 window. Play is called on each
    /// frame inside that window. The siege clip is loaded only when no clip is assigned; otherwise
    /// the assigned clip is replayed.
    /// </summary>
    private void _SyncSoundWithAnimation()
    {
        if (m_chongcheAttackState != null)
        {
            float t = (m_chongcheAttackState.normalizedTime - Mathf.FloorToInt(m_chongcheAttackState.normalizedTime));
            if (t > 0.5f && t < 0.6f)
            {
                if (m_audio.clip == null)
                {
                    m_audio.clip = Resources.Load("Cupcountry/effect/SiegeVehiclesInField") as AudioClip;
                    m_audio.loop = false;
                }
                m_audio.Play();
            }
        }
    }

    /// <summary>
    /// Clears both cached attack states first, so the timing hooks in Update stop unless the new
    /// animation is "attack1" on a Toushi or Chongche unit. Only non-imposter units are animated
    /// here, using the first Animation found under each direct child of the root.
    /// </summary>
    public void PlayAnimation(string animName)
    {
        m_toushiAttackState = null;
        m_chongcheAttackState = null;
        if (m_useImposters == false)
        {
            int child = m_root.transform.childCount;
            for (int i = 0; i < child; ++i)
            {
                Transform t = m_root.transform.GetChild(i);
                Animation anim = t.gameObject.GetComponentInChildren<Animation>();
                if (anim != null)
                {

                    anim.Play(animName);
                    if (m_warriorData.m_eMiliType == CCMiliType.CC_DLLMT_Toushi && animName == "attack1")
                    {
                        m_toushiAttackState = anim[animName];
                    }
                    if (m_warriorData.m_eMiliType == CCMiliType.CC_DLLMT_Chongche && animName == "attack1")
                    {
                        m_chongcheAttackState = anim[animName];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves prefab units along x and z only, leaving y unchanged; for example m_vel.x = 20 with
    /// fDelta = 0.05 moves the root 1 unit along x.
    /// </summary>
    public void _UpdateMoveRot(float fDelta)
    {
        if (m_imposterUnits != null)
        {
            return;
        }
        Vector3 deltaPos = new Vector3(m_vel.x * fDelta, 0, m_vel.z * fDelta);
        m_root.transform.position += deltaPos;
    }

    public CCTroopStateType GetCurrentAction()
    {
        return m_currentAction;
    }

    public bool IsDead()
    {
        if (m_currentAction == CCTroopStateType.CC_ACT_DEAD)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// m_actionParam4 holds the remaining attack rounds, which DecreaseFightingRound counts down;
    /// at zero or below the unit is no longer fighting even while the action is still attack.
    /// </summary>
    public bool IsFighting()
    {
        if (m_currentAction == CCTroopStateType.CC_ACT_ATTACK && m_actionParam4 > 0)
        {
            return true;
        }
        return false;
    }

    public void DecreaseFightingRound()
    {
        m_actionParam4--;
    }

    /// <summary>
    /// The climb-up action uses m_actionParam3 as its remaining-round counter in the same way.
    /// </summary>
    public bool IsClimbingUp()
    {
        if (m_currentAction == CCTroopStateType.CC_ACT_CLIMB_UP && m_actionParam3 > 0)
        {
            return true;
        }
        return false;
    }

    public void DecreaseClimbingRound()
    {
        m_actionParam3--;
    }

    /// <summary>
    /// A fight restarts when the action type changes, or when a repeated attack names a different
    /// enemy index in param1. _OnActionUpdated runs on every call, even for an unchanged action, so
    /// each repeated attack command applies its damage again and each move command sets a new
    /// target.
    /// </summary>
    public void SetCurrentAction(CCTroopStateType action, int index, int param1 = 0, int param2 = 0, int param3 = 0, int param4 = 0)
    {
        bool needBegin = false;
        if (action != m_currentAction)
        {
            m_currentAction = action;
            needBegin = true;
        }
        else if (action == CCTroopStateType.CC_ACT_ATTACK)
        {
            if (m_actionParam1 != param1)
            {
                needBegin = true;
            }
        }

        // The parameters are stored before BeginFight because BeginFight reads the enemy index
        // from m_actionParam1.
        m_actionParam1 = param1;
        m_actionParam2 = param2;
        m_actionParam3 = param3;
        m_actionParam4 = param4;
        m_index = index;
        if (needBegin)
        {
            BeginFight();
        }
        _OnActionUpdated();
    }

    /// <summary>
    /// The threshold of 15.9 lies just below the 17.9 height that Born and move commands use for
    /// units on the wall.
    /// </summary>
    private bool _IsOnWall()
    {
        if (m_imposterUnits == null)
        {
            if (m_root.transform.position.y > 15.9f)
            {
                return true;
            }
            return false;
        }
        else
        {
            if (m_imposterUnits.m_location.y > 15.9f)
                return true;
            return false;
        }
    }

    private void _OnActionUpdated()
    {
        switch (m_currentAction)
        {
            case CCTroopStateType.CC_ACT_IDLE:
            case CCTroopStateType.CC_ACT_DEAD:
            case CCTroopStateType.CC_ACT_BORN:
            case CCTroopStateType.CC_ACT_FINISH:
                m_vel = Vector3.zero;
                break;
            // The damage in m_actionParam2 is applied to the enemy at once and kept in
            // m_lastDamage for OnBulletHit. Chongche has no projectile, so it broadcasts its hit
            // here, at its own position, using the same campType rule.
            case CCTroopStateType.CC_ACT_ATTACK:
                m_vel = Vector3.zero;
                if (m_enemy != null)
                {
                    m_lastDamage = m_actionParam2;
                    m_enemy.SetDamage(m_actionParam2);
                }
                if (m_warriorData.m_eMiliType == CCMiliType.CC_DLLMT_Chongche)
                {
                    int campType = 1;
                    if (m_root.transform.position.z < 0)
                        campType = 1;
                    else
                        campType = 2;
                    MessageHelper.Broadcast(MessageName.MN_CC_BulletHit, campType, m_actionParam2, m_root.transform.position);
                }
                // Restarting "attack1" on each Toushi attack command also caches the animation
                // state again, which the launch timing in Update needs.
                if (m_warriorData.m_eMiliType == CCMiliType.CC_DLLMT_Toushi)
                {
                    PlayAnimation("attack1");
                }
                _SetEffectSrcDst();
                break;
            // m_actionParam1 and m_actionParam2 are x and z in hundredths, so 1250 and -300 give
            // (12.5, y, -3). Velocity is the displacement divided by 0.15, so each leg is covered
            // in 0.15 seconds: from (10, y, 0) the x and z velocity is (16.67, -20). y is 2 when
            // S_IS_CITYWALL is false and 0 otherwise, but 17.9 while the unit is on the wall.
            case CCTroopStateType.CC_ACT_MOVE:
                {
                    Vector3 oldTarget = m_targetPos;
                    float y = 0f;
                    if (!CupCountryConfig.S_IS_CITYWALL)
                    {
                        y = 2f;
                    }
                    if (_IsOnWall())
                        y = 17.9f;
                    m_targetPos = new Vector3((float)(m_actionParam1) / 100f, y, (float)(m_actionParam2) / 100f);
                    Vector3 vel = (m_targetPos - oldTarget) / 0.15f;
                    m_vel = vel;
                    Vector3 lookDir = Vector3.zero;
                    lookDir.x = m_vel.x;
                    lookDir.z = m_vel.z;
                    lookDir.Normalize();
                    // Normalising a zero vector leaves it zero, so a command with no horizontal
                    // movement keeps the previous facing.
                    if (lookDir.magnitude > 0.01)
                    {
                        Quaternion dstRot = new Quaternion();
                        dstRot.SetLookRotation(lookDir);
                        m_rot = dstRot;
                    }
                    if (m_imposterUnits != null)
                    {
                        m_imposterUnits.m_vel = m_vel;
                        m_imposterUnits.m_rot = m_rot;
                        m_imposterUnits.m_target = m_targetPos;
                        m_imposterUnits.ResetVel();
                    }
                    else
                    {
                        // Prefab units snap to the previous target before the new leg starts, so
                        // any drift from integrating velocity is dropped on each command.
                        m_root.transform.position = oldTarget;
                    }
                    // The effect machine is reattached to the root, since BeginFight may have
                    // attached a Toushi effect to its weapon bone.
                    if (m_effectMachine != null)
                        m_effectMachine.AttachTo(m_root.transform);
                    break;
                }
            case CCTroopStateType.CC_ACT_CLIMB_UP:
                break;
            case CCTroopStateType.CC_ACT_CLIMB_DOWN:
                break;
            case CCTroopStateType.CC_ACT_ENERGY_ATTACK:
                break;
            // Actions that have no case here, such as CC_ACT_FINISH being listed above, fall to
            // this branch and are logged.
            default:
                Debug.LogError("Invalid Action Type " + m_currentAction);
                break;
        }
    }

    /// <summary>
    /// Gives the effect machine its own root, an impact point and the enemy's bounds. Against a
    /// climbing enemy the point drops to y = 0 and the bounds shrink to a band from y 0 to 2.
    /// </summary>
    private void _SetEffectSrcDst()
    {
        if (m_effectMachine != null && m_enemy != null)
        {
            Vector3 srcPos = m_enemy.GetWarriorPosition();
            Bounds bounds = m_enemy.GetWorldBound();
            {
                if (m_enemy.GetCurrentAction() == CCTroopStateType.CC_ACT_CLIMB_UP)
                {
                    srcPos.y = 0;

                    Vector3 minPos = bounds.min;
                    minPos.y = 0;
                    Vector3 maxPos = bounds.max;
                    maxPos.y = 2;
                    bounds.SetMinMax(minPos, maxPos);
                }

                // For Toushi, the point gets a random x offset between -20 and 10 around the enemy
                // and takes the unit's own z. Inside the z band from -24 to 24 the limit is 5.5:
                // enemy x = 3 with offset +8 gives x = 11 at height 0, while offset -1 gives x =
                // 2, which is raised to 5 at height 12.9. Outside that band the limit is 0.5.
                if (m_warriorData.m_eMiliType == CCMiliType.CC_DLLMT_Toushi)
                {
                    float offsetX = Random.Range(-20f, 10f);
                    float tgtX = srcPos.x + offsetX;
                    float tgtH = 12.9f;
                    float tgtZ = m_root.transform.position.z;
                    if (m_root.transform.position.z > -24f && m_root.transform.position.z < 24f)
                    {
                        if (tgtX > 5.5f)
                        {
                            tgtH = 0f;
                        }
                        else
                        {
                            tgtX = 5f;
                        }
                    }
                    else
                    {
                        if (tgtX > 0.5f)
                        {
                            tgtH = 0f;
                        }
                        else
                        {
                            tgtX = 0.5f;
                        }
                    }
                    srcPos = new Vector3(tgtX, tgtH, tgtZ);
                }
                m_effectMachine.SetSrcDst(m_root.transform, srcPos, bounds);
            }
        }
    }

    /// <summary>
    /// Does nothing outside the attack action. (side + 1) % 2 turns side value 0 into 1 and 1 into
    /// 0. The enemy is then looked up by index in m_actionParam1.
    /// </summary>
    public void BeginFight()
    {
        if (m_currentAction != CCTroopStateType.CC_ACT_ATTACK)
        {
            return;
        }
        ESide enemySide = (ESide)(((int)m_warriorData.m_eSide + 1) % 2);
        m_enemy = Singleton<CupCountryInstance>.Instance().BattleField.GetWarriorByIndex(enemySide, m_actionParam1);
        if (m_enemy == null)
        {
            Debug.LogError("Enemy Index error" + m_actionParam1);
            return;
        }
        // Melee types loop a fighting sound and GongBing loops an archery sound; every other type
        // stops whatever was playing.
        if (m_audio != null)
        {
            if (m_warriorData.m_eMiliType == CCMiliType.CC_DllMT_QiBing || m_warriorData.m_eMiliType == CCMiliType.CC_DLLMT_QiangBing)
            {
                m_audio.clip = Resources.Load("Cupcountry/effect/GQFighting") as AudioClip;
                m_audio.loop = true;
                m_audio.Play();
            }
            else if (m_warriorData.m_eMiliType == CCMiliType.CC_DllMT_GongBing)
            {
                m_audio.clip = Resources.Load("Cupcountry/effect/Archery") as AudioClip;
                m_audio.loop = true;
                m_audio.Play();
            }
            else
            {
                m_audio.Stop();
            }
        }
        // The imposter group targets the centre of the enemy's bounds and turns on the horizontal
        // plane only; when the direction is almost vertical, the previous facing is kept.
        if (m_imposterUnits != null)
        {
            m_imposterUnits.m_target = m_enemy.GetWorldBound().center;
            m_imposterUnits.m_enemy = m_enemy.GetUnitGroup();
            // rotate
            Vector3 lookDir = (m_imposterUnits.m_target - m_imposterUnits.m_location).normalized;
            {
                Vector3 tmpDir = Vector3.zero;
                tmpDir.x = lookDir.x;
                tmpDir.z = lookDir.z;
                tmpDir.Normalize();
                if (tmpDir.magnitude > 0.01)
                {
                    Quaternion dstRot = new Quaternion();
                    dstRot.SetLookRotation(tmpDir);
                    m_imposterUnits.m_rot = dstRot;
                }
            }
        }
        // The Toushi effect follows its weapon bone while it attacks, until a move command
        // reattaches it to the root.
        if (m_warriorData.m_eMiliType == CCMiliType.CC_DLLMT_Toushi)
        {
            Transform trans = _FindHelperPoint("root/bone00/ds_weapon_l");
            m_effectMachine.AttachTo(trans);
        }
    }

    /// <summary>
    /// Broadcasts the raw damage first, then lowers m_nBingli and clamps it at 0. The ratio is
    /// damage over the born count, added up in m_deathRatio: born 1000 and damage 250 adds 0.25.
    /// The division is done in float, so a zero born count gives an infinite or NaN ratio instead
    /// of an exception.
    /// </summary>
    public void SetDamage(int damage)
    {
        MessageHelper.Broadcast(MessageName.MN_CC_TroopDamage, (int)m_warriorData.m_eSide, m_index, damage);
        m_warriorData.m_nBingli -= damage;
        if(m_warriorData.m_nBingli <= 0)
        {
            m_warriorData.m_nBingli = 0;
        }

        float deathRatio = damage / (float)m_warriorData.m_nBornBingli;
        m_deathRatio += deathRatio;
        // Wall damage stages are checked from the highest down. Above 0.75 and above 0.5, the
        // first hit in a band plays hitN with a sound and an effect, the next hit plays the
        // following idle pose, and later hits do nothing. The 0.2 to 0.4 bands only fire the
        // effect once each. For example, born 1000 with hits of 120 gives 0.12 (hit1), then 0.24,
        // 0.36 and 0.48, which each fire one effect.
        if (m_warriorData.m_eMiliType == CCMiliType.CC_DllMT_Wall)
        {
            if (m_deathRatio > 0.98f)
            {
                if (m_lastDamageAnim != "die")
                {
                    m_lastDamageAnim = "die";
                    PlayAnimation(m_lastDamageAnim);
                    if (m_audio != null)
                    {
                        m_audio.clip = Resources.Load("Cupcountry/effect/Broken03") as AudioClip;
                        m_audio.loop = false;
                        m_audio.Play();
                    }
                    if (m_effectMachine != null)
                    {
                        m_effectMachine.OnTriggerState(EffectStateID.ES_Broken_Lv1);
                    }
                }
                // Once above 0.98 the wall returns early on every later hit; the "die" animation
                // and its effect play only the first time.
                return;
            }
            if (m_deathRatio > 0.75f)
            {
                if (m_lastDamageAnim == "hit3")
                {
                    m_lastDamageAnim = "idle4";
                    PlayAnimation(m_lastDamageAnim);
                }
                else if (m_lastDamageAnim != "idle4")
                {
                    m_lastDamageAnim = "hit3";
                    PlayAnimation(m_lastDamageAnim);
                    if (m_audio != null)
                    {
                        m_audio.clip = Resources.Load("Cupcountry/effect/Broken02") as AudioClip;
                        m_audio.loop = false;
                        m_audio.Play();
                    }
                    if (m_effectMachine != null)
                    {
                        m_effectMachine.OnTriggerState(EffectStateID.ES_Broken_Lv1);
                    }
                }
                return;
            }
            if (m_deathRatio > 0.5f)
            {
                if (m_lastDamageAnim == "hit2")
                {
                    m_lastDamageAnim = "idle3";
                    PlayAnimation(m_lastDamageAnim);
                }
                else if (m_lastDamageAnim != "idle3")
                {
                    m_lastDamageAnim = "hit2";
                    PlayAnimation(m_lastDamageAnim);
                    if (m_audio != null)
                    {
                        m_audio.clip = Resources.Load("Cupcountry/effect/Broken02") as AudioClip;
                        m_audio.loop = false;
                        m_audio.Play();
                    }
                    if (m_effectMachine != null)
                    {
                        m_effectMachine.OnTriggerState(EffectStateID.ES_Broken_Lv1);
                    }
                }
                return;
            }

            if (m_deathRatio > 0.4f)
            {
                // m_lastRatio records the highest small band already shown, so each of the 0.2,
                // 0.3 and 0.4 effects fires at most once while the ratio rises.
                if (m_lastRatio < 0.31f)
                {
                    m_lastRatio = 0.4f;
                    if (m_effectMachine != null)
                    {
                        m_effectMachine.OnTriggerState(EffectStateID.ES_Broken_Lv1);
                    }
                }
            }
            else if (m_deathRatio > 0.3f)
            {
                if (m_lastRatio < 0.21f)
                {
                    m_lastRatio = 0.3f;
                    if (m_effectMachine != null)
                    {
                        m_effectMachine.OnTriggerState(EffectStateID.ES_Broken_Lv1);
                    }
                }
            }
            else if (m_deathRatio > 0.2f)
            {
                if (m_lastRatio < 0.11f)
                {
                    m_lastRatio = 0.2f;
                    if (m_effectMachine != null)
                    {
                        m_effectMachine.OnTriggerState(EffectStateID.ES_Broken_Lv1);
                    }
                }
            }
            else if (m_deathRatio > 0.1f)
            {
                m_lastRatio = 0.1f;
                if (m_lastDamageAnim == "hit1")
                {
                    m_lastDamageAnim = "idle2";
                    PlayAnimation(m_lastDamageAnim);
                }
                else if (m_lastDamageAnim != "idle2")
                {
                    m_lastDamageAnim = "hit1";
                    if (m_audio != null)
                    {
                        m_audio.clip = Resources.Load("Cupcountry/effect/Broken01") as AudioClip;
                        m_audio.loop = false;
                        m_audio.Play();
                    }
                    PlayAnimation(m_lastDamageAnim);
                    if (m_effectMachine != null)
                    {
                        m_effectMachine.OnTriggerState(EffectStateID.ES_Broken_Lv1);
                    }
                }
            }
        }
        // The imposter group gets the ratio of this hit only, not the running total.
        if (m_imposterUnits != null)
        {
            m_imposterUnits.SetDamage(deathRatio);
        }
    }

    /// <summary>
    /// Maps each troop action to an imposter group state, defaulting to idle. Units without
    /// imposters trigger matching effect states instead. Afterwards the group recalculates its
    /// bounds, and the effect targets are refreshed for all units.
    /// </summary>
    public void OnEnterState(CCTroopStateType state)
    {
        ImposterGroupStateID newState = ImposterGroupStateID.ISG_State_Idle;
        switch (state)
        {
            case CCTroopStateType.CC_ACT_BORN:
                newState = ImposterGroupStateID.ISG_State_Idle;
                break;
            case CCTroopStateType.CC_ACT_IDLE:
                newState = ImposterGroupStateID.ISG_State_Idle;
                if (m_imposterUnits == null)
                {
                    if (m_effectMachine != null)
                        m_effectMachine.OnTriggerState(EffectStateID.ES_Idle);
                }
                break;
            case CCTroopStateType.CC_ACT_CLIMB_DOWN:
                newState = ImposterGroupStateID.ISG_State_Idle;
                if (m_imposterUnits == null)
                {
                    if (m_effectMachine != null)
                        m_effectMachine.OnTriggerState(EffectStateID.ES_ClimbDown);
                }
                break;
            case CCTroopStateType.CC_ACT_MOVE:
                newState = ImposterGroupStateID.ISG_State_Move;
                if (m_imposterUnits == null)
                {
                    if (m_effectMachine != null)
                        m_effectMachine.OnTriggerState(EffectStateID.ES_Move);
                }
                if (m_audio != null)
                {
                    m_audio.Stop();
                    // Relies on enum order: types at or below CC_DLLMT_QiangBing use the troop
                    // clip, and all later types use the machine clip.
                    if (m_warriorData.m_eMiliType <= CCMiliType.CC_DLLMT_QiangBing)
                        m_audio.clip = Resources.Load("Cupcountry/effect/TroopsMove") as AudioClip;
                    else
                        m_audio.clip = Resources.Load("Cupcountry/effect/MachineMove") as AudioClip;
                    m_audio.loop = true;
                    // The random start delay of 0 to 2 seconds spreads out the move sounds of
                    // units that start moving together.
                    m_audio.PlayDelayed(Random.Range(0f, 2f));
                }
                break;
            case CCTroopStateType.CC_ACT_ATTACK:
                newState = ImposterGroupStateID.ISG_State_Attack;
                if (m_imposterUnits == null)
                {
                    if (m_effectMachine != null)
                        m_effectMachine.OnTriggerState(EffectStateID.ES_Long_Dist_Attack);
                }
                break;
            case CCTroopStateType.CC_ACT_DEAD:
                newState = ImposterGroupStateID.ISG_State_Die;
                if (m_imposterUnits == null)
                {
                    if (m_effectMachine != null)
                    {
                        m_effectMachine.OnTriggerState(EffectStateID.ES_Die);
                        // For non-imposter units the effect machine is finished after its die
                        // effect is triggered.
                        m_effectMachine.Fini();
                    }
                }

                if (m_audio != null)
                {
                    if (m_warriorData.m_eMiliType <= CCMiliType.CC_DLLMT_QiangBing)
                    {
                        m_audio.clip = Resources.Load("Cupcountry/effect/Kill") as AudioClip;
                        m_audio.loop = false;
                        m_audio.Play();
                    }
                    else
                    {
                        m_audio.Stop();
                    }
                }
                break;
            case CCTroopStateType.CC_ACT_CLIMB_UP:
                // Only CC_DLLMT_QiangBing groups switch to the climb-up state; any other climbing
                // unit leaves the group state at idle.
                if (m_warriorData.m_eMiliType == CCMiliType.CC_DLLMT_QiangBing)
                {
                    newState = ImposterGroupStateID.ISG_State_ClimbUp;
                }
                if (m_imposterUnits == null)
                {
                    if (m_effectMachine != null)
                        m_effectMachine.OnTriggerState(EffectStateID.ES_ClimbUp);
                }
                break;
        }

        if (m_imposterUnits != null)
        {
            m_imposterUnits.m_state = newState;
            m_imposterUnits.CalBounds();
        }

        _SetEffectSrcDst();
    }

    /// <summary>
    /// Unlike move commands, m_actionParam2 and m_actionParam3 are used here as x and z directly,
    /// not in hundredths. A door is opened when z is beyond ±110 or inside (-24, 24).
    /// </summary>
    public void ClimbDown()
    {
        Vector3 location = new Vector3(m_actionParam2, 0f, m_actionParam3);
        if (location.z < -110f || location.z > 110f || (location.z > -24f && location.z < 24f))
        {
            Singleton<CupCountryInstance>.Instance().BattleField.OpenDoor(location, true);
        }
        m_targetPos = location;
        if (m_useImposters)
        {
            m_imposterUnits.ClimbDowm(location);
        }
        else
        {
            Vector3 viewDir = Vector3.right;
            if (m_warriorData.m_eSide == ESide.SIDE_Red)
            {
                viewDir = Vector3.left;
            }
            m_root.transform.position = location;
            m_root.transform.rotation = MathUtils.LookDir(viewDir, true);
        }
    }

    /// <summary>
    /// m_actionParam1 is the new count, m_actionParam2 the maximum, and m_actionParam3 and
    /// m_actionParam4 are x and z. Spawns go on the wall top at 17.9 unless z falls in a door zone:
    /// z = 10 lies inside (-24, 24), so y becomes 0 and the door opens. The damage stage state is
    /// reset so wall stages can replay.
    /// </summary>
    public void Born()
    {
        Vector3 location = new Vector3(m_actionParam3, 17.9f, m_actionParam4);
        if (location.z < -110f || location.z > 110f || (location.z > -24f && location.z < 24f))
        {
            location.y = 0;
            Singleton<CupCountryInstance>.Instance().BattleField.OpenDoor(location, true);
        }

        m_warriorData.m_nBingli = m_actionParam1;
        m_warriorData.m_nBornBingli = m_actionParam1;
        m_warriorData.m_nMaxBingli = m_actionParam2;
        m_warriorData.m_kSpawnPoint = location;
        m_targetPos = location;
        m_deathRatio = 0f;
        m_lastDamageAnim = string.Empty;

        Hide(false);


        if (m_useImposters)
        {
            m_imposterUnits.Reborn(location);
        }
        else
        {
            Vector3 viewDir = Vector3.right;
            if (m_warriorData.m_eSide == ESide.SIDE_Red)
            {
                viewDir = Vector3.left;
            }
            m_root.transform.position = location;
            m_root.transform.rotation = MathUtils.LookDir(viewDir, true);
        }
    }

    /// <summary>
    /// The wall is never hidden. With hideAll the effect machine is stopped or restarted, the
    /// attack animation is paused, and the group's m_hidingAll flag is set. Without it, every
    /// imposter unit's m_isDead flag is set to the hide state. The root is deactivated in both
    /// cases.
    /// </summary>
    public void Hide(bool hideState, bool hideAll = false)
    {
        if (m_warriorData.m_eMiliType == CCMiliType.CC_DllMT_Wall)
        {
            // 城墙一直是开着的
            return;
        }
        if (m_effectMachine != null)
        {
            if (hideAll)
            {
                if (hideState)
                    m_effectMachine.Finish();
                else
                    m_effectMachine.Start();
            }
        }
        m_root.SetActive(!hideState);
        if (hideAll && m_currentAction == CCTroopStateType.CC_ACT_ATTACK)
        {
            UnityTools.PauseAnimation(m_root, "attack1", hideState);
        }
        if (m_useImposters && m_imposterUnits != null)
        {
            if (m_imposterUnits.m_units != null)
            {
                if (hideAll)
                {
                    m_imposterUnits.m_hidingAll = hideState;
                }
                else
                {
                    for (int it = 0, imax = m_imposterUnits.m_units.Length; it < imax; ++it)
                    {
                        m_imposterUnits.m_units[it].m_isDead = hideState;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Yunti only plays its ladder sound. CC_DLLMT_QiangBing expects its ladder at the next index
    /// in its own list and aims the group at that ladder's bone.
    /// </summary>
    public void BeginClimb()
    {
        if(m_warriorData.m_eMiliType == CCMiliType.CC_DLLMT_Yunti && m_audio != null)
        {
            m_audio.clip = Resources.Load("Cupcountry/effect/AerialLadderInField") as AudioClip;
            m_audio.loop = false;
            m_audio.Play();
        }
        if (m_warriorData.m_eMiliType != CCMiliType.CC_DLLMT_QiangBing)
        {
            return;
        }
        CupCountryBattleWarrior warriorYunti = m_military.GetWarriorByIndex(m_index + 1); // 攀云梯的兵肯定紧挨着云梯车
        if (warriorYunti == null)
        {
            Debug.LogError("Can't find Yunti for Qiangbing");
            return;
        }
        Transform tmp = warriorYunti._FindHelperPoint("root/bone05");
        if (tmp == null)
        {
            Debug.LogError("Can't find Help point in Yunti gameobject");
            return;
        }

        if (m_imposterUnits != null)
        {
            // The target is the ladder bone projected to the ground and moved 1.5 back along z.
            // The wall-top point (x, 17.9, z) is built from m_actionParam2 and m_actionParam3 for
            // the climb.
            Vector3 location = tmp.position;
            location.y = 0;
            location.z = location.z - 1.5f;
            m_imposterUnits.m_target = location;

            m_imposterUnits.m_param1 = m_actionParam1;
            m_imposterUnits.m_vecParam1 = new Vector3(m_actionParam2, 17.9f, m_actionParam3);
        }
    }

    /// <summary>
    /// Searches by path under the root's first child, which for prefab units is the loaded model.
    /// </summary>
    private Transform _FindHelperPoint(string name)
    {
        Transform trans = m_root.transform.GetChild(0);
        if (trans == null)
        {
            return null;
        }
        return trans.FindChild(name);
    }

    private void _OnPlayAudio()
    {

    }

    /// <summary>
    /// Drops the audio source reference after clearing its clip; the audio code that checks m_audio
    /// for null then does nothing.
    /// </summary>
    public void OnFinish()
    {
        if (m_audio != null)
        {
            m_audio.clip = null;
        }
        m_audio = null;
    }



    /// <summary>
    /// Runtime copy of the descriptor; m_nBingli falls with damage and is replaced on Born.
    /// </summary>
    private CCWarriorData m_warriorData;
    /// <summary>
    /// Own side's unit list, used to find the ladder partner by index.
    /// </summary>
    private CupCountryWarriorList m_military;
    private CCTroopStateType m_currentAction;
    private EffectStateMachine m_effectMachine;
    private int m_index; // index in battlefield
    /// <summary>
    /// The meaning of the four parameters depends on the action: attack uses enemy index, damage,
    /// -, rounds; move uses x and z in hundredths; climb and born use counts and positions.
    /// </summary>
    private int m_actionParam1;
    private int m_actionParam2;
    private int m_actionParam3;
    private int m_actionParam4;
    /// <summary>
    /// Set by BeginFight; it keeps pointing at the last enemy after the attack ends.
    /// </summary>
    private CupCountryBattleWarrior m_enemy;
    /// <summary>
    /// The group's root for imposter units, a new container for prefab units, or the existing scene
    /// object for the wall.
    /// </summary>
    private GameObject m_root;
    private string m_name;
    private bool m_useImposters;
    private ImposterUnitGroup m_imposterUnits;
    /// <summary>
    /// Filled only for the imposter types.
    /// </summary>
    private Dictionary<string, float> m_simpleAnimInfos;
    /// <summary>
    /// Damage waiting to be reported by OnBulletHit; zero means nothing is pending.
    /// </summary>
    private int m_lastDamage = 0;
    /// <summary>
    /// Running total of loss ratios since the last Born.
    /// </summary>
    private float m_deathRatio;
    /// <summary>
    /// Last wall damage animation played, so each stage plays at most once.
    /// </summary>
    private string m_lastDamageAnim = string.Empty;
    /// <summary>
    /// Highest small wall band already shown, from 0.1 to 0.4.
    /// </summary>
    private float m_lastRatio;
    /// <summary>
    /// Previous move target; the next move measures its velocity from here.
    /// </summary>
    private Vector3 m_targetPos;
    private Vector3 m_vel; // speed
    private Quaternion m_rot;
    /// <summary>
    /// Non-null only while a Toushi "attack1" is the last animation played.
    /// </summary>
    private AnimationState m_toushiAttackState;
    /// <summary>
    /// Non-null only while a Chongche "attack1" is the last animation played.
    /// </summary>
    private AnimationState m_chongcheAttackState;
    /// <summary>
    /// Stops the Toushi launch sound from repeating within one cycle of the clip.
    /// </summary>
    private bool m_toushiAudioPlayed;
    private AudioSource m_audio;
}
