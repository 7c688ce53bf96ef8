/*
 * Drives one guild-battle soldier's model from the battle data that
 * Singleton<SYSGuildAndGlobleInterface> holds for its ID. Update looks that data up and then picks
 * one of three paths: the win pose, the death animation, or a handler for the current state
 * (running a path, fighting on the field or at a city gate, conquering a city, standing by).
 * m_iState records the last state the model was set up for, so a handler does its one-time
 * placement only when the data's state differs, and otherwise only animates. Handlers write the
 * model's position back into the data's m_v3Position, which other soldiers read as their target's
 * position.
 */
using UnityEngine;
/// <summary>
/// These codes are compared with the data's m_iState. Update also compares that field with
/// GuildWarriorState values, so both sets share one integer.
/// </summary>
enum WarrirorState
{ 
    WS_RUN = 0,
    WS_ATTACK = 1,
    WS_STAY = 2,
};
public class GuildBattleWarrior 
{
    public GameObject m_GameObject;
    public Animation m_Animation;
    public Vector3 m_kTargetPos = new Vector3(0f, 0f, 0f);
	public bool m_bDead;
	public float m_fDetaching;
    public Vector3 m_kPos = new Vector3(0f, 0f, 0f);
    public int m_iID;
    public EGuildType m_eGroup = EGuildType.EGT_COUNT;
    /// <summary>
    /// Last data state this model was set up for; handlers compare it with the data's state to run
    /// their entry steps once.
    /// </summary>
    public int m_iState;

    /// <summary>
    /// Server time, cast to whole seconds, after which RandomAttack may start the next swing.
    /// Setting it to 0 lets the next call swing at once, as long as server time is positive.
    /// </summary>
    public int m_iTime;
    public FakeShadow m_tFakeShadow = null;
    public GameObject m_kFx;
    public Transform m_transform;
    public Bounds m_bounds;

    /// <summary>
    /// Set from the data's source building whenever a path is found. While it is 0, the field and
    /// conquest handlers snap the model into place instead of walking it.
    /// </summary>
    public int m_iFromCity;
    /// <summary>
    /// Sub-step of city fighting: Find while walking to the fight spot, Attack once there.
    /// </summary>
    public EGuildWarriorSubStateType m_ePrepare;
    public int m_iLevel;
    
    public void Destroy()
    {
        m_GameObject = null;
        m_Animation = null;
    }
    /// <summary>
    /// Moves the model, keeps m_kPos in step, and passes the new position to the level's name info.
    /// </summary>
    public void SetPos(Vector3 Pos)
    {
        m_GameObject.transform.position = Pos;
        m_kPos = Pos;

        if (GuildBattleLevel.m_kLevelGo != null)
        {
            GuildBattleLevel.m_kLevelGo.SetWarrorNameInfo((uint)m_iID, m_GameObject.activeSelf, m_GameObject.transform.position);
        }
    }
    public void SetTargetPos(Vector3 Pos)
    {
		
        Pos.y = m_GameObject.transform.position.y;
        m_kTargetPos = Pos;

        Vector3 Dir = m_kTargetPos - m_GameObject.transform.position;
        // Targets closer than 0.2 units leave the facing unchanged, since a very short direction
        // would turn the model erratically.
        if (Dir.magnitude > 0.2f)
        {
            Quaternion Qua = Quaternion.FromToRotation(Vector3.forward, Dir);
			Vector3 kRotate = Qua.eulerAngles;

            // Any roll is stripped so the model stays upright.
            if (kRotate.z != 0f)
            {
                kRotate.z = 0f;
                Qua = Quaternion.Euler(kRotate);
            }

			m_GameObject.transform.localRotation = Qua;
        }
	}

    public void Update()
    {
        T_BattleWarriorData data = Singleton<SYSGuildAndGlobleInterface>.Instance().GetWarriorData(m_iID);
        if (data == null)
        {
            return;
        }

        // When a guild has won (a non-zero ID), its soldiers only play the win pose; soldiers of
        // other guilds carry on below.
        if (0 != Singleton<SYSGuildAndGlobleInterface>.Instance().GetIDWin())
        {
            if (Singleton<SYSGuildAndGlobleInterface>.Instance().GetIDWin() == data.m_iGuildID)
            {
                _UpdateWin();
                return;
            }
        }

        if (data.m_bDead)
        {
            _UpdateDead();
            return;
        }

        if (data.m_iState == (int)WarrirorState.WS_RUN)
        {
            _UpdateMove(data);
        }
        else if (data.m_iState == (int)WarrirorState.WS_ATTACK)
        {
            // 战斗
            if (data.m_iFromBuilding == data.m_iToBuilding)
            {
                // 城门口小兵打成了一团
                _UpdateBattleCity(data);
            }
            else
            {
                _UpdateBattleField(data);
            }
        }
        else if (data.m_iState == (int)GuildWarriorState.EGWS_ConqueringCity)
        {
            _UpdateConqueringCity(data);
        }
        else if (data.m_iState == (int)WarrirorState.WS_STAY)
        {
            //待命
            _UpdateStay(data);
        }

        // Not reached by winners or the dead.
        UpdateFakeShadow(false);
    }

    private bool _UpdateMove(T_BattleWarriorData rData)
    {
        if (rData.m_iState != m_iState)
        {
            m_iState = rData.m_iState;
            m_iTime = 0; 
        }

        PathData pkPath = Singleton<SYSGuildAndGlobleInterface>.Instance().GetPath(rData.m_iFromBuilding, rData.m_iToBuilding);
        if (null == pkPath)
        {
            return false;
        }

        m_iFromCity = rData.m_iFromBuilding;

        // Fraction of the path covered. With ms_fPathRate 10 and m_fEndTime 4 seconds ahead,
        // progress is 1 - 4/10 = 0.6.
        float fProgress = 1f - (rData.m_fEndTime - Time.time) / SYSGuildAndGlobleInterface.ms_fPathRate;
        Vector3 v3Pos = Vector3.zero;
        Vector3 v3Target = Vector3.zero;
        if (false == pkPath.GetPos(fProgress, out v3Pos, out v3Target))
        {
            return false;
        }

        if (v3Pos.y < 0f)
        {
            v3Pos.y = 0f;
        }
        if (v3Target.y < 0f)
        {
            v3Target.y = 0f;
        }

        SetPos(v3Pos);
        SetTargetPos(v3Target);
        // Written back so that soldiers targeting this one see where it is.
        rData.m_v3Position = v3Pos;
        m_Animation.Play("run");

        Show(true);

        if (null != m_kFx)
        {
            m_kFx.SetActive(true);
        }
        return true;
    }
        
    /// <summary>
    /// Starts a swing only once server time passes m_iTime. Random.Range(1, 100) yields 1 to 99, so
    /// 71 to 99 (29 of the 99 values) plays attack2 and the rest play attack1. The next swing then
    /// waits 3 or 4 seconds, because the integer Range excludes 5.
    /// </summary>
    void RandomAttack()
    {
        if ((int)Singleton<UT_TimeSystem>.Instance().GetServerTime() > m_iTime)
        {
            int nRandom = Random.Range(1, 100);
            if (nRandom > 70)
            {
                m_Animation.Play("attack2");    
            }
            else
            {
                m_Animation.Play("attack1");  
            }
            if (null != m_kFx)
            {
                m_kFx.SetActive(false);
            }

            nRandom = Random.Range(3, 5);
            m_iTime = (int)Singleton<UT_TimeSystem>.Instance().GetServerTime() + nRandom;
        }
    }

    /// <summary>
    /// Keeps field fighters 3 to 4 units from their target. Farther than 4, they run toward it at 6
    /// units per second; closer than 3, they run back; in between, they face it and swing. Soldiers
    /// whose m_iFromCity is 0 are instead placed once at their path point and swing where they
    /// stand.
    /// </summary>
    private bool _UpdateBattleField (T_BattleWarriorData rData)
    {
        if (0 != m_iFromCity)
        {
            T_BattleWarriorData pkTarget = Singleton<SYSGuildAndGlobleInterface>.Instance().GetWarriorData(rData.m_iTargetID);
            if (null != pkTarget)
            {
                if (Vector3.Distance(rData.m_v3Position, pkTarget.m_v3Position) > 4f)
                {
                    SetTargetPos(pkTarget.m_v3Position);
                    Vector3 vPos = Vector3.MoveTowards(m_GameObject.transform.position, m_kTargetPos, 6f * Time.deltaTime);
                    SetPos(vPos);
					rData.m_v3Position = vPos;
                    m_Animation.Play("run");

                    Show(true);
                    return false;
                }
                else if (Vector3.Distance(rData.m_v3Position, pkTarget.m_v3Position) < 3f)
                {
                    // Aiming one unit behind the current facing turns the model around and backs
                    // it away.
                    SetTargetPos(rData.m_v3Position - m_GameObject.transform.forward);
                    Vector3 vPos = Vector3.MoveTowards(m_GameObject.transform.position, m_kTargetPos, 6f * Time.deltaTime);
                    SetPos(vPos);
					rData.m_v3Position = vPos;
                    m_Animation.Play("run");

                    Show(true);
                    return false;
                }
                else
                {
                    if (m_iState != rData.m_iState)
                    {
                        m_iState = rData.m_iState;
                        m_iTime = 0;
                        SetTargetPos(pkTarget.m_v3Position);
                    }
                    RandomAttack();
                }
            }
        }
        else
        {
            if (m_iState != rData.m_iState)
            {
                PathData pkPath = Singleton<SYSGuildAndGlobleInterface>.Instance().GetPath(rData.m_iFromBuilding, rData.m_iToBuilding);
                Vector3 v3Pos = Vector3.zero, v3Target = Vector3.zero;

                if (null != pkPath)
                {
                    m_iFromCity = rData.m_iFromBuilding;
                    // Progress from the remaining time; any value outside 0 to 1 becomes 1, the
                    // path's end. With no path, position and target stay at the origin.
                    float fProgress = 1.0f - rData.m_fLeftTime / SYSGuildAndGlobleInterface.ms_fPathRate;
                    if (fProgress > 1.0f || fProgress < 0.0f)
                    {
                        fProgress = 1.0f;
                    }

                    if (false == pkPath.GetPos(fProgress, out v3Pos, out v3Target))
                    {
                        return false;
                    }
                }

                // 刷新战斗位置到兵跑完了
                SetPos(v3Pos);
                SetTargetPos(v3Target);
                rData.m_v3Position = v3Pos;
                m_iState = rData.m_iState;
            }
            RandomAttack();
        }

        Show(true);
        return true;
    }

    /// <summary>
    /// Conquering a city. A soldier that came by path walks to m_v3FightPosition at 6 units per
    /// second (Find), then faces the city's place position and switches to Attack. Otherwise it is
    /// snapped to the fight position and goes straight to Attack. Only Attack swings.
    /// </summary>
    private bool _UpdateConqueringCity(T_BattleWarriorData rData)
    {
        if (0 != m_iFromCity)
        {
            if (m_iState != rData.m_iState)
            {
                SetTargetPos(rData.m_v3FightPosition);
                m_iState = rData.m_iState;
                m_iTime = 0;
                m_ePrepare = EGuildWarriorSubStateType.EGWSST_Battle_City_Find;
            }

            if (EGuildWarriorSubStateType.EGWSST_Battle_City_Find == m_ePrepare)
            {
                Vector3 v3Pos = Vector3.MoveTowards(m_GameObject.transform.position, m_kTargetPos, 6f * Time.deltaTime);
                // MoveTowards returns the target once it is within one step, so an unchanged
                // position means the model already arrived on an earlier frame.
                if (v3Pos == m_GameObject.transform.position)
                {
                    m_Animation.Play("attack1");
                    if (null != m_kFx)
                    {
                        m_kFx.SetActive(false);
                    }
                    Vector3 v3TargetPos = Singleton<SYSGuildAndGlobleInterface>.Instance().GetPlacePos(rData.m_iToBuilding);
                    SetTargetPos(v3TargetPos);

                    m_ePrepare = EGuildWarriorSubStateType.EGWSST_Battle_City_Attack;
                }
                else
                {
                    // Moves the transform only; m_kPos and the name info are left as they were
                    // during this walk.
                    m_GameObject.transform.position = v3Pos;

                    m_Animation.Play("run");
                    if (null != m_kFx)
                    {
                        m_kFx.SetActive(true);
                    }
                }
            }
        }
        else
        {
            if (m_iState != rData.m_iState)
            {
                Vector3 v3TargetPos = Singleton<SYSGuildAndGlobleInterface>.Instance().GetPlacePos(rData.m_iToBuilding);
                SetPos(rData.m_v3FightPosition);
                SetTargetPos(v3TargetPos);

                m_iState = rData.m_iState;
                m_iTime = 0;
                m_ePrepare = EGuildWarriorSubStateType.EGWSST_Battle_City_Attack;
            }
        }

        if ( EGuildWarriorSubStateType.EGWSST_Battle_City_Attack == m_ePrepare)
        {
            RandomAttack();
        }

        Show(true);
        return true;
    }

    /// <summary>
    /// Melee at a city gate, where source and destination building match. On entry the model snaps
    /// to m_v3FightPosition and returns without showing or swinging that frame. After that,
    /// whenever no attack clip is playing, it turns to its current target and clears m_iTime, so
    /// swings follow one another without the 3 to 4 second wait.
    /// </summary>
    private bool _UpdateBattleCity(T_BattleWarriorData rData)
    {
        if (m_iState != rData.m_iState)
        {
            m_iState = rData.m_iState;
            SetPos(rData.m_v3FightPosition);
            rData.m_v3Position = rData.m_v3FightPosition;
            m_ePrepare = EGuildWarriorSubStateType.EGWSST_Battle_City_Attack;
            m_iTime = 0;
            return false;
        }

        if (EGuildWarriorSubStateType.EGWSST_Battle_City_Attack == m_ePrepare)
        {
            if (!m_Animation.IsPlaying("attack1") && !m_Animation.IsPlaying("attack2"))
            {
                T_BattleWarriorData pkTarget = Singleton<SYSGuildAndGlobleInterface>.Instance().GetWarriorData(rData.m_iTargetID);
                if (null != pkTarget)
                {
                    SetTargetPos(pkTarget.m_v3Position);
                }
                m_iTime = 0;
            }
            RandomAttack();
        }
        Show(true);
        return true;
    }

    /// <summary>
    /// Does all its work on entering the stay state: place the model, face the city's place
    /// position, play idle1 and hide the effect. The position comes from the path when one exists.
    /// Otherwise it is a defence point from GetBattlePos when the data has no position yet, or else
    /// the data's current position. Later frames change nothing.
    /// </summary>
    private bool _UpdateStay(T_BattleWarriorData rData)
    {
        if (m_iState != rData.m_iState)
        {
            PathData pkPath = Singleton<SYSGuildAndGlobleInterface>.Instance().GetPath(rData.m_iFromBuilding, rData.m_iToBuilding);
            Vector3 v3Pos = Vector3.zero, v3Target = Vector3.zero;

            if (null != pkPath)
            {
                m_iFromCity = rData.m_iFromBuilding;
                float fProgress = 1.0f - rData.m_fLeftTime / SYSGuildAndGlobleInterface.ms_fPathRate;
                if (fProgress > 1.0f || fProgress < 0.0f)
                {
                    fProgress = 1.0f;
                }

                if (false == pkPath.GetPos(fProgress, out v3Pos, out v3Target))
                {
                    return false;
                }
            }
            else if (Vector3.zero == rData.m_v3Position)
            {
                // 基础防守 城市内部随机的一个位置
                BattlePair bPair = Singleton<SYSGuildAndGlobleInterface>.Instance().GetBattlePos(rData.m_iFromBuilding, rData.m_iToBuilding, 0);
                if (null != bPair)
                {
                    v3Pos = bPair.defence;
                }
                v3Target = Singleton<SYSGuildAndGlobleInterface>.Instance().GetPlacePos(rData.m_iToBuilding);
            }
            else
            {
                // 战斗结束后兵会站在原地 走路会在战斗结束后改位置
                v3Pos = rData.m_v3Position;
                v3Target = Singleton<SYSGuildAndGlobleInterface>.Instance().GetPlacePos(rData.m_iToBuilding);
            }

            SetPos(v3Pos);
            SetTargetPos(v3Target);
            m_iState = rData.m_iState;

            Show(true);

            m_Animation.Play("idle1");

            if (null != m_kFx)
            {
                m_kFx.SetActive(false);
            }

            m_iTime = 0;
        }
        return true;
    }

	/// <summary>
	/// Plays die once and sets m_bDead; m_iState then holds EGWS_Dying, so later frames skip this
	/// block.
	/// </summary>
	private bool _UpdateDead()
	{
        if (m_iState != (int)GuildWarriorState.EGWS_Dying)
        {
            m_iTime = 0;
            m_Animation.Play("die");
            if (null != m_kFx)
            {
                m_kFx.SetActive(false);
            }
            m_iState = (int)GuildWarriorState.EGWS_Dying;
            m_bDead = true;
            Show(true);   
        }
        return true;
    }

    /// <summary>
    /// Runs every frame while the guild has won, replaying idle2 and hiding the effect.
    /// </summary>
    private bool _UpdateWin()
    {
        Show(true);
        m_Animation.Play("idle2");
        if (null != m_kFx)
        {
            m_kFx.SetActive(false);
        }
        return true;
    }

    /// <summary>
    /// Fits the shadow to m_bounds. A pool-material shadow gets a radius equal to the larger
    /// horizontal size. Otherwise the shadow is a local-space quad 0.3 above the model's origin,
    /// spanning x from -2 * size.x to 0 and z from -size.z to size.z. A bounds size of x 1, z 2
    /// gives corners at x -2 and 0, and at z -2 and 2.
    /// </summary>
    void UpdateFakeShadow(bool useRotation = true)
    {
        if (null == m_tFakeShadow)
        {
            return;
        }

        if (MaterialType.Mtl_Pool == m_tFakeShadow.m_kShadowPool.m_eMtlType)
        {
            m_tFakeShadow.SetRadius(Mathf.Max(m_bounds.size.x, m_bounds.size.z));
        }
        else
        {
            //**  正方形的影阴
            float fShadowY = 0.3f;
            Vector2 vPlayerSize = new Vector2(2.0f * m_bounds.size.x, m_bounds.size.z);
            Vector3 lfb = new Vector3(-vPlayerSize.x, fShadowY, -vPlayerSize.y);
            Vector3 rfb = new Vector3(0, fShadowY, -vPlayerSize.y);
            Vector3 rft = new Vector3(0, fShadowY, vPlayerSize.y);
            Vector3 lft = new Vector3(-vPlayerSize.x, fShadowY, vPlayerSize.y);
            Quaternion origin = m_transform.localRotation;
            // With useRotation false, the points are transformed under an identity rotation, so
            // the quad ignores the model's facing while position and scale still apply. The saved
            // rotation is put back afterwards. Update passes false.
            if (!useRotation)
            {
                m_transform.rotation = Quaternion.identity;
            }
            lfb = m_transform.TransformPoint(lfb);
            rfb = m_transform.TransformPoint(rfb);
            rft = m_transform.TransformPoint(rft);
            lft = m_transform.TransformPoint(lft);
            if (!useRotation)
            {
                m_transform.rotation = origin;
            }

            m_tFakeShadow.SetPositions(lfb, rfb, rft, lft);
        }
    }


    /// <summary>
    /// The shadow follows the same flag, and SetActive runs only when the model's active state
    /// actually changes.
    /// </summary>
    public void Show(bool bShow)
    {
        // 时刻检测是否被UI挡住了
        if (Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_BUZHEN))
        {
            bShow = false;
        }

        if (null != m_tFakeShadow)
        {
            m_tFakeShadow.SetActive(bShow);
        }
        if (m_GameObject.activeSelf != bShow)
        {
            m_GameObject.SetActive(bShow);
        }

        if (GuildBattleLevel.m_kLevelGo != null)
        {
            GuildBattleLevel.m_kLevelGo.SetWarrorNameInfo((uint)m_iID, m_GameObject.activeSelf, m_GameObject.transform.position);
        }
    }
}
