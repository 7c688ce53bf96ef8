/*
 * Drives the player character in city scenes. Start adds a NavMeshAgent, a trigger collider, a
 * kinematic rigidbody, a shadow and a name bar, then places the player according to the previous
 * and current map. Each frame, Update pauses or resumes the agent during scene loads and stops it
 * on arrival. It also samples a held mouse button every 0.2 seconds to pick an NPC, a navmesh
 * point or a ground-plane point, checks position triggers, opens the conversation UI once the
 * player is close to a chosen NPC, and reports movement to the server. Goto messages cross maps by
 * walking to an entrance point from SYSAreaPathSystem, whose target map and NPC ids carry into the
 * next scene's _setInitPlayerPos.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CityPlayer : MonoBehaviour
{
    /// <summary>
    /// Read once in Start: true builds an ImposterShadow child, false attaches a FakeShadow
    /// instead; nothing in this class writes it afterwards.
    /// </summary>
    private bool m_bUseImposterShadow = true;
    /// <summary>
    /// These static values are read only when _CreateImposterShadow runs, so changing them later
    /// does not affect a shadow that already exists.
    /// </summary>
    public static float S_fShadowAngle = 40.0f;
    public static float S_fShadowXScale = 1.0f;
    public static float S_fShadowZScale = 1.0f;

    /// <summary>
    /// Map id of the current trip. Goto compares it with a new target to decide whether to reset
    /// triggers, and local clicks or joystick moves set it to the current scene.
    /// </summary>
    private int m_kDestMapID = 0;
    /// <summary>
    /// Seconds accumulated toward the next periodic move report; sendMyMovement resets it to zero
    /// only when a report is actually sent.
    /// </summary>
    private float m_fSendMoveTick = 0.0f;
    /// <summary>
    /// Time the button has been held since the last control sample; ProcessPlayerControl runs when
    /// this passes 0.2, so a held button re-targets about five times a second.
    /// </summary>
    private float m_fMouseInputTick = 0.0f;
    private bool m_bMouseDown = false;

    /// <summary>
    /// Set by SetDestination and cleared by sendMyMovement, so periodic reports go out only after a
    /// new destination has been accepted.
    /// </summary>
    private bool m_bMoved = false;
    private ImposterShadow m_kShadow;
    /// <summary>
    /// Snapshot of the user-data dirty flag; UpdateName refreshes the name bar whenever the live
    /// flag differs from it.
    /// </summary>
    private int m_iDirtyFlag = -1;


    private NavMeshAgent m_kNavAgent;
    private BoxCollider m_kCollider;
    private Rigidbody m_kRigidbody;

    private GameObject m_kPickEffectObj;

    private UIPlayerNameBarItem m_kNameItem = null;

    /// <summary>
    /// Filled by initTrigers; each trigger holds this player so it can call back into
    /// PositionTriger.
    /// </summary>
    private List<SimpleTriger> m_kTrigerList = new List<SimpleTriger>();

    /// <summary>
    /// NPC to face on arrival; 0 means the player just stops without turning.
    /// </summary>
    private int m_iTargetNpcId = 0;

    /// <summary>
    /// True from the moment SetDestination accepts a destination until the arrival check in
    /// UpdatePlayer calls StopNavigation.
    /// </summary>
    private bool m_bMoving = false;

    /// <summary>
    /// Pending request to show the TUITU UI. It stays set until CheckTuituUIOpen finds no
    /// full-screen UI on the stack, so the open can be deferred.
    /// </summary>
    private bool m_bTuituOpen = false;

	void Start()
    {
        // UI events that hit no widget go to this object, which is how OnClick receives clicks on
        // open scene space.
        UICamera.fallThrough = this.gameObject;

        initTrigers();
        // Add NavMeshAgent
        m_kNavAgent = this.gameObject.AddComponent<NavMeshAgent>();
        // Agent speed of 4.5 units per second also scales the joystick target offset in
        // OnMSGJoystickDrag.
        m_kNavAgent.angularSpeed = 360;
        m_kNavAgent.radius = 0.01f;
        m_kNavAgent.autoRepath = true;
        m_kNavAgent.acceleration = 20;
        m_kNavAgent.speed = 4.5f;
        m_kNavAgent.baseOffset = 0.0041f;

        // OnDestroy removes these listeners, including the MN_Stop_PlayerMove listener that is
        // added at the end of Start.
        MessageHelper.AddListener<FULLSCREENUI>(MessageName.MN_CurrentFullscreenUIChanged, OnUIChange);
        MessageHelper.AddListener<CSVNPC.Item>(MessageName.MN_PlayerGoto, Goto);
        MessageHelper.AddListener(MessageName.MN_PlayerGoStop, PauseNavigation);

        m_kCollider = this.gameObject.AddComponent<BoxCollider>();
        m_kRigidbody = this.gameObject.AddComponent<Rigidbody>();

        // A trigger collider with a kinematic rigidbody produces trigger events without letting
        // physics push the player.
        m_kCollider.collider.isTrigger = true;
        m_kCollider.collider.enabled = true;

        m_kRigidbody.isKinematic = true;

        // For stone model
        if(m_bUseImposterShadow)
        {
            _CreateImposterShadow();
        }
        else
        {
            FakeShadow kFakeShadow = this.gameObject.AddComponent<FakeShadow>();
            kFakeShadow.m_eShadowType = ShadowPool.SHADOWTYPE.ST_ATTACH_FEET;
        }
        
        // This must run after the agent is added, because it toggles the agent around the teleport
        // and may call SetDestination, which reads m_kNavAgent.
        _setInitPlayerPos();

        m_kNameItem = UIPlayerNameBarMgr.Instance.GetFreeNameBar();
        // When no free bar is returned, no name is shown, and UpdateName skips the refresh.
        if(m_kNameItem != null)
        {
            m_kNameItem.SetName(PlayerData.Instance().GetPlayerName(), transform, SYSInfoSystem.Instance().GetZhanliLevel());
        }

        // Loaded once and reused; _showPickEffect moves and replays this same object on every
        // terrain click.
        m_kPickEffectObj = ResourceMgr.LoadResources("pickTerrainEffect_prefab");

        m_iDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_User);

        MessageHelper.AddListener(MessageName.MN_Stop_PlayerMove, PauseNavigation);
    }

    void Destroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_Stop_PlayerMove, PauseNavigation);
    }

    /// <summary>
    /// Builds a child ImposterShadow for this prefab's name with "(Clone)" removed, and sizes it
    /// from the world bounds of the whole hierarchy. It registers idle0 and run so that
    /// SetDestination and StopNavigation can switch between them. The idle0 clip length is read
    /// from this object's animation.
    /// </summary>
    private void _CreateImposterShadow()
    {
        // player can be cloned, remove the (Clone)
        string strPrefabName = gameObject.name.Replace("(Clone)", string.Empty);

        GameObject goShadow = UnityTools.AddChild(gameObject);
        goShadow.name = "ImposterShadow";
        m_kShadow = goShadow.AddComponent<ImposterShadow>();
        m_kShadow.SetPrefabName(strPrefabName);
        m_kShadow.SetShadowAngle(S_fShadowAngle);

        m_kShadow.GenerateShadowMesh(UnityTools.CalcWorldBound(gameObject), S_fShadowXScale, S_fShadowZScale);

        m_kShadow.InsertAnimation("idle0");
        m_kShadow.InsertAnimation("run");
        m_kShadow.PlayAnimation("idle0", transform.animation["idle0"].length);
    }

    void OnDestroy()
    {
        // Removes all four listeners; MN_Stop_PlayerMove is also removed in Destroy.
        MessageHelper.RemoveListener<FULLSCREENUI>(MessageName.MN_CurrentFullscreenUIChanged, OnUIChange);
        MessageHelper.RemoveListener<CSVNPC.Item>(MessageName.MN_PlayerGoto, Goto);
        MessageHelper.RemoveListener(MessageName.MN_PlayerGoStop, PauseNavigation);
        MessageHelper.RemoveListener(MessageName.MN_Stop_PlayerMove, PauseNavigation);
    }

    // Update is called once per frame
    void Update()
    {
        UpdatePlayer();
        updateTrigers();
        UpdateConversation();
        // UpdateConversation runs before the stored player position is set below, so it measures
        // against the previous frame's position.
        sendMyMovement(Time.deltaTime, true);

        Singleton<GameGlobalData>.Instance().SetPlayerPos(gameObject.transform.position);
        
        UpdateName();
    }

    void SetDestination(Vector3 dest, int npcId = 0)
    {
        // Destinations within m_fValidDestinaionDistance horizontally of the current agent
        // destination are ignored. This way a held button resampling the same spot every 0.2 s
        // does not restart the run animation or clear the target NPC.
        float fDis = CityHelper.GetHorizontalDistance(dest, m_kNavAgent.destination);
        if (fDis > CityHelper.m_fValidDestinaionDistance)
        {
            m_kNavAgent.destination = dest;
            m_bMoved = true;
            m_bMoving = true;
            m_iTargetNpcId = npcId;
           
            transform.animation.CrossFade("run");;
            // Called with false here and with true in StopNavigation, so the two calls bracket
            // each walk.
            Singleton<QualityManager>.Instance().AdjustTargetFrameRate(false);

            // For stone mode, shadow can't play run animation
            if (m_kShadow != null)
            {
                m_kShadow.PlayAnimation("run", transform.animation["run"].length);
            }
        }
    }

    /// <summary>
    /// Counterpart of SetDestination: switches to idle, adjusts the frame rate, clears the
    /// find-path state and stops the agent; only the arrival check in UpdatePlayer calls it.
    /// </summary>
    void StopNavigation()
    {
        transform.animation.CrossFade("idle0");;
        Singleton<QualityManager>.Instance().AdjustTargetFrameRate(true);

        // For stone mode, shadow can't play idle animation
        if (m_kShadow != null)
        {
            m_kShadow.PlayAnimation("idle0", transform.animation["idle0"].length);
        }
        m_bMoving = false;
        Singleton<GameGlobalData>.Instance().SetFindPathState(false);
        m_kNavAgent.Stop();
    }

    void PauseNavigation()
    {
        // This retargets the agent instead of stopping it. Because m_bMoving stays true, the next
        // UpdatePlayer sees a distance below the threshold and runs StopNavigation.
        m_kNavAgent.destination = this.transform.position;
    }

    int m_iOldZhanliLevel = -1;
    void UpdateName()
    {
        int iDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_User);

        // Since m_iOldZhanliLevel starts at -1, the first frame refreshes the bar unless the level
        // is also -1.
        if(m_iOldZhanliLevel != SYSInfoSystem.Instance().GetZhanliLevel() || m_iDirtyFlag != iDirtyFlag )
        {
            if(m_kNameItem != null)
                m_kNameItem.SetName(PlayerData.Instance().GetPlayerName(), transform, SYSInfoSystem.Instance().GetZhanliLevel());

            m_iOldZhanliLevel = SYSInfoSystem.Instance().GetZhanliLevel();
            m_iDirtyFlag = iDirtyFlag;
        }
    }

    void UpdatePlayer()
    { 
        // Update position and rotation according to navmeshagent destination
        bool bLoadingScene = Game.Instance().IsLoadingScene();
        // The agent is stopped on every frame while a scene loads and resumed on every other
        // frame; this Resume also undoes the Stop in StopNavigation before the next destination.
        if(bLoadingScene)
        {
            m_kNavAgent.Stop();
        }
        else
        {
            m_kNavAgent.Resume();
        }

        if(m_bMoving)
        {
            // The arrival test uses the same threshold as the check in SetDestination and measures
            // only the horizontal distance, so a height difference never blocks arrival.
            float fDis = CityHelper.GetHorizontalDistance(this.transform.position, m_kNavAgent.destination);
            if (fDis < CityHelper.m_fValidDestinaionDistance)
            {
                StopNavigation();

                // Only trips started with an NPC id turn the player to face that NPC; those come
                // from Goto on the same map, an NPC click, or _setInitPlayerPos.
                if(m_iTargetNpcId != 0)
                {
                    CityHelper.AdjustPlayerOrientationToNpc(gameObject.transform, m_iTargetNpcId);
                    m_iTargetNpcId = 0;
                }
            }
        }
        
        // A press sets m_bMouseDown until release. At 60 fps the tick passes 0.2 after 13 frames
        // (about 0.217 s), so a click shorter than that never samples here and only OnClick
        // handles it.
        bool bMouseDown = Input.GetMouseButtonDown(0);
        if (bMouseDown)
        {
            m_bMouseDown = true;
        }

        if (m_bMouseDown)
        {
            m_fMouseInputTick += Time.deltaTime;
            if (m_fMouseInputTick > 0.2f)
            {
                ProcessPlayerControl();
                m_fMouseInputTick = 0.0f;
            }
        }

        bool bMouseUp = Input.GetMouseButtonUp(0);
        if (bMouseUp)
        {
            // Clearing the tick on release makes the next press wait a full 0.2 s again.
            m_bMouseDown = false;
            m_fMouseInputTick = 0.0f;
        }
    }

    void initTrigers()
    { 
        // All three TT_TUITU triggers go into one list, whatever scene is loaded, and every one of
        // them receives the player position each frame.
        SimpleTriger kTriger;
        //MapID=2
        kTriger = new SimpleTriger(3, new Vector3(-17.10652f, -1.200076f, 76.04991f), SimpleTriger.eTrigerType.TT_TUITU, this);
        m_kTrigerList.Add(kTriger);
        
        //MapID=3
        kTriger = new SimpleTriger(2, new Vector3(23.38317f, 0.06810164f, 7.056894f), SimpleTriger.eTrigerType.TT_TUITU, this);
        m_kTrigerList.Add(kTriger);
        kTriger = new SimpleTriger(4, new Vector3(26.39655f, 0.5004077f, 5.257499f), SimpleTriger.eTrigerType.TT_TUITU, this);
        m_kTrigerList.Add(kTriger);
    }

    void updateTrigers()
    { 
        // Triggers are checked only while the card system reports a positive collect count.
        if(Singleton<SYSCardSystem>.Instance().CollectCount()>0)
        {
            foreach(SimpleTriger trigor in m_kTrigerList)
            {
                trigor.Update(gameObject.transform.position);    
            }
        }
    }

    void refreshTrigers()
    {
        foreach(SimpleTriger trigor in m_kTrigerList)
        {
            // Resets the previous-inside state of each trigger; Goto calls this when a new trip
            // targets the same map as before.
            trigor.m_bPreInTriger = false;
        }
    }


    static public void SetCurConvNPCID(int iNPCID)
    {
        // Static, so it is shared by every instance; -1 means no conversation is pending, and
        // UpdateConversation consumes the value.
        m_nCurConvNpcId = iNPCID;
    }

    private Vector3 m_kPickNpcPos = Vector3.zero;     //NPC 位置
    private static int m_nCurConvNpcId = -1;
    
    // 寻路到npc
    public void Goto(CSVNPC.Item kNPC)
    {
        // A null item is ignored. Otherwise the target map is recorded both here and in
        // SYSAreaPathSystem. Off-map targets walk to the entrance and keep the NPC id for the next
        // scene, while same-map targets walk beside the NPC and face it on arrival.
        if (kNPC == null)
        {
            return;
        }

        if (kNPC.iMapID == m_kDestMapID)
        {
            refreshTrigers();
        }
        SYSAreaPathSystem.Instance().m_kGotoDestMapID = m_kDestMapID = kNPC.iMapID;    //设置目标地图id

        int iCurMapID = (int)Game.Instance().GetCurScene();   //当前地图id

        Vector3 kPos = Vector3.zero;
        if (iCurMapID != m_kDestMapID)                //不在目标地图上
        {
            kPos = SYSAreaPathSystem.Instance().GetEnterPos(iCurMapID, m_kDestMapID);  //往传送门寻路 获取入口点坐标       
            SYSAreaPathSystem.Instance().m_iGotoDestNpcId = kNPC.id;                                    //记录目的NpcId

            // No NPC id is passed, so arriving at the entrance turns nothing; the next scene's
            // _setInitPlayerPos continues the trip using m_iGotoDestNpcId.
            SetDestination(kPos);
        }
        else                                       //在目标地图上
        {
            CityHelper.GetRandomPositionAroundNpc(kNPC.id, out kPos);
            SetDestination(kPos, kNPC.id);         //启用寻路 获取目的点坐标
        }
    }

    /// <summary>
    /// Polls the pending NPC each frame. Once the player is closer than the threshold (a larger one
    /// for maomei_prefab), it opens the conversation once and clears the pending id. If the NPC
    /// object is missing, the id stays pending.
    /// </summary>
    void UpdateConversation()
    {
        if (m_nCurConvNpcId == -1)
        {
            return;
        }

        GameObject pkConvNpc = CityHelper.GetNpcGo(m_nCurConvNpcId);
        if (pkConvNpc == null)
        {
            return;
        }
        

        m_kPickNpcPos = pkConvNpc.transform.position;
        
        //判断距离
        float fDist = CityHelper.GetHorizontalDistance(Singleton<GameGlobalData>.Instance().GetPlayerPos(), m_kPickNpcPos);

        float fValidDist = CityHelper.m_fValidNpcInteractDistance;
        if (pkConvNpc.name == "maomei_prefab")
        {
            fValidDist = CityHelper.m_fValidNpcInteractDistanceEx;
        }

        if (fDist < fValidDist)
        {
            UIScript pkScript = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CONVERSATION).GetComponent<UIScript>();

            if (pkScript != null)
            {
                pkScript.CallMethod("SetParam", m_nCurConvNpcId);
            }
            else
            {
                // Without a UIScript the conversation UI is closed again, but the pending id is
                // still cleared below.
                Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_CONVERSATION);
            }

            m_nCurConvNpcId = -1;
            m_kPickNpcPos = Vector3.zero;
        }
    }

    // process player control
    void ProcessPlayerControl()
    {
        // 全屏界面打开则不响应
        if (Singleton<UIManager>.Instance().AnyFullSceenUIOpen())
        {
            // Each guard returns before any state changes, so an open full-screen UI, dialog, team
            // battle or chat blocks movement by clicks.
            return;
        }
        
        if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
        {
            return;
        }
        
        if(Singleton<UIManager>.Instance().GetTeamBattleFlag())
        {
            return;
        }
        
        if (Singleton<UIManager>.Instance().GetChatUIOpenFlag())
        {
            return;
        }
         
        // Cleared before the UI check, so a click on a NewUI widget still resets the find-path
        // flag even though the player does not move.
        Singleton<GameGlobalData>.Instance().SetFindPathState(false);
        // If click player name bar or button, don't process control
        RaycastHit kHit = new RaycastHit();
        if (UICamera.Raycast(Input.mousePosition, ref kHit))
        {
            if (kHit.collider.gameObject.GetComponent<BoxCollider>() != null &&
                kHit.collider.gameObject.layer == LayerMask.NameToLayer("NewUI"))
            {
                return;
            }
        }

        Vector3 kPick;
        GameObject kGo;
        // Picks are tried in order: NPC layer first, then the navmesh layer, then a horizontal
        // plane at the player's height.
        if(getPickByNpc(out kPick,out kGo))
        {
            int iNPC = Singleton<SYSTaskSystem>.Instance().GetNextNPCID();        //获取默认NPC
            int iNewNPC = 0;

            if(kGo == null || kGo.GetComponent<CP_ConversationNpc>() == null)
            {
                return;
            }


            iNewNPC = kGo.GetComponent<CP_ConversationNpc>().m_nNpcId;           //获取pick NPC
            
            Vector3 kDestPos = Vector3.zero;
            // When the clicked NPC matches GetNextNPCID, no conversation is queued from this
            // click; otherwise it opens once the player is in range.
            if (iNPC != iNewNPC)
            {
                m_nCurConvNpcId = iNewNPC;      //记录当前选择NPC
                m_kPickNpcPos = kPick;
            }

            m_kDestMapID = (int)Game.Instance().GetCurScene();            //设置目标地图 

            // Zero disables the cross-map resume in _setInitPlayerPos, so an older Goto does not
            // continue after the next scene load.
            SYSAreaPathSystem.Instance().m_kGotoDestMapID = 0;            //道路系统目标地图

            CityHelper.GetRandomPositionAroundNpc(iNewNPC, out kDestPos); //设置目的地
            SetDestination(kDestPos, iNewNPC);                            //启用寻路
        }
        else if (getPickByNavMesh(out kPick) || getPickByPlane(out kPick))     //点击地形
        {
            // A terrain click cancels any pending conversation.
            m_nCurConvNpcId = -1;

            SetDestination(kPick);
            int iCurSceneID = (int)Game.Instance().GetCurScene();
            m_kDestMapID = iCurSceneID;
            SYSAreaPathSystem.Instance().m_kGotoDestMapID = 0;
            // The effect plays even when SetDestination ignored the point as being too close to
            // the current destination.
            _showPickEffect(kPick);
        }
    }

    void _showPickEffect(Vector3 kPos)
    {
        if(m_kPickEffectObj == null)
        {
            return;
        }

        m_kPickEffectObj.SetActive(true);
        kPos.y += 0.1f;
        m_kPickEffectObj.transform.position = kPos;

        ResourceMgr.ReplayAnimation(m_kPickEffectObj);
    }

    // Use raycast npc 
    bool getPickByNpc(out Vector3 kPick, out GameObject kNpc)
    {
        if (Camera.main == null)
        {
            kPick = Vector3.zero;
            kNpc = null;
            return false;
        }

        Ray kRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        // A bitmask that selects only layer 12, with rays reaching 100 units.
        int nLayer = 1 << 12;
        RaycastHit kHit;
        if (Physics.Raycast(kRay, out kHit, 100.0f, nLayer))
        {
            kPick = kHit.point;
            kNpc = kHit.collider.gameObject;

            //处理巅峰联赛雕像对话
            if (kNpc.name.Contains("statue_") == true)
            {
                Singleton<ScriptMgr>.Instance().CallFunc("SYSTopCompetitor.lua", "statueClicked");
            }

            return true;
        }

        kPick = Vector3.zero;
        kNpc = null;
        return false;
    }

    bool getPickByNavMesh(out Vector3 kPick)
    {
        if (Camera.main == null)
        {
            kPick = Vector3.zero;
            return false;
        }

        Ray kRay = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Only layer 9 is hit, within 100 units.
        int nLayer = 1 << 9;
        RaycastHit kHit;
        if (Physics.Raycast(kRay, out kHit, 100.0f, nLayer))
        {
            kPick = kHit.point;
            return true;
        }

        kPick = Vector3.zero;
        return false;
    }

    //获取屏幕中心点的射线坐标
    bool getPickByPlane(out Vector3 kPick) 
    {
        if (Camera.main == null)
        {
            kPick = Vector3.zero;
            return false;
        }

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        
        float distance;
        // Example: for a ray from (0,10,0) along (0,-0.7071,0.7071) with the player at y=0, the
        // distance is 14.14 and the pick is (0,0,10). A ray parallel to the plane or pointing away
        // from it yields false.
        Plane plane = new Plane(Vector3.up, new Vector3(0, transform.position.y, 0));
        if (plane.Raycast(ray, out distance))
        {
            kPick = ray.origin + ray.direction * distance;
            return true;
        }

        kPick = Vector3.zero;
        return false;
    }

    // 接收Trigor消息
    public void PositionTriger(SimpleTriger.eTrigerType eType)
    {
        if (eType == SimpleTriger.eTrigerType.TT_TUITU)
        {
            // The flag is set first, so if a full-screen UI is open now, OnUIChange retries later.
            m_bTuituOpen = true;
            CheckTuituUIOpen();
        }
    }
    
    // 检查推图UI打开与否
    private void CheckTuituUIOpen()
    {
        // Opens only when the stack top is UI_None; the flag is cleared only after the UI has been
        // shown.
        if(Singleton<UIManager>.Instance().GetStackTopUIType() == FULLSCREENUI.UI_None && m_bTuituOpen)
        {
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_TUITU);
            m_bTuituOpen = false;
        }
    }

    // 接收UI状态变化的消息
    private void OnUIChange(FULLSCREENUI eUI)
    {
        CheckTuituUIOpen();
    }

    // 响应点击
    void OnClick()
    {
        // Can run in the same frame as a held-button sample; the distance check in SetDestination
        // keeps the second call from restarting the walk.
        ProcessPlayerControl();
    }

    void sendMyMovement(float fDelta, bool bCheckTime)
    {
        int iCurMapID = (int)Game.Instance().GetCurScene();
        SceneType eSceneType = Singleton<SYSSceneHelp>.Instance().GetPlayerSceneType(iCurMapID);

        // Reports are sent only from city scenes.
        if (eSceneType != SceneType.ST_CITY)
            return;

        if(bCheckTime)
        {
            m_fSendMoveTick += fDelta;
            // The tick keeps growing while idle. After 10 idle seconds, a new click sets m_bMoved
            // and the next frame sends a report at once, then resets the tick.
            if (m_fSendMoveTick < 3.0f || !m_bMoved)
                return;

            m_fSendMoveTick = 0.0f;
        }
       
        // With bCheckTime false, a report is sent regardless of m_bMoved or the tick.
        m_bMoved = false;

        sanguoprotocol.CSMove msg = new sanguoprotocol.CSMove();
        msg.prototype = 4;
        msg.posx = transform.position.x;
        msg.posz = transform.position.z;
        // Only x and z of the position and destination are sent; heights are dropped.
        msg.destposx = m_kNavAgent.destination.x;
        msg.destposz = m_kNavAgent.destination.z;
        msg.mapid = (int)Game.Instance().GetCurScene();
        Game.Instance().GetNetMsgSender().Send(msg, ProtocolType.CS_MOVE);
    }

    void OnMSGJoystickDrag(Vector2 kPos)
    {
        // Tiny inputs are ignored. Input (1,0) at speed 4.5 targets 2.25 units along world +x,
        // using world axes rather than the camera's.
        if (kPos.magnitude > 0.01f)
        {
            Vector3 kDes = new Vector3(kPos.x, 0, kPos.y);
            kDes *= m_kNavAgent.speed;
            SetDestination(transform.position + kDes * 0.5f);

            int iCurSceneID = (int)Game.Instance().GetCurScene();
            m_kDestMapID = iCurSceneID;
            SYSAreaPathSystem.Instance().m_kGotoDestMapID = 0;
        }
    }

    // 加载关卡后玩家放到传送门或者网络初始化的位置
    private void _setInitPlayerPos()
    {
        int iCurMapID = (int)Game.Instance().GetCurScene();

        SceneType eSceneType = Singleton<SYSSceneHelp>.Instance().GetPlayerSceneType(iCurMapID);
        // Outside cities, routing state is cleared and the player is left where the scene put
        // them.
        if(eSceneType != SceneType.ST_CITY)
        {
            SYSAreaPathSystem.Instance().m_iGotoDestNpcId = 0;
            SYSAreaPathSystem.Instance().m_kGotoDestMapID = 0;
            return;
        }

        // 记录当前地图id
        Singleton<GameGlobalData>.Instance().SetLastCityMapID(iCurMapID);

        // 从上一张在地图相同id的地图 
        int iLastMapID = Singleton<GameGlobalData>.Instance().GetLastMapID();

        // 记录新加载的地图
        Singleton<GameGlobalData>.Instance().SetLastMapID(iCurMapID);

        SceneType eLastSceneType =
            Singleton<SYSSceneHelp>.Instance().GetPlayerSceneType(iLastMapID);

        // 上一级为大地图 或者 第一次进入游戏
        Vector3 kInitPos = Vector3.zero;

        NavMeshAgent pkNavMeshAgent = gameObject.GetComponent<NavMeshAgent>();
        if(pkNavMeshAgent != null)
        {
            // The agent is disabled so the direct position write below is not overridden; it is
            // re-enabled after the write.
            pkNavMeshAgent.enabled = false;
            Debug.LogWarning("get");
        }

        // The start point depends on the previous scene type, the current map and the previous
        // map. Example: entering map 2 from map 3 after a city scene gives
        // (-11.4652,-0.289,-26.754).
        if (eLastSceneType == SceneType.ST_CITY || eLastSceneType == SceneType.ST_OTHER)
        {
            switch (iCurMapID)
            {
                case 3:    //面前是传送门 被控制关卡 位置
                    kInitPos = new Vector3(0.0f, 0.0f, 5.0f);
                    break;
                case 2:    //中央城池

                    if (iLastMapID == 3)            //前一张地图 
                    {
                        kInitPos = new Vector3(-11.4652f, -0.289f, -26.754f);
                    }
                    else if (iLastMapID == 4)
                    {
                        kInitPos = new Vector3(24.6072f, -0.502f, 1.91f); //起始点
                    }
                    else
                    {
                        kInitPos = new Vector3(-2.5f, -0.839f, -6.86f);
                    }

                    break;
                case 4: // 统率关卡
                    if (iLastMapID == 3)            //前一张地图 
                    {
                        kInitPos = new Vector3(1.668088f, 0.5970812f, -16.43353f);
                    }
                    else if (iLastMapID == 2)
                    {
                        kInitPos = new Vector3(11.0f, 0.751f, 26.05f);
                    }
                    break;
                default:
                    break;
            }
        }
        else if (eLastSceneType == SceneType.ST_BATTLEFIELD ||
                    eLastSceneType == SceneType.ST_Guild ||
                    eLastSceneType == SceneType.ST_CUPCOUNTRY )     //上一张地图是天下 或者 联盟 或者 争霸战
        {
            switch (iCurMapID)    //　计算相应位置 
            {
                case 3:
                    kInitPos = new Vector3(-10.46968f, -1.184284f, 66.07304f);
                    break;
                case 2:
                    kInitPos = new Vector3(13.75452f, 0.1040978f, 4.241956f);
                    break;
                case 4:
                    kInitPos = new Vector3(18.74251f, 0.7690367f, -1.951884f);
                    break;
                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("The last level type error!");
        }
        
        // Zero means no rule matched, so the scene's existing position is kept.
        if (kInitPos != Vector3.zero)
        {
            transform.localPosition = kInitPos;
        }

        if (pkNavMeshAgent != null)
        {
            pkNavMeshAgent.enabled = true;
        }

        // 寻路到销毁传送NPC处
        if (iLastMapID <= 0 || (iCurMapID != iLastMapID &&
                                 eLastSceneType != SceneType.ST_BATTLEFIELD) )
        {
            int iMapID = SYSAreaPathSystem.Instance().m_kGotoDestMapID;        //传递过来的目标MapID

            if (iMapID > 0)
            {
                if (iMapID != iCurMapID)       //寻路到入口点
                {
                    Vector3 kPos = SYSAreaPathSystem.Instance().
                        GetEnterPos((int)Game.Instance().GetCurScene(), iMapID);
                    SetDestination(kPos);
                    Singleton<GameGlobalData>.Instance().SetFindPathState(true);
                }
                else                           //寻路到目标NPC
                {
                    SceneType eSceneTypeNow =
                        Singleton<SYSSceneHelp>.Instance().GetPlayerSceneType(iMapID);
                    if (eSceneTypeNow == SceneType.ST_CITY)
                    {
                        Vector3 kPos = Vector3.zero;
                        CityHelper.GetRandomPositionAroundNpc(
                        SYSAreaPathSystem.Instance().m_iGotoDestNpcId, out kPos);

                        SetDestination(kPos, SYSAreaPathSystem.Instance().m_iGotoDestNpcId);
                        Singleton<GameGlobalData>.Instance().SetFindPathState(true); 
                    }
                }

                // Sends a report immediately, even if no destination was set above.
                sendMyMovement(Time.deltaTime, false);
            }
        }
    }
}
