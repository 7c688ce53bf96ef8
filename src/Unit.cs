/*
 * A non-MonoBehaviour controller for one soldier of a Warrior group. The state classes cast their
 * m_kControl to it. Each Update, unless paused, runs the state machine and moves the transform by
 * the stored velocity on X and Z. It then turns the unit to face that velocity and refreshes the
 * fake shadow when the shadow pool uses the atlas material. States talk to the unit through
 * setters for death, pending hits with their directions, target and kick-back positions, and
 * velocity.
 */
using UnityEngine;

public class Unit : FSMControl {

    protected GameObject m_kGameObject;
    protected Transform m_kTransform;
	protected Warrior m_kWarrior;
	/// <summary>
	/// The unit's slot in its Warrior; the attack target manager looks up this unit's target by
	/// this index.
	/// </summary>
	protected int m_nIndex;

    private bool m_bDeath;
    /// <summary>
    /// Set or cleared by each PlayAnim of an animation whose name contains "die", according to
    /// bDie. While true, UpdateMove and UpdateRotation do nothing.
    /// </summary>
    private bool m_bPlayingDieAnim = false;

    private Vector3 m_kVel;

    public MeshAnimation m_kMeshAnimation;
    public GongAnimEvent m_kAE;
    public TurretAnim m_kTurretAnim;

    private FakeShadow m_kFakeShadow;
    public FadeBlackCtrl m_kFadeBlackCtrl;
    private Quaternion m_kQtRotation = new Quaternion();

    protected Vector3 m_kTargetPos;    
    protected Vector3 m_kTargetDir;
    protected bool m_bTargetTower;
    protected Vector3 m_kKickBackPos;

    private bool m_bPaused;

    private bool m_bSufferTuji;
    private Vector3 m_kBeTujiDir;

    private bool m_bSufferTrap;
    private Vector3 m_kBeTrapDir;

    private bool m_bSufferYingji;

    EMiliType m_eMilitype = EMiliType.MT_Count;

    /// <summary>
    /// Any of the animation, event, turret, fade or shadow components can be missing; each use
    /// checks for null.
    /// </summary>
    public Unit(GameObject kGo, Warrior kGroup, int nIndex, EMiliType miliType) {
        m_kGameObject = kGo;
        
        m_eMilitype = miliType;

		m_kTransform = m_kGameObject.transform;
        m_kWarrior = kGroup;
		m_nIndex = nIndex;
		
		m_kVel = Vector3.zero;
		
		// The components are looked up once here, so components added to the GameObject later are
		// not seen.
		m_kMeshAnimation = m_kGameObject.GetComponent<MeshAnimation>();
        m_kAE = m_kGameObject.GetComponentInChildren<GongAnimEvent>();
		m_kTurretAnim = m_kGameObject.GetComponentInChildren<TurretAnim>();
        m_kFadeBlackCtrl = m_kGameObject.GetComponent<FadeBlackCtrl>();
        m_kFakeShadow = m_kGameObject.GetComponent<FakeShadow>();

        if (m_kFakeShadow != null) {
            m_kFakeShadow.SetMiliType(miliType);
        }
    }

    public GameObject GetGameObject() {
        return m_kGameObject;
    }

    /// <summary>
    /// Returns whether the group's attack target manager holds a target for this unit's index; kPos
    /// is meaningful only on true.
    /// </summary>
    public bool GetEnemyPos(out Vector3 kPos) {
        return m_kWarrior.GetAttackTargetMgr().GetUnitAttackTarget(m_nIndex, out kPos);	
    }
	
	public Transform GetTransform(){
		return m_kTransform;
	}
	
	public virtual void Update(float fDelta){
		
		if (m_bPaused){
			return;
		}
		
		// The order matters: the state machine runs first, so any velocity it sets is applied by
		// the move and rotation steps in the same frame.
		if(m_kMachine != null)
			m_kMachine.UpdateMachine(fDelta);
		
		
		UpdateMove(fDelta);
		UpdateRotation(fDelta);

        // The atlas shadow is updated with useRotation false, so its quad ignores the unit's
        // facing.
        if (Game.Instance().GetShadowPool().m_eMtlType == ShadowPool.ShadowMaterial.SM_ATLAS)
        UpdateFakeShadow(false);
	}

    private void UpdateFakeShadow(bool useRotation = true) {

        if (m_kMeshAnimation == null)
            return;

        //计算AABB四个基础点
        Vector2 vcExtendBounds = new Vector2(2 * m_kMeshAnimation.m_kBounds.size.x, m_kMeshAnimation.m_kBounds.size.z);
      
        Vector3 a = new Vector3(-vcExtendBounds.x, 0.0f, -vcExtendBounds.y);
        Vector3 b = new Vector3(    0.0f, 0.0f, -vcExtendBounds.y);
        Vector3 c = new Vector3(    0.0f, 0.0f, vcExtendBounds.y);
        Vector3 d = new Vector3(-vcExtendBounds.x, 0.0f, vcExtendBounds.y);
        
        // 关闭旋转
        Quaternion tmpQuaternion = this.m_kTransform.localRotation;
        
        // With identity rotation, TransformPoint applies only position and scale, so the shadow
        // quad stays axis-aligned. The rotation is restored before the frame renders.
        if (!useRotation) {
            // 根基点和惯性矢量做旋转
            m_kTransform.rotation = Quaternion.identity;
        }
        
        a = m_kTransform.TransformPoint(a);
        b = m_kTransform.TransformPoint(b);
        c = m_kTransform.TransformPoint(c);
        d = m_kTransform.TransformPoint(d);        
        
        if (!useRotation) {
            // 开启旋转
            m_kTransform.rotation = tmpQuaternion;
        }
        
        if (m_kFakeShadow != null)
            m_kFakeShadow.SetPositions(a, b, c, d);
        
    }
	
	public virtual void UpdateMove(float fDelta){

        if (m_bPlayingDieAnim)
            return;

        if (!m_kGameObject.activeSelf)
            return;

		Vector3 vcPos = m_kTransform.position;
		// Only X and Z change, so the unit's height is never moved here.
		vcPos.z += GetVel().z * fDelta;
		vcPos.x += GetVel().x * fDelta;
		
		m_kTransform.position = vcPos;
	}
	
	public virtual void UpdateRotation(float fDelta){

        if (m_bPlayingDieAnim)
            return;

        if (!m_kGameObject.activeSelf)
            return;

		Vector3 vcDirNew = Vector3.zero;
		Vector3 vcVel = GetVel();
		vcDirNew.x = vcVel.x;
		vcDirNew.z = GetVel().z;
		vcDirNew.Normalize();
		
		// When the velocity is near zero the rotation is left alone, so a stopped unit keeps its
		// last facing.
		if (vcDirNew.magnitude > 0.01){
			m_kQtRotation.SetLookRotation(vcDirNew);
			m_kTransform.rotation = m_kQtRotation;
		}
	}
    public void SetDeath() {
        m_bDeath = true;
    }

    public bool GetDeath() {
        return m_bDeath;
    }
	
	public Vector3 GetPos(){
		return m_kTransform.position;
	}
	
	public Vector3 GetDir(){
		return m_kTransform.forward;
	}


    /// <summary>
    /// fDist is 0 when there is no target, so callers must check the return value.
    /// </summary>
    public bool GetDistToAttackTarget(out float fDist) {


        Vector3 kPos;
        if(m_kWarrior.GetAttackTargetMgr().GetUnitAttackTarget(m_nIndex, out kPos)){
            fDist = (kPos - m_kTransform.position).magnitude;
            return true;
        }
        fDist = 0.0f;
        return false;
    }

    public void Hide(){
        m_kGameObject.SetActive(false);
        if(m_kFakeShadow != null)
           m_kFakeShadow.HideShadow();
    }

    public void SetTargetPos(Vector3 kPos) {
        m_kTargetPos = kPos;
    }

    public Vector3 GetTargetPos() {
        return m_kTargetPos;
    }
    
    public void SetTargetTower(bool bTower)
    {
        m_bTargetTower = bTower;
    }
    
    public bool GetTargetTower() 
    {
        return m_bTargetTower;
    }

    public void SetKickBackTarget(Vector3 kPos) {
        m_kKickBackPos = kPos;
    }

    public Vector3 GetKickBackTArget() {
        return m_kKickBackPos;
    }

    public Vector3 GetTargetDir() {
        return m_kTargetDir;
    }

    public void SetTargetDir(Vector3 kDir) {
        m_kTargetDir = kDir;
    }

	public Vector3 GetVel(){
		return m_kVel;
	}

    /// <summary>
    /// fVert maps to the Z component and fHori to X; Y is always 0.
    /// </summary>
    public virtual void SetVel(float fVert, float fHori) {
        m_kVel.Set(fHori, 0, fVert);
    }
	
	public virtual void SetVel(Vector3 kVel){
		m_kVel = kVel;
	}
    public void PlayAnim(string strAnim, bool bDie = false) {

        // Creature groups only crossfade the clip; they skip the die rotation, the die flag and
        // MeshAnimation.
        if (m_kWarrior.IsCreature()){
            
            ResourceMgr.CrossfadeAnimation(m_kGameObject, strAnim, true);
            return;
        }

        if (strAnim.Contains("die")){

            // Any animation whose name contains "die" adds a random yaw of 1 to 360 degrees on top
            // of the current rotation.
            float i = Random.Range(1f, 360f);
            Quaternion q = Quaternion.Euler(0f, i, 0f);
            m_kTransform.rotation *= q;
           
            m_bPlayingDieAnim = bDie;
        }
        if (m_kMeshAnimation != null) {
            m_kMeshAnimation.PlayAnimation(strAnim);
        }
    }

    public Warrior GetWarrior() {
        return m_kWarrior;
    }
    
    public bool ArriveTarget()
    {
        // The distance is measured in 3D, so a height difference counts too; the tolerance is 0.2
        // units.
        if ((m_kTransform.position - m_kTargetPos).magnitude < 0.2f)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// This requires m_kMachine to have been set on the FSMControl base.
    /// </summary>
    public StateID GetCurrentStateID()
    {
        return m_kMachine.GetCurrentStateID();
    }

    // 动画　别移动位置－。－
    private void SetAnimSpeed(GameObject kGo, float fSpeed)
    {
        
        if (kGo.animation == null)
        {
            return;
        }

        // Each clip's speed is fSpeed times a random factor of 0.75 to 1. Resume(1) gives 0.75 to
        // 1 per clip, and Pause's 0 always gives 0.
        foreach(AnimationState state in kGo.animation)
        {
            state.speed = fSpeed * Random.Range(0.75f, 1f);
        }
    }

    public void Pause() {
        m_bPaused = true;
        if (m_kAE != null)
            m_kAE.Pause();
        if (m_kTurretAnim != null)
            m_kTurretAnim.Pause();
        // Legacy clips are frozen only for model types at or below MT_PaoZhu in enum order, while
        // Resume sets the speed on every model that has them.
        if (CSVUtility.GetModelType(m_eMilitype) <= EmodelType.MT_PaoZhu)
            SetAnimSpeed(m_kGameObject, 0);
        
        if (m_kMeshAnimation != null) {
            m_kMeshAnimation.Stop();
        }
    }
	
	public void Resume(){
        m_bPaused = false;
        if (m_kGameObject != null)
            SetAnimSpeed(m_kGameObject, 1);
		
        if (m_kMeshAnimation != null) {
            m_kMeshAnimation.Resume();
        }
	}
    
    public void Idle()
    {
        // Zeroes the velocity and crossfades "idle" for every unit type; m_bPaused is left
        // unchanged.
        m_kVel = Vector3.zero;
        ResourceMgr.CrossfadeAnimation(m_kGameObject, "idle", true);

        if (m_kAE != null)
            m_kAE.Pause();
    }
    
    public void SetSufferTrap(bool bTrue)
    {
        m_bSufferTrap = bTrue;
    }
    
    public void SetSufferTrapDir(Vector3 kDir)
    {
        m_kBeTrapDir = kDir;
    }

    public bool GetSufferTrap()
    {
        return m_bSufferTrap;
    }

    public Vector3 GetSufferTrapDir()
    {
        return m_kBeTrapDir;
    }

    public void SetSufferTuji(bool bTure)
    {
        m_bSufferTuji = bTure;
    }

    public void SetSufferTujiDir(Vector3 kDir) {
        m_kBeTujiDir = kDir;
    }

    public Vector3 GetSufferTujiDir() {
        return m_kBeTujiDir;
    }

    public bool GetSufferTuji()
    {
        return m_bSufferTuji;
    }

    public void SetSufferYingji(bool bTrue) {
        m_bSufferYingji = bTrue;
    }

    public bool GetSufferYingji() {
        return m_bSufferYingji;
    }

    public bool IsHand2HandAttacking()
    {
        if (m_kWarrior.GetAction() == Warrior.eGroupAction.GA_HAND2HAND_ATTACK)
        {
            return true;
        }
        return false;
    }
	
	public bool IsShotting()
    {
        if (m_kWarrior.GetAction() == Warrior.eGroupAction.GA_GONGBING_SHEJI)
        {
            return true;
        }
        return false;
    }    

    public void LongDistanceAttack(Vector3 pos) {
        // The aim point is scattered by up to 2 units on X and 2.5 on Z around pos.
        Vector3 v3TargetPos = pos + new Vector3(Random.Range(-2f, 2f), 0f, Random.Range(-2.5f, 2.5f));

        if (m_kAE != null) {
            m_kAE.SetTarget(v3TargetPos);
        }
        if (m_kTurretAnim != null) {
            m_kTurretAnim.SetTarget(v3TargetPos);
        }
    }
    
    /// <summary>
    /// Has no effect when the unit has no GongAnimEvent.
    /// </summary>
    public void SetArrow(BattlefieldArrowPool.eArrowColor color, float height) {
        if (m_kAE != null) {
            m_kAE.m_eClr = color;
            m_kAE.ArrowHeigth = height;
        }
    }
}
