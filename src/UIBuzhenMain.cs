/*
 * Runs the pre-battle formation screen: the player places up to five warriors and up to twenty
 * equipment items, sees the opponent and both sides' combat power, edits skill settings or
 * switches troop plan, then starts the battle or saves. Start builds the helper classes, each
 * cloning its template objects, and hooks button clicks and MessageHelper events.
 * MN_BuZhenObjClick, MN_SelectWarItem and MN_ShowPassiveIcon link a selected warrior to the tactic
 * buttons, the equipment tip and the passive icon. Update polls PlayerData dirty flags to redraw
 * after data changes. Fight and OnSaveClick save positions and skill settings, then send the
 * request that m_eBattleType selects, so battle type, group, level and config mode must be set
 * before Start runs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using sanguoprotocol;
public class UIBuzhenMain : MonoBehaviour
{
    // 是否通过确认框确认退出
    private bool m_bExitConfirm = false;
    #region control object
    /// <summary>
    /// Template for the player's warrior slots; UIMyWarriors clones it five times and then destroys
    /// it.
    /// </summary>
    public GameObject m_kWarriorItem;
    /// <summary>
    /// Template for the opponent slots; UIOpponents clones it five times and then destroys it.
    /// </summary>
    public GameObject m_kOpponentItem;
    /// <summary>
    /// Template for equipment slots; UIMyWarItems clones it twenty times under its parent and keeps
    /// it. SetWarItem also calls it to snap a drop position.
    /// </summary>
    public UIWarEquipment m_kWarItem;
    /// <summary>
    /// Template that InitNPCEquipment clones once per equipment row of the current level.
    /// </summary>
    public UIOpponentEquipmentItem m_kLevelEquipmentItem;
    /// <summary>
    /// Draggable battle-field background. A click on it clears every selection, LateUpdate clamps
    /// its position, and the cell and row highlights are reparented under it while a warrior is
    /// selected.
    /// </summary>
    public GameObject m_kBGBtn;
    public GameObject m_kAutoBtn;
    /// <summary>
    /// Texture swapped by SetAutoBtnActive between the on and off images of the auto-fight button.
    /// </summary>
    public UITexture m_kTexAutoBg;
    public GameObject m_kAnchor;
    public GameObject m_kFightBtn;
    public GameObject m_kBuduiBtn;
    public GameObject m_kFactoryBtn;
    public UILabel m_kLabMyZhanli;
    public UILabel m_kLabTargetZhanli;
    public GameObject m_kBtnTroops;

    public GameObject m_kBtnHelp;

    public UIWarFactory m_kPanelFactory;
    public GameObject m_kBtnSkill;
    public GameObject m_kBtnClose;

    /// <summary>
    /// Cell and row highlights; InitHighLight parks them under their own parents, and SetFloorType
    /// moves them onto the battle field at the selected warrior's position.
    /// </summary>
    public GameObject m_kHightCell;
    public GameObject m_kHighCellParent;
    public GameObject m_kHightRow;
    public GameObject m_kHighRowParent;

    public UIFriendSelectPanel m_kFriendPanel;

    public GameObject m_kPassiveIcon;
    public UITexture m_kTexPassiveIcon;
    /// <summary>
    /// Description of the passive skill behind the icon, stored by OnShowPassiveSkill and shown by
    /// OnShowPassiveTip while the icon is pressed.
    /// </summary>
    private string m_strPassiveDesc;
    #endregion
    // ui
    private UIMyWarriors m_kUI;
    /// <summary>
    /// Opponent warrior slots, filled from the level only for PVE, Challenge and Activity battles
    /// and hidden otherwise.
    /// </summary>
    private UIOpponents m_kUIOpponents;
    // 背包中装备
    private UIMyWarItems m_kUIWarItems;
    // 关卡装备
    private UIOpponentsEquipment m_kLevelEquipments;
    /// <summary>
    /// Tactic buttons shown for the selected warrior; unsubscribed from its message in OnDestroy.
    /// </summary>
    private UIZhanfa m_kUIZhanfa;
    /// <summary>
    /// Equipment description tip and its destroy button, driven by MN_SelectWarItem.
    /// </summary>
    private UIWarZhanfa m_kUIWarItemZhanfa;

    /// <summary>
    /// Floor kinds beside the equipment areas 0 to 2: a selected troop lights no floor but moves
    /// the highlight (TransparentFloor); UnableTouch clears the floor its troop lit.
    /// </summary>
    public enum FloorType
    {
        UnableTouch = -1,
        TransparentFloor = 3,
    }

    /// <summary>
    /// Opening parameters that stand for a battle type: the yellow-turban activity battle.
    /// </summary>
    public enum UIOpenPara
    {
        ZhanliOfUnZhanBattle = (int)EBattleType.EBT_Activity,
    }

    /// <summary>
    /// Selects the branches taken in Start, InitButton, Fight, SetZhanliText, OnTitleReturn and
    /// close; helpers copy it at construction, so later changes do not reach them.
    /// </summary>
    public EBattleType m_eBattleType = EBattleType.EBT_None;
    public int m_nGroupIndex = 0;         // 组队对战玩家在服务器列表中的id 本地就是该玩家的position 0，1，2
    public bool m_bAutoFight = false ;       // 休闲战斗,在好友，联盟，勋章列表内的操作
    public UInt32 m_uiEnemyPlayerID = 0; // 队伍对战玩家自己的ID或者是NPC的ID
    public int m_nChampionRegionId = 0;//冠军赛防守的战区id
    public int m_nChampionTroopIndex = 0;//冠军赛防守的军队id
    public int m_nChampionTroopZhanli = 0;//冠军赛防守的军队战力
    private GameObject m_kMarkObj;

    /// <summary>
    /// Tactic buttons handed to UIZhanfa; its click handler reads the first four entries, so the
    /// list needs at least four.
    /// </summary>
    public List<UIBuzhenZhanfaItem> m_kZhanfaBtnList;
    public GameObject m_kTip;
    public GameObject m_kWarItemDestroy;
    private UITip m_kPassiveTip;

    /// <summary>
    /// Zero means the fight button has not been accepted yet; Fight stores Time.time here to
    /// throttle repeat clicks.
    /// </summary>
    private float m_fFightClickTime = 0;    // 出战按钮最近点击时间
    /// <summary>
    /// Set by OnFightClick once the stranger-skill request goes out, so the request is sent at most
    /// once per screen; RefreshStrangerList ignores list changes until then.
    /// </summary>
    private bool m_bGotStrangerSkill;       // 是否收到服务器发来的陌生人技能信息
    public UInt32 m_uiTargetPlayerID = 0;   // 休闲战斗对手的玩家ID
    public UISkillConfig m_kPanelConfig;

    public UIPublicGuide m_kGuide;
    private bool m_bSkillConfigMode = false;

    /// <summary>
    /// Player's equipment collection, fetched once in Start; GetEquipmentByType filters it and the
    /// equipment guide shows only when it is non-empty.
    /// </summary>
    private EquipmentAsset m_kEquipmentAsset;       // 装备集合
    /// <summary>
    /// Working copy of the equipment deploy points for this battle type and group; rebuilt by
    /// InitEquipmentDeploy and edited by SetWarItem, DestoryWarItem and ModifWarItemPos.
    /// </summary>
    private EquipmentDeployAsset m_kEquipmentDeploy;// 装备部署点
    /// <summary>
    /// Placement-area floor tiles indexed by row band: SetFloorType lights tiles 0–6, 7–12 or 7–18
    /// by default, depending on the troop kind.
    /// </summary>
    public List<UITexture> m_kTexListFloor = new List<UITexture>();/*建造区域图片*/

    public UIGrid m_kGridLeft = null;
    public UIGrid m_kGridRight = null;

    public UILabel m_kLabMyName;
    public UILabel m_kLabEnemyName;

    /// <summary>
    /// Compared each Update with the DTI_Troops dirty flag; on a mismatch the warrior slots and
    /// combat power are redrawn and the new flag is stored. Starting at -2 makes the first Update
    /// redraw unless the flag happens to be -2.
    /// </summary>
    public int  m_nTroopsDirtyFlag = -2;

    /// <summary>
    /// Captured when the component is constructed, so Update redraws only on later training-card
    /// changes.
    /// </summary>
    private int m_nTrainingDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TrainingCardUpdate);

    // pve 等级
    public int m_nLevel = 1;
    /// <summary>
    /// Minimum gap in seconds between accepted Fight calls. Each accepted call doubles it while it
    /// is below 30, otherwise pins it to 30: 3, 6, 12, 24, 48, then 30 from the fifth accepted call
    /// on.
    /// </summary>
    private float m_fReClickTimeInterval = 3;
    /// <summary>
    /// Y positions of the side buttons, filled top to bottom by InitButton in troop, factory, skill
    /// order; three slots because at most three buttons are placed.
    /// </summary>
    private float[] fBtnPosYArr = {-85f,15f,115f };

    /// <summary>
    /// Plan index picked in OnChangePlan and sent by OnConfimChangePlan after the player confirms.
    /// </summary>
    private int m_nIndex;
    /// <summary>
    /// Maximum plan count, refreshed only in OnChangePlan; RefreshTroopPlan reads it for the button
    /// tint and sees 0 until a plan button has been clicked.
    /// </summary>
    private int m_nMaxTroopCount;

     void Awake()
    {
        // Starts the troop-head check at the current flag so Update rebuilds the heads only on a
        // later change; Start's RefreshTroopPlan draws them the first time.
        m_nTroopDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);

        // 3个队员阵法引导
        if (SYSBuduiSystem.GetWarriorCountInTroop() >= 3 && !PlayerData.Instance().IsGuideFinish(GUIDE_TYPE.GT_BuzhenZhanfa))
        {
            // Task dialog checks stay off while the three-warrior tactic guide is pending;
            // OnGuideFinish2 or OnDestroy turns them back on.
            Singleton<SYSTaskSystem>.Instance().SetCheckDialog(false);
        }

        // The friend helper panel stays hidden until OnFightClick opens it.
        m_kFriendPanel.gameObject.SetActive(false);
        m_kFriendPanel.Init();

        // 隐藏建造区域
        for (int i = 0; i < m_kTexListFloor.Count; ++i)
        {
            m_kTexListFloor[i].gameObject.SetActive(false);
        }
        m_kPassiveIcon.SetActive(false);
        // Registered in Awake rather than Start so tactic buttons built later can already
        // broadcast to it; removed in OnDestroy.
        MessageHelper.AddListener<int>(MessageName.MN_ShowPassiveIcon, OnShowPassiveSkill);

        // Shows the auto-fight state that the battle system holds from earlier sessions.
        SetAutoBtnActive(Singleton<SYSBattleSystem>.Instance().GetAuto(false));
    }

    private void SetAutoBtnActive(bool active)
    {
        // Picks the on or off image path from the flag and loads it into the auto button texture.
        string texname = string.Empty;

        if (active)
        {
            texname = "UI/Battlefield/Btn_AutoFightOn_Tex";
        }
        else
        {
            texname = "UI/Battlefield/Btn_AutoFightOff_Tex";
        }

        RenderUtility.LoadUITexture(m_kTexAutoBg,texname, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
    }

    /// <summary>
    /// 初始化装置部署点
    /// </summary>
    private void InitEquipmentDeploy()
    {
        // Builds a new deploy list with new entries copied field by field from the system's asset,
        // so edits on this screen change only the copy.
        m_kEquipmentDeploy = new EquipmentDeployAsset();
        m_kEquipmentDeploy.DeployData = new List<EquipmentDeployData>();
        EquipmentDeployAsset kAsset = Singleton<SYSBuduiSystem>.Instance().GetEquipmentDeployAsset(m_eBattleType, m_nGroupIndex);
        if (kAsset != null && kAsset.DeployData != null)
        {
            for (int i = 0; i < kAsset.DeployData.Count; ++i)
            {
                // Points with a NaN coordinate are dropped, so they never reach the equipment
                // slots or a later save.
                if (Single.IsNaN(kAsset.DeployData[i].fPosx) || Single.IsNaN(kAsset.DeployData[i].fPosy))
                {
                    continue;
                }
                EquipmentDeployData kData = new EquipmentDeployData();
                kData.EquipmentTypeID = kAsset.DeployData[i].EquipmentTypeID;
                kData.fPosx = kAsset.DeployData[i].fPosx;
                kData.fPosy = kAsset.DeployData[i].fPosy;
                m_kEquipmentDeploy.DeployData.Add(kData);
            }
        }
    }

    private void OnShowPassiveSkill(int nId)
    {
        // Zero is the hide signal that UIZhanfa.hideAllBtns broadcasts; an id missing from the
        // passive skill table also hides the icon.
        if (nId == 0)
        {
            m_kPassiveIcon.SetActive(false);
            return;
        }
        CSVPassiveSkill.Item item = CSVPassiveSkill.Instance().GetItem(nId);
        if(item == null)
        {
            m_kPassiveIcon.SetActive(false);
            return;
        }

        string strIcon = item.strIconName;
        RenderUtility.LoadUITexture(m_kTexPassiveIcon, strIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        // Kept for the press tip; the icon is only activated after both icon and text are loaded.
        m_strPassiveDesc = item.strDesc;

        m_kPassiveIcon.SetActive(true);
    }

    /// <summary>
    /// Ignores the step index and toggles the factory panel the same way a factory button click
    /// does.
    /// </summary>
    public void StartGuideStep(int nIndex)
    {
        OnFactoryClick(null);
    }

    // 用于Popup显示初始化
    private List<UIPortraitById> m_kListMyHead = new List<UIPortraitById>();
    /// <summary>
    /// Five enemy portraits under the right grid, created once by InitEnemyHead and filled by
    /// SetEnemyHead.
    /// </summary>
    private List<UIPortraitById> m_kListEnemyHead = new List<UIPortraitById>();

    public List<GameObject> m_kListChangePlan = new List<GameObject>();
    public List<UITexture> m_kListPlanTex = new List<UITexture>();

    private List<int> m_kListEnemyId = new List<int>();

    /// <summary>
    /// Plan in use when the screen was created; OnSaveClick treats a different current plan as a
    /// change worth confirming.
    /// </summary>
    private int m_nEnterUsingPlan =Singleton<SYSBuduiSystem>.Instance().GetUsingPlan();
    /// <summary>
    /// Last plan seen by Update; a different value from SYSBuduiSystem triggers RefreshTroopPlan.
    /// </summary>
    private int m_nUsingPlan = Singleton<SYSBuduiSystem>.Instance().GetUsingPlan();

    void Start()
    {
        // At this point m_kUI and m_kUIWarItems are still null, so RefreshTroopPlan only rebuilds
        // deploy data, own heads and plan buttons.
        InitEnemyHead();
        InitHighLight();
        RefreshTroopPlan();

        // Fetched before InitDeploy and before the equipment guide check below, both of which read
        // it.
        m_kEquipmentAsset = Singleton<SYSBuduiSystem>.Instance().GetEquipmentAsset();
        // Runs after RefreshTroopPlan has already filled m_kEquipmentDeploy, so the new equipment
        // slots get refreshed; the next line rebuilds the deploy list again.
        InitDeploy();
        InitEquipmentDeploy();
		// These three handlers link warrior and equipment selection to the tip, destroy button and
		// factory panel; all are removed in OnDestroy.
		MessageHelper.AddListener<int, int>(MessageName.MN_BuZhenObjClick, SelectWarriors);
        MessageHelper.AddListener<int>(MessageName.MN_DestroyWarItem, DestoryWarItem);
        MessageHelper.AddListener<int, string>(MessageName.MN_SelectWarItem, SelectWarItem);
        MessageHelper.AddListener(MessageName.MN_ChangeTroopPlan, RefreshTroopPlan);

        m_bGotStrangerSkill = false;

        // The helpers copy m_eBattleType and m_nGroupIndex here; UIMyWarriors and UIOpponents
        // destroy their templates after cloning.
        m_kUI = new UIMyWarriors(m_kWarriorItem, m_eBattleType, m_nGroupIndex);
        m_kUIOpponents = new UIOpponents(m_kOpponentItem);
        // UIZhanfa subscribes to MN_BuZhenObjClick and hides its buttons at once, which also
        // broadcasts 0 to hide the passive icon.
        m_kUIZhanfa = new UIZhanfa(m_kZhanfaBtnList, m_eBattleType, m_nGroupIndex);
        m_kUIWarItemZhanfa = new UIWarZhanfa(m_kTip, m_kWarItemDestroy, m_eBattleType);

        UIEventListener.Get(m_kAutoBtn).onClick += OnAutoClick;

        UIEventListener.Get(m_kFightBtn).onClick += OnFightClick;
        UIEventListener.Get(m_kBuduiBtn).onClick += OnBuduiClick;

        UIEventListener.Get(m_kFactoryBtn).onClick += OnFactoryClick;
        UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
        UIEventListener.Get(m_kPanelConfig.m_kBtnSave).onClick += OnSaveClick;
        UIEventListener.Get(m_kBtnClose).onClick += OnTitleReturn;
        UIEventListener.Get(m_kPassiveIcon).onPress += OnShowPassiveTip;
        UIEventListener.Get(m_kBtnSkill).onClick += OnShowSkillConfig;

        // Every plan button shares OnChangePlan, which tells them apart by comparing the clicked
        // object with list entries 0 to 2.
        for (int i = 0; i < m_kListChangePlan.Count; ++i)
        {
            UIEventListener.Get(m_kListChangePlan[i]).onClick += OnChangePlan;
        }

        // A friend pick in the panel routes to OnConfirmClick, which sends the helper request and
        // then calls Fight.
        m_kFriendPanel.SetSelectFriendFunc(OnConfirmClick);

        MessageHelper.AddListener<int>(MessageName.MN_StoryIDChanged, OnStoryChanged);

        // Level-based battles show the level's opponents; only PVE or Challenge level 11 can
        // trigger the troop guide, and every other type hides the opponent slots.
        switch(m_eBattleType)
        {
            case EBattleType.EBT_PVE:
            case EBattleType.EBT_Challenge:
                ShowPVE(m_nLevel);
                if (m_nLevel == 11 && !PlayerData.Instance().IsGuideFinish(GUIDE_TYPE.GT_BuzhenBudui))
                {
                    Game.Instance().GetGuide().Show(GUIDE_TYPE.GT_BuzhenBudui, gameObject);

                }
                break;
            case EBattleType.EBT_Activity:
                ShowPVE(m_nLevel);
                break;
            default:
                m_kUIOpponents.Hide();
                break;
        }

        // Auto fight is hidden for the competitive types listed; in casual fights it is hidden
        // when the stored "CasualAutoFight" preference is "1".
        switch (m_eBattleType)
        {
            case EBattleType.EBT_Competitor:
            case EBattleType.EBT_CupTeam:
            case EBattleType.EBT_Guild:
            case EBattleType.EBT_Global:
            case EBattleType.EBT_PVP_CASUALFIGHT_AUTO:
            case EBattleType.EBT_TopTeam:
                m_kAutoBtn.SetActive(false);
                break;
            case EBattleType.EBT_Casual_Fight:
                m_kAutoBtn.SetActive(PlayerPrefs.GetString("CasualAutoFight") != "1");
                break;
            default:
                m_kAutoBtn.SetActive(true);
                break;
        }

        SetZhanliText();
        InitButton();
        UIEventListener.Get(m_kBGBtn).onClick += OnBattlePanelClick;

        // The tactic guide needs three or more warriors, no config mode and an unfinished guide;
        // its finish handler turns task dialog checks back on.
        if(!m_bSkillConfigMode && SYSBuduiSystem.GetWarriorCountInTroop() >= 3 && !PlayerData.Instance().IsGuideFinish(GUIDE_TYPE.GT_BuzhenZhanfa))
        {
            Game.Instance().GetGuide().Show(GUIDE_TYPE.GT_BuzhenZhanfa, gameObject);
            Game.Instance().GetGuide().m_kFinishGuide += OnGuideFinish2;
        }

        // The equipment guide appears only with the factory feature open, the guide unfinished and
        // at least one owned equipment item.
        if(SYSInfoSystem.Instance().IsOpened(InfoType.EquipmentFactory) && !PlayerData.Instance().IsGuideFinish(GUIDE_TYPE.GT_EquipmentSet)
            && m_kEquipmentAsset != null && m_kEquipmentAsset.AssetData.Count > 0)
        {
            m_kGuide.gameObject.SetActive(true);
            m_kGuide.Init(GUIDE_TYPE.GT_EquipmentSet);
        }
        else
        {
            m_kGuide.gameObject.SetActive(false);
        }


        // Battle-troop types hide the troop and auto buttons even when the switch above has just
        // shown auto.
        if (SYSBuduiSystem.IsBattleTroop(m_eBattleType))
        {
            m_kBtnTroops.SetActive(false);
            m_kAutoBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Separate from m_nTroopsDirtyFlag; it only decides when InitMyHead rebuilds the player's
    /// portraits.
    /// </summary>
    private int m_nTroopDirty = -1;

    private void InitMyHead()
    {
        // Portraits are created once, five at 0.45 scale and hidden; later calls only reassign
        // ids.
        if(m_kListMyHead.Count == 0)
        {
            for(int i = 0; i < 5; ++i)
            {
                UIPortraitById item = UICardFactory.GetUIPortraitById();
                UIManager.AddChild(m_kGridLeft.gameObject, item.gameObject);
                item.gameObject.SetActive(false);
                //设置头像大小
                item.gameObject.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                m_kListMyHead.Add(item);
            }
        }

        // set portraitbyId
        for (int i = 0; i < 5; ++i)
        {
            int nCsvId = 0;
            // Battle-troop types read the commander from the troop system by slot and group;
            // others read the commander card guid from the player's troop data.
            if(SYSBuduiSystem.IsBattleTroop(m_eBattleType))
            {
                WarriorDesc kWarriorDesc = SYSBuduiSystem.GetTroopWarrior(i, m_eBattleType, m_nGroupIndex);
                if(kWarriorDesc != null)
                {
                    nCsvId = kWarriorDesc.csvid;
                }
            }
            else
            {
                SCDataTroops kTroops = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
                // Indexes troops 0 to 4 directly, so the troop data needs at least five entries.
                if (kTroops.troops[i].commandercardguid != SYSCardSystem.INVALID_GUID)
                {
                    Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(kTroops.troops[i].commandercardguid);
                    nCsvId = kCard.GetCsvId();
                }
            }
            // A csv id of 0 means the slot has no commander, and its portrait is hidden.
            if (nCsvId != 0)
            {
                m_kListMyHead[i].SetId(nCsvId);
            }
            else
            {
                m_kListMyHead[i].gameObject.SetActive(false);
            }
        }
        m_kGridLeft.repositionNow = true;
    }

    //初始化敌方头像
    private void InitEnemyHead()
    {
        // Only the first call creates the five portraits at 0.5 scale; SetEnemyHead also calls
        // this in case Start has not run yet.
        if(m_kListEnemyHead.Count == 0)
        {
            for(int i = 0; i < 5; ++i)
            {
                UIPortraitById item = UICardFactory.GetUIPortraitById();
                UIManager.AddChild(m_kGridRight.gameObject, item.gameObject);
                item.gameObject.SetActive(false);
                //设置头像大小
                item.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                m_kListEnemyHead.Add(item);
            }
            m_kGridRight.repositionNow = true;
        }
    }

    private void InitButton()
    {
        // Config mode hides the fight button, zeroes the target combat power and shows the save
        // button; normal mode shows fight and hides the config panel and save button.
        if (m_bSkillConfigMode)
        {
            m_kFightBtn.SetActive(false);
            m_kLabTargetZhanli.text = "0";
            m_kPanelConfig.SetParent(gameObject);
            m_kPanelConfig.m_kBtnSave.gameObject.SetActive(true);
            m_kBtnSkill.SetActive(SYSInfoSystem.Instance().IsOpened(InfoType.Common));
            m_kBuduiBtn.SetActive(SYSInfoSystem.Instance().IsOpened(InfoType.Common));
            m_kFactoryBtn.SetActive(SYSInfoSystem.Instance().IsOpened(InfoType.EquipmentFactory));
        }
        else
        {
            m_kFightBtn.SetActive(true);
            m_kPanelConfig.gameObject.SetActive(false);
            m_kPanelConfig.m_kBtnSave.gameObject.SetActive(false);
            m_kBtnSkill.SetActive(SYSInfoSystem.Instance().IsOpened(InfoType.Common));
            m_kFactoryBtn.SetActive(SYSInfoSystem.Instance().IsOpened(InfoType.EquipmentFactory));
            m_kBuduiBtn.SetActive(SYSInfoSystem.Instance().IsOpened(InfoType.Common));
        }

        // Battle-troop types never show the troop or factory buttons, whatever the branch above
        // set.
        if (SYSBuduiSystem.IsBattleTroop(m_eBattleType))
        {
            m_kBuduiBtn.SetActive(false);
            m_kFactoryBtn.SetActive(false);
        }

        // Visible buttons are packed from the first Y slot. For example, with the troop button
        // hidden and factory and skill shown, factory goes to -85 and skill to 15.
        int iCount = 0;
        if (m_kBuduiBtn.activeSelf)
        {
            m_kBuduiBtn.transform.localPosition = new Vector3(m_kBuduiBtn.transform.localPosition.x, fBtnPosYArr[iCount], -1);
            ++iCount;
        }

        if (m_kFactoryBtn.activeSelf)
        {
            m_kFactoryBtn.transform.localPosition = new Vector3(m_kFactoryBtn.transform.localPosition.x, fBtnPosYArr[iCount], -1);
            ++iCount;
        }

        if (m_kBtnSkill.activeSelf)
        {
            m_kBtnSkill.transform.localPosition = new Vector3(m_kBtnSkill.transform.localPosition.x, fBtnPosYArr[iCount], -1);
            ++iCount;
        }
    }

    private void OnShowSkillConfig(GameObject kGo)
    {
        // The panel is initialised with the current battle type and group each time before it is
        // shown.
        m_kPanelConfig.Init(m_eBattleType, m_nGroupIndex);
        m_kPanelConfig.gameObject.SetActive(true);
    }

    private void OnStoryChanged(int nCurId)
    {
        // Reads the story id for this guide from the "Task" section of the ini config, with 64 as
        // the fallback.
        int nStoryId = Singleton<UT_IniConfigSystem>.Instance().GetIntValue("Task", "story_buzhen", 64);
        if (nCurId == nStoryId && !PlayerData.Instance().IsGuideFinish(GUIDE_TYPE.GT_BuzhenZhuangbei))
        {
            Game.Instance().GetGuide().Show(GUIDE_TYPE.GT_BuzhenZhuangbei, gameObject);
        }
    }

    private void OnGuideFinish2()
    {
        // Unsubscribes itself so it runs once, then turns back on the task dialog checks that
        // Awake turned off.
        Game.Instance().GetGuide().m_kFinishGuide -= OnGuideFinish2;
        Singleton<SYSTaskSystem>.Instance().SetCheckDialog(true);
    }

    void OnEnable()
    {
        // Swaps in this screen's music every time it is enabled; OnDisable restores the previous
        // music.
        playAudio();
        // Activating and then deactivating leaves the config panel hidden on every enable.
        m_kPanelConfig.gameObject.SetActive(true);
        m_kPanelConfig.gameObject.SetActive(false);
        // Returns the cell and row highlights to their own parents, off the battle field.
        InitHighLight();
    }

    void OnDisable()
    {
        stopAudio();
    }

    void OnDestroy()
    {
        // The helper classes subscribed to MessageHelper themselves and must unsubscribe here, or
        // the message system keeps calling them after this screen is gone.
        if (m_kUIZhanfa != null)
        {
            m_kUIZhanfa.RemoveEvent();
        }
        if (m_kUIWarItemZhanfa != null)
        {
            m_kUIWarItemZhanfa.RemoveEvent();
        }
        m_kUI = null;
        m_kUIOpponents = null;
        m_kUIZhanfa = null;

        m_fFightClickTime = 0;

        // Turns task dialog checks back on, since Awake may have turned them off for the tactic
        // guide.
        Singleton<SYSTaskSystem>.Instance().SetCheckDialog(true);
        MessageHelper.RemoveListener<int>(MessageName.MN_StoryIDChanged, OnStoryChanged);
        // MN_SelectWarItem may already be removed by OnTitleReturn; this removes it again on
        // destroy.
        MessageHelper.RemoveListener<int>(MessageName.MN_DestroyWarItem, DestoryWarItem);
        MessageHelper.RemoveListener<int, string>(MessageName.MN_SelectWarItem, SelectWarItem);
        MessageHelper.RemoveListener<int, int>(MessageName.MN_BuZhenObjClick, SelectWarriors);
        MessageHelper.RemoveListener<int>(MessageName.MN_ShowPassiveIcon, OnShowPassiveSkill);
        MessageHelper.RemoveListener(MessageName.MN_ChangeTroopPlan, RefreshTroopPlan);
    }

    private void playAudio()
    {
        // Pauses the scene or guild music only when the screen that owns it is open, then plays
        // the formation music on the UI music channel.
        if (Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_MAIN))
        {
            AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_SCENE_BGM);
        }
        if (Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_Guild_War_Battle))
        {
            AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_Guild);
        }

        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_BGM, "UIBuzhen/buzhenMusic", true);
    }

    private void stopAudio()
    {
        // Mirrors playAudio: resumes whichever music it paused and releases the formation music
        // clip.
        if (Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_MAIN))
        {
            AudioPlayer.Instance().Resume(AUDIO_TYPE.AT_SCENE_BGM);
        }
        if (Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_Guild_War_Battle))
        {
            AudioPlayer.Instance().Resume(AUDIO_TYPE.AT_Guild);
        }
        AudioPlayer.Instance().Release("UIBuzhen/buzhenMusic");
    }

    void Update()
    {
        // A troop data change redraws the slots and combat power, then broadcasts -1, which clears
        // the warrior selection, tactic buttons and passive icon.
        if (m_nTroopsDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops))
        {
            m_kUI.RefreshUI();
            SetZhanliText();

            m_nTroopsDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
            MessageHelper.Broadcast<int,int>(MessageName.MN_BuZhenObjClick, -1, 0);
        }

        //训练卡状态发生改变
        int trainingDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TrainingCardUpdate);
        // A training-card change is handled the same way as a troop change.
        if (trainingDirtyFlag != m_nTrainingDirtyFlag)
        {
            m_kUI.RefreshUI();
            SetZhanliText();
            m_nTrainingDirtyFlag = trainingDirtyFlag;
            MessageHelper.Broadcast<int,int>(MessageName.MN_BuZhenObjClick, -1, 0);
        }

        m_kUI.Update();
        RefreshStrangerList();
        // Portraits follow the troop flag through their own stored value, independent of the slot
        // redraw above.
        int nTroopDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
        if(nTroopDirty != m_nTroopDirty)
        {
            m_nTroopDirty = nTroopDirty;
            InitMyHead();
        }

        // Any plan change reported by SYSBuduiSystem rebuilds deploy data, slots, heads and plan
        // buttons.
        int nUsingPlan = Singleton<SYSBuduiSystem>.Instance().GetUsingPlan();
        if(m_nUsingPlan != nUsingPlan)
        {
            m_nUsingPlan = nUsingPlan;
            RefreshTroopPlan();
        }

        // Re-evaluates the skill button prompt every frame.
        RefreshButton();
    }

    private int m_nStrangerListDirtyFlag = -1;

    void RefreshStrangerList()
    {
        int curStrangerListDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_StrangerSkill);
        // Until the stranger-skill request goes out, the stored flag tracks the current one, so
        // earlier list changes never fill the panel.
        if (!m_bGotStrangerSkill)
        {
            m_nStrangerListDirtyFlag = curStrangerListDirtyFlag;
        }
        // The first flag change after the request adds each non-null entry to the friend panel and
        // repositions its grid.
        if (curStrangerListDirtyFlag != m_nStrangerListDirtyFlag)
        {
            m_nStrangerListDirtyFlag = curStrangerListDirtyFlag;

            FriendReqList kList = PlayerData.Instance().GetDataObject<FriendReqList>(DataTypeIndex.DTI_StrangerSkill);

            if (kList == null)
            {
                return;
            }
            if (kList.kFriendReqList == null)
            {
                return;
            }

            int nMaxCount = kList.kFriendReqList.Count;
            for (int i = 0; i < nMaxCount; ++i)
            {
                if (kList.kFriendReqList[i] == null)
                {
                    continue;
                }

                m_kFriendPanel.AddItem(kList.kFriendReqList[i]);
            }

            if (m_kFriendPanel.m_kGirdBase == null)
            {
                return;
            }
            UIGrid kGrid = m_kFriendPanel.m_kGirdBase.GetComponent<UIGrid>();
            if (kGrid != null)
            {
                kGrid.Reposition();
            }
        }
    }

    void LateUpdate()
    {
        // Runs after Update so drags applied this frame are clamped before rendering.
        restrictBattlePanelMove();
    }

    public void ShowPVE(int nLevel)
    {
        m_kUIOpponents.ShowPVE(nLevel);
    }

    /// <summary>
    /// Public battle-field grid metrics: 64-unit cells in a 7-row by 11-column grid.
    /// </summary>
    public static float ms_fCellWidth = 64.0f;
    public static int ms_nCellRow = 7;
    public static int ms_nCellCol = 11;

    public void OnBuduiClick(GameObject go)
    {
        // Opens the troop screen and passes the battle type as an int.
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUDUI, (int)m_eBattleType);
    }

    public void OnFactoryClick(GameObject kGo)
    {
        // Opening or closing the factory always hides the equipment tip and destroy button first.
        m_kTip.SetActive(false);
        m_kWarItemDestroy.SetActive(false);
        // Toggles the factory panel and resets its position only when it opens.
        bool bActive = !m_kPanelFactory.gameObject.activeSelf;
        m_kPanelFactory.gameObject.SetActive(bActive);
        if (bActive)
        {
            m_kPanelFactory.ResetPos();
        }
    }

    bool CanShowFriend()
    {
        bool bCan = false;
        // Friend helpers are offered in PVE and Challenge, and in Activity unless the current
        // activity is type 5, the type that close() handles as SYSActivityYellowBattle; a missing
        // activity also gives false.
        if (m_eBattleType == EBattleType.EBT_PVE || m_eBattleType == EBattleType.EBT_Challenge)
        {
            bCan = true;
        }
        else if (m_eBattleType == EBattleType.EBT_Activity)
        {
            int nActivityId = Singleton<SYSActivitySystem>.Instance().GetCurrentActivityID();
            SYSAcivityBase kActivity = Singleton<SYSActivitySystem>.Instance().GetAcivity(nActivityId);
            if (kActivity != null && kActivity.m_iAcivityType != 5)
            {
                bCan = true;
            }
        }

        return bCan;
    }

    public void OnAutoClick(GameObject go)
    {
        // Flips the stored auto state and redraws the button from the value read back.
        Singleton<SYSBattleSystem>.Instance().SwitchAuto(false);
        SetAutoBtnActive(Singleton<SYSBattleSystem>.Instance().GetAuto(false));
    }

    public void OnFightClick(GameObject go)
    {
        if(m_eBattleType == EBattleType.EBT_PVE || m_eBattleType == EBattleType.EBT_Challenge)
        {
            // PVE and Challenge are refused once the card count is within 50 of MAX_CARD_COUNT,
            // and the player gets the full-inventory message instead.
            if (Singleton<SYSCardSystem>.Instance().GetAllCardGuid().Count >= SYSCardSystem.MAX_CARD_COUNT - 50)
            {
                Singleton<UIManager>.Instance().ShowMessageUI(ConstString.CardCopiesFull);
                return;
            }
        }

        // Types without friend helpers fight at once; the rest open the helper panel, and the
        // fight starts from OnConfirmClick.
        if (!CanShowFriend())
        {
            Fight();
            return;
        }

        // 请求陌生人的技能信息
        if (!m_bGotStrangerSkill)
        {
            GameEvent kMsg = new GameEvent();
            kMsg.eventtype = 460;
            Game.Instance().GetNetMsgSender().Send(kMsg, ProtocolType.CS_STRANGER_SKILL);
            m_bGotStrangerSkill = true;
        }

        m_kFriendPanel.gameObject.SetActive(true);
        ResourceMgr.ReplayAnimatioinForwards(m_kFriendPanel.gameObject, 1.5f);
    }

    // 确定开始战斗
    public void OnConfirmClick(int iPlayerID)
    {
        // A non-zero id sends the friend-skill request (event 462) with that id and records it as
        // the last battle friend; 0 means no helper and records 0.
        if (iPlayerID != 0)
        {
            GameEvent kMsg = new GameEvent();
            kMsg.eventtype = 462; // 选好友技能
            kMsg.intparam = new List<int>();
            kMsg.intparam.Add(iPlayerID);
            Game.Instance().GetNetMsgSender().Send(kMsg, ProtocolType.CS_FRIEND_REQ_SKILL);
            Singleton<SYSFriendSystem>.Instance().SetLastBattleFriendID(iPlayerID);
        }
        else
        {
            Singleton<SYSFriendSystem>.Instance().SetLastBattleFriendID(0);
        }

        Fight();
    }
    // output
    // -> event msg send
    private void Fight()
    {
        // The first call always passes because the click time is still 0; later calls within the
        // current interval return without doing anything.
        if (!Mathf.Approximately(m_fFightClickTime, 0) && Mathf.Abs(m_fFightClickTime - Time.time) < m_fReClickTimeInterval)
        {
            return;
        }
        m_fFightClickTime = Time.time;
        if(m_fReClickTimeInterval < 30)
        {
            m_fReClickTimeInterval += m_fReClickTimeInterval;
        }
        else
        {
            m_fReClickTimeInterval = 30;
        }
        // Positions and skill settings are saved before any battle request, so the request goes
        // out with the current layout.
        SavePosition();
        SaveSkillConfig();

        if (m_eBattleType == EBattleType.EBT_PVE || m_eBattleType == EBattleType.EBT_Challenge)
        {
            CSBattle kMsg = new CSBattle();
            // PVE and Challenge send CSBattle with prototype 7 and the level as battleValue.
            kMsg.prototype = 7;
            kMsg.battleType = (int)m_eBattleType;
            kMsg.battleValue = m_nLevel;

            //osslog
            OSSLog.Level.ELevelType levelType;
            // The log category comes from the level id: below 1000 normal, 1000–1999 advanced,
            // 2000–2999 challenge, 3000 and above normal again. For example, level 1502 logs as
            // advanced.
            if (m_nLevel < 1000)
            {
                levelType = OSSLog.Level.ELevelType.normal;
            }
            else if (m_nLevel < 2000)
            {
                levelType = OSSLog.Level.ELevelType.advanced;
            }
            else if (m_nLevel < 3000)
            {
                levelType = OSSLog.Level.ELevelType.challenge;
            }
            else
            {
                levelType = OSSLog.Level.ELevelType.normal;
            }

            OSSLog.Level.Start(levelType, m_nLevel);
            // Logs a fixed energy cost of 5, whatever the level.
            OSSLog.Level.EnergyConssume(levelType, 5);
            if (m_eBattleType == EBattleType.EBT_Challenge)
            {
                // Challenge sends its index-change request before the battle request goes out.
                Singleton<SYSChallengeSystem>.Instance().SendChangeIndexRequest();
            }

            Game.Instance().GetNetMsgSender().Send(kMsg, ProtocolType.CS_BATTLE);
        }
        else if( m_eBattleType == EBattleType.EBT_PVP)
        {
            MessageHelper.Broadcast(MessageName.MN_StartPlunderPVP);
            OSSLog.Fengdi.Rob();
        }
        else if (m_eBattleType == EBattleType.EBT_Activity)
        {
            GameEvent kMsg = new GameEvent();
            kMsg.intparam = new List<int>();

            int nActivityId = Singleton<SYSActivitySystem>.Instance().GetCurrentActivityID();
            CSVActivity.Item kItem = CSVActivity.Instance().GetItem(nActivityId);
            // An unknown activity returns before the wait screen and click sound below.
            if (kItem == null)
            {
                return;
            }

            // Activity types 1 and 2 add the activity id and then 2 or 3; type 5 sends its own
            // fight request and clears battle info. Only type 17 clears bDefaultEvent, so every
            // other type also sends CS_ACTIVITY_EVENT.
            bool bDefaultEvent = true;
            if (kItem.nType == 1)
            {
                kMsg.intparam.Add(nActivityId);
                kMsg.intparam.Add(2);
            }
            else if (kItem.nType == 2)
            {
                kMsg.intparam.Add(nActivityId);
                kMsg.intparam.Add(3);
            }
            else if (kItem.nType == 5)
            {
                SYSActivityYellowBattle kRefActivity = (SYSActivityYellowBattle)Singleton<SYSActivitySystem>.Instance().GetAcivity((int)nActivityId);
                kRefActivity.SendFightReq();
                kRefActivity.ClearBattleInfo();
            }
            else if(kItem.nType == 17)//极光试炼挑战
            {
                Singleton<SYSEventSystem>.Instance().SendGameEvent((int)CommandID.EQUIPMENT_FACTORY_RUNE_EQUIP_LEVEL_MODE, Singleton<SYSEquipmentSystem>.Instance().m_CurModeType, nActivityId);
                bDefaultEvent = false;
            }

            if (bDefaultEvent)
            {
                Game.Instance().GetNetMsgSender().Send(kMsg, ProtocolType.CS_ACTIVITY_EVENT);
            }
        }
        else if (m_eBattleType == EBattleType.EBT_Arena_PVP || m_eBattleType == EBattleType.EBT_Arena_PVE)
        {
            Singleton<SYSEventSystem>.Instance().SendGameEvent((int)CommandID.ARENA_BATTLE_COMBAT_START, 0);
        }
        else if(m_eBattleType == EBattleType.EBT_Casual_Fight)
        {
            // Casual fight sends the target player id and 1 or 0 for auto fight.
            GameEvent kMsg = new GameEvent();
            kMsg.eventtype = 1;
            kMsg.intparam = new List<int>();
            kMsg.intparam.Add((int)m_uiTargetPlayerID);
            kMsg.intparam.Add(m_bAutoFight ? 1 : 0);
            Game.Instance().GetNetMsgSender().Send(kMsg, ProtocolType.CS_CASUAL_FIGHT);
        }
        else if (m_eBattleType == EBattleType.EBT_PVN_CASUALFIGHT)
        {
            // The champion defence fight sends target id, the WuXieTianXia fight kind, region id
            // and troop index, all set through SetChampionData.
            GameEvent kMsg = new GameEvent();
            kMsg.eventtype = 1;
            kMsg.intparam = new List<int>();
            kMsg.intparam.Add((int)m_uiTargetPlayerID);
            kMsg.intparam.Add((int)ECasualFightType.WuXieTianXia);
            kMsg.intparam.Add((int)m_nChampionRegionId);
            kMsg.intparam.Add(m_nChampionTroopIndex);
            Game.Instance().GetNetMsgSender().Send(kMsg, ProtocolType.CS_CASUAL_FIGHT);
        }
        else if(m_eBattleType == EBattleType.EBT_Cupcountry_PVP)
        {
            // Cup country sets its PVP and re-enter flags before requesting the start with 1;
            // close() sends 0 instead.
            Singleton<SYSCupCountrySystem>.Instance().SetPVPFlag(true);
            Singleton<SYSCupCountrySystem>.Instance().m_kReEnter = true;
            Singleton<SYSCupCountrySystem>.Instance().OnReqCupCountryPVPStart(1);              //1 start
        }

        // Every path that does not return early reaches this, including battle types with no
        // branch above.
        Singleton<SYSMsgWaitSystem>.Instance().DisableScreenWaitForMsg((int)ProtocolType.SC_BATTLE_RESULT, 0.5f, 5.0f);

        //点击音效
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_WIDGET, "Common/ceremony");

    }

    private void OnBattlePanelClick(GameObject kGo)
    {
        // Clicking empty field broadcasts -1 to both selection messages, which hides the tactic
        // buttons, passive icon, tip and destroy button.
        MessageHelper.Broadcast<int,int>(MessageName.MN_BuZhenObjClick, -1, 0);
        MessageHelper.Broadcast<int, string>(MessageName.MN_SelectWarItem, -1, string.Empty);
    }

    private void restrictBattlePanelMove()
    {
        // Clamps the field's local position to x -440..735 and y -345..638; for example, a drag to
        // (800, -400) ends at (735, -345).
        Vector3 vPos = m_kBGBtn.transform.localPosition;
        vPos.x = Mathf.Min(vPos.x, 735f);
        vPos.y = Mathf.Min(vPos.y, 638f);

        vPos.x = Mathf.Max(vPos.x, -440f);
        vPos.y = Mathf.Max(vPos.y, -345f);
        m_kBGBtn.transform.localPosition = vPos;
    }

    void SetZhanliText()
    {
        int nZhanli = 0;
        // Own combat power always updates first, so an early return below leaves only the target
        // label unchanged.
        m_kLabMyZhanli.text = SYSBuduiSystem.GetTotalBattleWarriorZhanli().ToString();
        if (m_eBattleType == EBattleType.EBT_PVE || m_eBattleType == EBattleType.EBT_Activity || m_eBattleType == EBattleType.EBT_Challenge)
        {
            // Level-based target power is the sum, over the level's five warriors, of (force +
            // intelligence + troops) truncated to int and then doubled. For example, 10.6 + 20.3 +
            // 30.4 = 61.3 becomes 61, then 122.
            CSVLevel.Item item = CSVLevel.Instance().GetItem(m_nLevel);
            if (item == null)
            {
                return;
            }

            CSVLevelWarriors.Item levelItem;
            levelItem = CSVLevelWarriors.Instance().GetItem(item.nWarrior0);
            if (levelItem != null)
            {
                nZhanli += (int)(levelItem.fForce + levelItem.fIntelligence + levelItem.fTroops) * 2;
            }

            levelItem = CSVLevelWarriors.Instance().GetItem(item.nWarrior1);
            if (levelItem != null)
            {
                nZhanli += (int)(levelItem.fForce + levelItem.fIntelligence + levelItem.fTroops) * 2;
            }

            levelItem = CSVLevelWarriors.Instance().GetItem(item.nWarrior2);
            if (levelItem != null)
            {
                nZhanli += (int)(levelItem.fForce + levelItem.fIntelligence + levelItem.fTroops) * 2;
            }

            levelItem = CSVLevelWarriors.Instance().GetItem(item.nWarrior3);
            if (levelItem != null)
            {
                nZhanli += (int)(levelItem.fForce + levelItem.fIntelligence + levelItem.fTroops) * 2;
            }

            levelItem = CSVLevelWarriors.Instance().GetItem(item.nWarrior4);
            if (levelItem != null)
            {
                nZhanli += (int)(levelItem.fForce + levelItem.fIntelligence + levelItem.fTroops) * 2;
            }
        }
        else if (m_eBattleType == EBattleType.EBT_Arena_PVP)
        {
            // Arena PVP takes the opponent's combat power directly from the arena battle info.
            ArenaBattleInfo kInfo = PlayerData.Instance().GetDataObject<ArenaBattleInfo>(DataTypeIndex.DTI_ArenaBattleInfo);
            if (kInfo != null)
            {
                nZhanli = kInfo.iZhanli;
            }
        }
        else if (m_eBattleType == EBattleType.EBT_Arena_PVE)
        {
            // Arena PVE applies the same five-warrior formula to the level named by the arena
            // info's iParam.
            ArenaBattleInfo kInfo = PlayerData.Instance().GetDataObject<ArenaBattleInfo>(DataTypeIndex.DTI_ArenaBattleInfo);
            if (kInfo == null)
            {
                return;
            }
            CSVLevel.Item item = CSVLevel.Instance().GetItem(kInfo.iParam);
            if (item == null)
            {
                return;
            }
            CSVLevelWarriors.Item levelItem;
            levelItem = CSVLevelWarriors.Instance().GetItem(item.nWarrior0);
            if (levelItem != null)
            {
                nZhanli += (int)(levelItem.fForce + levelItem.fIntelligence + levelItem.fTroops) * 2;
            }

            levelItem = CSVLevelWarriors.Instance().GetItem(item.nWarrior1);
            if (levelItem != null)
            {
                nZhanli += (int)(levelItem.fForce + levelItem.fIntelligence + levelItem.fTroops) * 2;
            }

            levelItem = CSVLevelWarriors.Instance().GetItem(item.nWarrior2);
            if (levelItem != null)
            {
                nZhanli += (int)(levelItem.fForce + levelItem.fIntelligence + levelItem.fTroops) * 2;
            }

            levelItem = CSVLevelWarriors.Instance().GetItem(item.nWarrior3);
            if (levelItem != null)
            {
                nZhanli += (int)(levelItem.fForce + levelItem.fIntelligence + levelItem.fTroops) * 2;
            }

            levelItem = CSVLevelWarriors.Instance().GetItem(item.nWarrior4);
            if (levelItem != null)
            {
                nZhanli += (int)(levelItem.fForce + levelItem.fIntelligence + levelItem.fTroops) * 2;
            }
        }
        else if (m_eBattleType == EBattleType.EBT_Casual_Fight)
        {
            // Casual fight uses the remote player's cached combat power, or 0 when no details are
            // cached.
            SYSRemotePlayerSystem.RemotePlayerDetailedInfo kInfo = Singleton<SYSRemotePlayerSystem>.Instance().GetRemotePlayerDetailedInfo(m_uiTargetPlayerID);
            if (kInfo == null)
            {
                nZhanli = 0;
            }
            else
            {
                nZhanli = kInfo.m_iZhanValue;
            }
        }
        else if (m_eBattleType == EBattleType.EBT_PVN_CASUALFIGHT)
        {
            nZhanli = m_nChampionTroopZhanli;
        }
        else if (m_eBattleType == EBattleType.EBT_Cupcountry_PVP)
        {
            SCPvPInfo kInfo = Singleton<SYSCupCountrySystem>.Instance().GetPVPInfo();
            if (kInfo == null)
            {
                return;
            }
            nZhanli = (kInfo.force + kInfo.intelligence + kInfo.troops) * 2;
        }
        else if (m_eBattleType != EBattleType.EBT_None)
        {
            SCPvPInfo kInfo = PlayerData.Instance().GetDataObject<SCPvPInfo>(DataTypeIndex.DTI_PVP);
            if (kInfo == null)
            {
                return;
            }
            nZhanli = (kInfo.force + kInfo.intelligence + kInfo.troops) * 2;
        }

        m_kLabTargetZhanli.text = nZhanli.ToString();
    }
    //----------------------------
    public void SetExitConfirm(bool bExitConfirm)
    {
        m_bExitConfirm = bExitConfirm;
    }

    private void OnTitleReturn(GameObject go)
    {
        // The equipment-select listener is removed before any confirm dialog, whether or not the
        // screen then closes.
        MessageHelper.RemoveListener<int, string>(MessageName.MN_SelectWarItem, SelectWarItem);
        if (m_bExitConfirm)
        {
            // Battle types not listed keep an empty notice.
            String strExitNotice = String.Empty;
            if (m_eBattleType == EBattleType.EBT_Arena_PVE || m_eBattleType == EBattleType.EBT_Arena_PVP)
            {
                strExitNotice = ConstString.ArenaExitNotice;
            }
            else if (m_eBattleType == EBattleType.EBT_Activity)
            {
                int nActivityId = Singleton<SYSActivitySystem>.Instance().GetCurrentActivityID();
                SYSAcivityBase kActivity = Singleton<SYSActivitySystem>.Instance().GetAcivity(nActivityId);
                // Activity type 5 warns that fatigue has already been spent; other activities warn
                // about military orders.
                if (kActivity != null && kActivity.m_iAcivityType == 5)
                {
                    strExitNotice = ConstString.FatigueDeductedAlready;
                }
                else
                {
                    strExitNotice = ConstString.MilitaryOrdersDeductedAlready;
                }
            }
            else if (m_eBattleType == EBattleType.EBT_RichCard)
            {
                strExitNotice = ConstString.MilitaryOrdersDeductedAlready;
            }
            else if (m_eBattleType == EBattleType.EBT_Cupcountry_PVP)
            {
                strExitNotice = ConstString.UI_CupCountry_Harassing19;
            }

            GameObject kAskUI = Singleton<UIManager>.Instance().ShowConfirmAskUI(strExitNotice);
            kAskUI.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += close;

        }
        else if (m_bSkillConfigMode)
        {
            // In config mode, Return first closes an open config panel; otherwise unsaved changes
            // need confirmation before closing.
            if (m_kPanelConfig.IsOpen())
            {
                m_kPanelConfig.close();
            }
            else if (IsChanged())
            {
                //技能页面拖动图标了
                GameObject kAskUI = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.SkillConfigQuitConfirm);
                kAskUI.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += close;
            }
            else
            {
                close();
            }
        }
        else
        {
            close();
        }
    }

    public bool IsChanged()
    {
        // Needs m_kUIWarItems, which exists only after Start, and checks warriors, skill settings
        // and equipment together.
        if (m_kUI.IsWarriorsMoved() || m_kPanelConfig.IsChanged() || m_kUIWarItems.IsMoved())
        {
            return true;
        }
        return false;
    }

    private void close()
    {
        // Closes the screen first, then sends the exit action for the battle type: leave the arena
        // scene, drop the type-5 activity battle, or cancel the cup-country start and hide its UI.
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_BUZHEN);

        if (m_eBattleType == EBattleType.EBT_Arena_PVE || m_eBattleType == EBattleType.EBT_Arena_PVP)
        {
            Singleton<SYSEventSystem>.Instance().SendGameEvent((int)CommandID.ARENA_BATTLE_BACK_SCENE, 0);
        }
        else if (m_eBattleType == EBattleType.EBT_Activity)
        {
            int nActivityId = Singleton<SYSActivitySystem>.Instance().GetCurrentActivityID();
            SYSAcivityBase kActivity = Singleton<SYSActivitySystem>.Instance().GetAcivity(nActivityId);
            if (kActivity != null && kActivity.m_iAcivityType == 5)
            {
                SYSActivityYellowBattle kRefActivity = (SYSActivityYellowBattle)kActivity;
                kRefActivity.ClearBattleInfo();
                kRefActivity.SendDropReq();
            }
        }
        else if (m_eBattleType == EBattleType.EBT_Cupcountry_PVP)
        {
            Singleton<SYSCupCountrySystem>.Instance().OnReqCupCountryPVPStart(0);       //0 not start
            MessageHelper.Broadcast<bool>(MessageName.MN_CC_CupCountryHideUI, true);
        }
    }

    public void SetConfigMode()
    {
        // Must be called before Start to affect the tactic guide check and the button layout in
        // InitButton.
        m_bSkillConfigMode = true;
    }

    private void SavePosition()
    {
        m_kUI.SaveTroopsPosition();
        m_kUIWarItems.SaveWarItemPosition();
    }

    private void SaveSkillConfig()
    {
        // The settings are saved locally whenever they changed, but sent to the server only for
        // non-battle-troop types, which save through SaveTroopBattleData instead.
        if (m_kPanelConfig.IsChanged())
        {
            m_kPanelConfig.SaveConfig();
            if (!SYSBuduiSystem.IsBattleTroop(m_eBattleType))
            {
                List<int> skillConfigFlags = m_kPanelConfig.ConfigFlags();
                SYSBuduiSystem.SaveAndSendSkillConfig(skillConfigFlags, m_kPanelConfig.GetJianghunCard());
            }
        }
    }

    private void SendBuzhenType()
    {
        GameEvent kMsg = new GameEvent();
        // Reports the current battle type to the server as event 108.
        kMsg.eventtype = 108;
        kMsg.uintparam = new List<uint>();
        kMsg.uintparam.Add((uint)m_eBattleType);
        Game.Instance().GetNetMsgSender().Send(kMsg, ProtocolType.CS_BUZHEN_TYPE);
    }

    public void ResetWarriors()
    {
        m_kUI.Reset();
        m_kUIWarItems.Reset();
    }

    private void OnHelp(GameObject kGo)
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 24);
    }

    void OnSaveClick(GameObject go)
    {
        // The success message with a close callback appears only when settings, warrior positions
        // or the plan changed; otherwise the screen closes at the end of the frame.
        if (m_kPanelConfig.IsChanged() || m_kUI.IsWarriorsMoved() || m_nEnterUsingPlan != Singleton<SYSBuduiSystem>.Instance().GetUsingPlan())
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.SaveSuccess, CloseUI);
        }
        else
        {
            StartCoroutine(DelayCloseUI());
        }

        // Cup team refreshes its own info before the saves below.
        if (m_eBattleType == EBattleType.EBT_CupTeam)
        {
            Singleton<SYSTeamBattleSystem>.Instance().UpdateSelfInfo();
        }

        // The saves run in this same call, ahead of the deferred close from the message callback
        // or the coroutine.
        if (SYSBuduiSystem.IsBattleTroop(m_eBattleType))
        {
            SaveTroopBattleData();
        }
        else
        {
            SavePosition();
            SaveSkillConfig();
            SendBuzhenType();
        }
    }

    // 保存战场军团一侧的数据
    void SaveTroopBattleData()
    {
        // Order matters: warrior tactics and positions, then skill priorities, then equipment
        // positions, and last the request that commits the battle troop.
        m_kUI.SaveTroopWarriorZhanfaAndPos();

        Singleton<SYSBuduiSystem>.Instance().SetTroopWarriorSkillPriorityData(m_nGroupIndex, m_kPanelConfig.ConfigFlags());

        // The jianghun index is always looked up under EBT_TopTeam, whatever m_eBattleType is.
        int nIdx = Singleton<SYSBuduiSystem>.Instance().GetJianghunIndexByCsvId(EBattleType.EBT_TopTeam, m_nGroupIndex, m_kPanelConfig.GetJianghunCard());
        m_kUIWarItems.SaveBattleTroopEquipData(m_nGroupIndex);
        Singleton<SYSBuduiSystem>.Instance().OnReqSetBattleTroop(m_nGroupIndex, nIdx);
    }

    private void OnResetClick(GameObject go)
    {
        // Resets warriors and equipment to their stored positions, then resets the skill config
        // panel.
        ResetWarriors();
        m_kPanelConfig.Reset();
    }

    private void CloseUI()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_BUZHEN);
    }

    IEnumerator DelayCloseUI()
    {
        // Waiting for the end of the frame lets the rest of the current frame finish before the UI
        // closes.
        yield return new WaitForEndOfFrame();
        CloseUI();
    }

    public void SetFloorType(int nType,GameObject go)
    {
        Color cWhite = new Color(1,1,1);
        // Highlights return home first; only a troop with a UIBuzhenWarriorItem moves them back
        // onto the field.
        InitHighLight();

        // Negative (UnableTouch) clears the floor only if go is the object that last lit it, so
        // releasing a different troop leaves the current floor lit.
        if (nType < 0)
        {
            if(m_kMarkObj != go)
            {
                return;
            }
            for (int i = 0; i < m_kTexListFloor.Count; ++i)
            {
                m_kTexListFloor[i].gameObject.SetActive(false);
            }
            return;
        }
        // Marks go as the floor owner for every non-negative type, including 3 (TransparentFloor),
        // which reaches default and leaves the tiles unchanged.
        m_kMarkObj = go;
        switch (nType)
        {
            case 0:
                for (int i = 0; i < m_kTexListFloor.Count; ++i)
                {
                    if(i >= 0 && i <= 6)
                    {
                        m_kTexListFloor[i].gameObject.SetActive(true);
                        m_kTexListFloor[i].color = cWhite;
                    }
                    else
                    {
                        m_kTexListFloor[i].gameObject.SetActive(false);
                    }
                }
                break;
            case 1:
                {
                    // Type 1 reads rows from "BuZhen" Max01y and Min01y, falling back to 0 and -6,
                    // and lights tiles 7 - max through 6 - min: 7 to 12 by default. A non-numeric
                    // value makes int.Parse throw.
                    string strMax01y, strMin01y;
                    int nMax01y, nMin01y;
                    if (Singleton<UT_IniConfigSystem>.Instance().Get("BuZhen", "Max01y", out strMax01y))
                    {
                        nMax01y = int.Parse(strMax01y);
                    }
                    else
                    {
                        nMax01y = 0;
                    }
                    if (Singleton<UT_IniConfigSystem>.Instance().Get("BuZhen", "Min01y", out strMin01y))
                    {
                        nMin01y = int.Parse(strMin01y);
                    }
                    else
                    {
                        nMin01y = -6;
                    }

                    for (int i = 0; i < m_kTexListFloor.Count; ++i)
                    {
                        if (i >= 7 - nMax01y && i <= 7 - nMin01y - 1)
                        {
                            m_kTexListFloor[i].gameObject.SetActive(true);
                            m_kTexListFloor[i].color = cWhite;
                        }
                        else
                        {
                            m_kTexListFloor[i].gameObject.SetActive(false);
                        }
                    }
                    break;
                }
            case 2:
                {
                    // Type 2 works like type 1 with Max02y and Min02y, falling back to 0 and -12,
                    // so tiles 7 to 18 light by default.
                    string strMax02y, strMin02y;
                    int nMax02y, nMin02y;
                    if (Singleton<UT_IniConfigSystem>.Instance().Get("BuZhen","Max02y",out strMax02y))
                    {
                        nMax02y = int.Parse(strMax02y);
                    }
                    else
                    {
                        nMax02y = 0;
                    }
                    if (Singleton<UT_IniConfigSystem>.Instance().Get("BuZhen","Min02y",out strMin02y))
                    {
                        nMin02y = int.Parse(strMin02y);
                    }
                    else
                    {
                        nMin02y = -12;
                    }

                    for (int i = 0; i < m_kTexListFloor.Count; ++i)
                    {
                        if (i >= 7 - nMax02y && i <= 7 - nMin02y - 1)
                        {
                            m_kTexListFloor[i].gameObject.SetActive(true);
                            m_kTexListFloor[i].color = cWhite;
                        }
                        else
                        {
                            m_kTexListFloor[i].gameObject.SetActive(false);
                        }
                    }
                    break;
                }
            default:
                break;
        }
        // Only warrior items move the cell and row highlights; they are reparented under the field
        // so they follow its drags.
        UIBuzhenWarriorItem kItem = go.GetComponent<UIBuzhenWarriorItem>();
        
        if(kItem != null)
         {
            Vector3 vec = kItem.GetPos();
            m_kHightCell.SetActive(true);
            m_kHightRow.SetActive(true);
            m_kHightCell.transform.parent = m_kBGBtn.transform;
            m_kHightCell.transform.localPosition = vec;
            m_kHightRow.transform.parent = m_kBGBtn.transform;
            m_kHightRow.transform.localPosition = vec;
        }
    }

    private void InitHighLight()
    {
        // Parks both highlights under their own parents at fixed positions outside the field area.
        m_kHightCell.transform.parent = m_kHighCellParent.transform;
        m_kHightCell.transform.localPosition = new Vector3(430.5f , 634.3f , 0);

        m_kHightRow.transform.parent = m_kHighRowParent.transform;
        m_kHightRow.transform.localPosition = new Vector3(656.7f, -1001.7f, 0);
    }

    public EquipmentAsset GetEquipmentAsset()
    {
        return m_kEquipmentAsset;
    }

    public EquipmentDeployAsset GetEquipmentDeploy()
    {
        return m_kEquipmentDeploy;
    }

    public List<EquipmentAssetData> GetEquipmentByType(int nType)
    {
        // Returns null when there is no equipment asset, and an empty list when nothing has the
        // requested type.
        if (m_kEquipmentAsset == null || m_kEquipmentAsset.AssetData == null)
        {
            return null;
        }
        // The first pass collects every non-zero prerequisite id among items of this type, without
        // duplicates.
        List<int> kPreIdList = new List<int>();
        for (int i = 0; i < m_kEquipmentAsset.AssetData.Count; ++i)
        {
            int nIndex = m_kEquipmentAsset.AssetData[i].EquipmentTypeID;
            int nBaseType = Singleton<SYSBuduiSystem>.Instance().GetBaseTypeById(nIndex);
            CSVEquipmentLevelInfo.Item kItem = CSVEquipmentLevelInfo.Instance().GetItem(nBaseType);
            if(kItem == null)
            {
                continue;
            }
            if (nType == kItem.nType && kItem.nPreId != 0 && !kPreIdList.Contains(kItem.nPreId))
            {
                kPreIdList.Add(kItem.nPreId);
            }
        }
        List<EquipmentAssetData> kData = new List<EquipmentAssetData>();
        for (int i = 0; i < m_kEquipmentAsset.AssetData.Count; ++i)
        {
            int nIndex = m_kEquipmentAsset.AssetData[i].EquipmentTypeID;
            int nBaseType = Singleton<SYSBuduiSystem>.Instance().GetBaseTypeById(nIndex);
            CSVEquipmentLevelInfo.Item kItem = CSVEquipmentLevelInfo.Instance().GetItem(nBaseType);
            if (kItem == null)
            {
                continue;
            }
            // The second pass keeps items whose base type is no other item's prerequisite, so only
            // the top of each upgrade chain is listed. For example, if B's prerequisite is A, A is
            // dropped and B kept.
            if (nType == kItem.nType && !kPreIdList.Contains(nBaseType))
            {
                kData.Add(m_kEquipmentAsset.AssetData[i]);
            }
        }

        return kData;
    }

    private void InitDeploy()
    {
        // Always creates the twenty equipment slots; they are refreshed only when deploy data
        // exists.
        m_kUIWarItems = new UIMyWarItems(m_kWarItem);
        if (m_kEquipmentDeploy == null || m_kEquipmentDeploy.DeployData == null)
        {
            return;
        }
        m_kUIWarItems.RefreshUI();
    }

    private void InitNPCEquipment()
    {
        List<CSVLevelEquipmentInfo.Item> kList = new List<CSVLevelEquipmentInfo.Item>();
        // Scans the whole level equipment table and keeps the rows whose level id equals m_nLevel.
        foreach (KeyValuePair<int, CSVLevelEquipmentInfo.Item> kPair in CSVLevelEquipmentInfo.Instance().m_kItems)
        {
            CSVLevelEquipmentInfo.Item kItem = kPair.Value;
            if (kItem.nLevelID == m_nLevel)
            {
                kList.Add(kItem);
            }
        }
        m_kLevelEquipments = new UIOpponentsEquipment(m_kLevelEquipmentItem.gameObject, kList);
    }
#region 装备部署
    public class UIMyWarItems
    {
        /// <summary>
        /// Equipment slots in creation order; index i is the index passed to Init, Remove and the
        /// deploy list.
        /// </summary>
        List<UIWarEquipment> kItemList = new List<UIWarEquipment>();

        public UIMyWarItems(UIWarEquipment kItem)
        {
            SetWarItems(kItem);
        }

        public void SetWarItems(UIWarEquipment kItem)
        {
            //创建20个装备
            for (int i = 0; i < 20; ++i)
            {
                // A failed clone or a missing component stops creation, leaving fewer than twenty
                // slots.
                GameObject kObj = NGUITools.AddChild(kItem.transform.parent.gameObject, kItem.gameObject);
                if (kObj == null)
                {
                    return;
                }
                UIWarEquipment kScript =  kObj.GetComponent<UIWarEquipment>();
                if (kScript == null)
                {
                    return;
                }
                kScript.Init(i, true);
                kItemList.Add(kScript);
            }
        }

        public void RefreshUI()
        {
            for (int i = 0; i < kItemList.Count; ++i)
            {
                // Re-initialises each slot in display mode rather than creation mode, then redraws
                // it at depth 100.
                kItemList[i].Init(i, false);
                kItemList[i].RefreshUI();
                kItemList[i].SetIconDepth(100);
            }
        }

        public void Diactive()
        {
            foreach (UIWarEquipment i in kItemList)
            {
                i.setNormal();
            }
        }

        public void Remove(int iIndex)
        {
            // Clears the slot at the same index DestoryWarItem removed from the deploy list.
            kItemList[iIndex].Clear();
        }

        public void Reset()
        {
            foreach (UIWarEquipment i in kItemList)
            {
                i.Reset();
            }
        }

        public void Update()
        {
        }

        public void SaveWarItemPosition()
        {
            // Builds a new deploy asset from the visible slots only; slots with a negative deploy
            // id or index, or inactive ones, are left out.
            EquipmentDeployAsset kDeployAsset = new EquipmentDeployAsset();
            kDeployAsset.DeployData = new List<EquipmentDeployData>();
            foreach (UIWarEquipment i in kItemList)
            {
                if (i.GetDeployDataId() < 0)
                {
                    continue;
                }
                if (i.GetIndexID() < 0)
                {
                    continue;
                }
                if (!i.gameObject.activeSelf)
                {
                    continue;
                }
                EquipmentDeployData kData = new EquipmentDeployData();
                Vector2 vPos = i.GetRelativePos();
                kData.EquipmentTypeID =  i.GetDeployDataId();
                kData.fPosx = vPos.x;
                kData.fPosy = vPos.y;
                kDeployAsset.DeployData.Add(kData);
            }
            SYSBuduiSystem.SaveWarItemPos(kDeployAsset);
        }

        public bool IsPosEmpty(Vector2 pos)
        {
            foreach (UIWarEquipment i in kItemList)
            {
                // Any slot with a non-negative deploy id within float tolerance of pos makes the
                // position occupied.
                Vector2 vOldPos = i.GetRelativePos();
                if (i.GetDeployDataId() < 0)
                {
                    continue;
                }
                if (Mathf.Approximately(vOldPos.x, pos.x) && Mathf.Approximately(vOldPos.y, pos.y))
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsMoved()
        {
            foreach (UIWarEquipment i in kItemList)
            {
                if (i.IsMoved())
                {
                    return true;
                }
            }
            return false;
        }

        public void SaveBattleTroopEquipData(int nGroupIndex)
        {
            // Writes every slot's index and position for the given group, with no filtering.
            foreach (UIWarEquipment i in kItemList)
            {
                Singleton<SYSBuduiSystem>.Instance().SetTroopEquipPos(nGroupIndex, i.GetWarEquipmentIndex(), i.GetWarEquipmentPos());
            }
        }
    }
#endregion
    // 用于自己要出战的武将
    public class UIMyWarriors
    {
        /// <summary>
        /// Fixed at five slots; SaveTroopsPosition always sends exactly five positions.
        /// </summary>
        const int ms_maxWarriors = 5;
        UIBuzhenWarriorItem[] m_kUIWarriors = new UIBuzhenWarriorItem[ms_maxWarriors];

        // 备战 格子到UI的变换矩阵
        public UnityEngine.Matrix4x4 m_kMatUI2Cell;
        // 备战 UI到格子的变换矩阵
        public UnityEngine.Matrix4x4 m_kMatUI2CellInv;

        EBattleType m_eBattleType = EBattleType.EBT_None;
        int m_nGroupIndex = 1;
        /// <summary>
        /// Copies battle type and group before cloning, since each slot's Init needs them.
        /// </summary>
        public UIMyWarriors(GameObject kItem, EBattleType eBattleType = EBattleType.EBT_None, int GroupIndex = 0 )
        {
            m_eBattleType = eBattleType;
            m_nGroupIndex = GroupIndex;
            // 现有武将
            cloneWarriors(kItem);
        }

        private void cloneWarriors(GameObject kItem)
        {
            for (int i = 0; i < ms_maxWarriors; ++i)
            {
                // Clones under the template's parent and gives each slot a back reference to this
                // helper.
                GameObject go = NGUITools.AddChild(kItem.transform.parent.gameObject, kItem);
                m_kUIWarriors[i] = go.GetComponent<UIBuzhenWarriorItem>();
                m_kUIWarriors[i].Init(i, m_eBattleType,m_nGroupIndex);
                m_kUIWarriors[i].m_kParentScript = this;
            }

            // clean
            UnityEngine.GameObject.Destroy(kItem);
        }

        public void RefreshUI()
        {
            foreach (UIBuzhenWarriorItem kItem in m_kUIWarriors)
            {
                kItem.RefreshUI(m_eBattleType, m_nGroupIndex);
                kItem.SetIconDepth(100);
            }
        }

        public void Reset()
        {
            foreach (UIBuzhenWarriorItem kItem in m_kUIWarriors)
            {
                kItem.Reset();
            }
        }

        public void Update()
        {
        }

        public void SaveTroopsPosition()
        {
            // collect go pos
            Vector2[] vectors = new Vector2[ms_maxWarriors];
            // Reads each slot's position before telling it to save, then sends all five together
            // to the troop system.
            for (int i = 0; i < ms_maxWarriors; ++i)
            {
                vectors[i] = m_kUIWarriors[i].GetRelativePos();
                m_kUIWarriors[i].SavePostion();
            }

            // output
            // -> notify
            SYSBuduiSystem.SaveAndSend_TroopsBuzhenInfo(vectors);
        }

        public bool IsWarriorsMoved()
        {
            foreach (UIBuzhenWarriorItem kItem in m_kUIWarriors)
            {
                if (kItem.IsMoved())
                {
                    return true;
                }
            }

            return false;
        }

        public void SaveTroopWarriorZhanfaAndPos()
        {
            // Writes tactic and position for every slot under this helper's group index.
            foreach (UIBuzhenWarriorItem kItem in m_kUIWarriors)
            {
                // 根据battletype+battleindex锁定当前出战军团序号

                // 根据战场list[index]的tarindex锁定当前出战武将
                Singleton<SYSBuduiSystem>.Instance().SetTroopWarriorZhanfaAndPos(m_nGroupIndex, kItem.GetWarriorIndex(), kItem.GetWarroirZhanfa(), kItem.GetWarriorPos());
            }
        }
    }
    // 敌方的武将
    public class UIOpponents
    {
        const int ms_maxWarriors = 5;
        private Vector3 m_kBuzhenAreaLeftTop;
        private Vector3 m_kBuzhenAreaRightBottom;
        UIBuzhenOpponentItem[] m_kUIWarriors = new UIBuzhenOpponentItem[ms_maxWarriors];

        public UIOpponents(GameObject kItem)
        {
            cloneWarriors(kItem);
        }

        private void cloneWarriors(GameObject kItem)
        {
            for (int i = 0; i < ms_maxWarriors; ++i)
            {
                // Clones five opponent slots and destroys the template, as UIMyWarriors does.
                GameObject go = NGUITools.AddChild(kItem.transform.parent.gameObject, kItem);
                m_kUIWarriors[i] = go.GetComponent<UIBuzhenOpponentItem>();
                m_kUIWarriors[i].Init(i);
            }

            // clean
            UnityEngine.GameObject.Destroy(kItem);
        }

        public void ShowPVE(int nLevel)
        {
            foreach (UIBuzhenOpponentItem kItem in m_kUIWarriors)
            {
                kItem.ShowPVE(nLevel);
            }
        }


        public void Hide()
        {
            foreach (UIBuzhenOpponentItem kItem in m_kUIWarriors)
            {
                // Null-checked so Hide also works on slots whose objects are already gone.
                if (kItem != null)
                {
                    kItem.gameObject.SetActive(false);
                }
            }
        }
    }
    public class UIOpponentsEquipment
    {
        int m_nCount = 0;
        List<UIOpponentEquipmentItem> m_kOpponentEquipmentList = new List<UIOpponentEquipmentItem>();
        public UIOpponentsEquipment(GameObject kItem,List<CSVLevelEquipmentInfo.Item> kList)
        {
            cloneEquipmentItem(kItem,kList);
        }

        private void cloneEquipmentItem(GameObject kItem, List<CSVLevelEquipmentInfo.Item> kList)
        {
            // One slot per level equipment row; the template is deactivated rather than destroyed.
            m_nCount = kList.Count;
            for (int i = 0; i < m_nCount; ++i)
            {
                GameObject go = NGUITools.AddChild(kItem.transform.parent.gameObject, kItem);
                m_kOpponentEquipmentList.Add(go.GetComponent<UIOpponentEquipmentItem>());
                m_kOpponentEquipmentList[i].Init(kList[i]);
            }

            // clean
            kItem.SetActive(false);
        }
    }
    public class UIWarZhanfa
    {
        UnityEngine.GameObject m_kTip;
        UILabel m_kLabDesc;
        UnityEngine.GameObject m_kBtnClose;
        private int m_nIndex;
        private EBattleType m_eBattleType;

        public UIWarZhanfa(GameObject kTip, GameObject kClose, EBattleType eBattleType = EBattleType.EBT_None)
        {
            m_kTip = kTip;
            m_kBtnClose = kClose;
            m_eBattleType = eBattleType;
            // Without a UILabel on the "Label" child the constructor returns early, so it neither
            // subscribes nor hides the tip.
            UILabel kLab = m_kTip.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
            if (kLab == null)
            {
                return;
            }
            m_kLabDesc = kLab; UIEventListener.Get(m_kBtnClose).onClick += OnDestroyItem; AddEvent();
            HideBtn();
        }

        private void OnDestroyItem(GameObject kGo)
        {
            // Broadcasts the stored slot index so DestoryWarItem removes it, then hides the
            // destroy button.
            MessageHelper.Broadcast<int>(MessageName.MN_DestroyWarItem, m_nIndex);
            kGo.SetActive(false);
        }

        public void AddEvent()
        {
            MessageHelper.AddListener<int, string>(MessageName.MN_SelectWarItem, OnMSGBuZhenObjClick);
        }

        public void RemoveEvent()
        {
            MessageHelper.RemoveListener<int, string>(MessageName.MN_SelectWarItem, OnMSGBuZhenObjClick);
        }

        private void HideBtn()
        {
            m_kTip.SetActive(false);
            m_kBtnClose.SetActive(false);
        }

        private void OnMSGBuZhenObjClick(int nIndex, string strDesc)
        {
            // Negative indices are ignored here; the outer SelectWarItem hides the tip for those.
            if (nIndex < 0)
            {
                return;
            }
            // Battle-troop types never show the equipment tip.
            if (SYSBuduiSystem.IsBattleTroop(m_eBattleType))
            {
                return;
            }
            m_nIndex = nIndex;
            m_kTip.SetActive(true);
            m_kBtnClose.SetActive(true);
            m_kLabDesc.text = strDesc;

            // Sizes the tip background to the label height plus 30. For example, relativeSize.y 3
            // at scale 24 gives 72, so the background is 102 high.
            float fHigh = m_kLabDesc.relativeSize.y * m_kLabDesc.transform.localScale.x;

            UISprite kColor = m_kTip.GetComponentInChildren<UISprite>();
            if (kColor == null)
            {
                return;
            }
            kColor.transform.localScale = new Vector3(kColor.transform.localScale.x, fHigh + 30, kColor.transform.localScale.z);
        }
    }

    public class UIZhanfa
    {
        List<UIBuzhenZhanfaItem> m_kZhanfaBtnList;
        private EBattleType m_eBattleType;
        private int m_nGroupIndex;
        public UIZhanfa(List<UIBuzhenZhanfaItem> kList, EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
        {

            m_kZhanfaBtnList = kList;
            m_eBattleType = eBattleType;
            m_nGroupIndex = nGroupIndex;
            for (int i = 0; i < m_kZhanfaBtnList.Count; ++i)
            {
                UIEventListener.Get(m_kZhanfaBtnList[i].gameObject).onClick += OnBtnClick;
            }
            AddEvent();
            hideAllBtns();
        }

        public void AddEvent()
        {
            MessageHelper.AddListener<int, int>(MessageName.MN_BuZhenObjClick, OnMSGBuZhenObjClick);
        }

        public void RemoveEvent()
        {
            MessageHelper.RemoveListener<int, int>(MessageName.MN_BuZhenObjClick, OnMSGBuZhenObjClick);
        }
        private void OnMSGBuZhenWarItemClick(string strDesc)
        {
        }

        private void OnMSGBuZhenObjClick(int nIndex, int nType)
        {
            // -1 clears the selection; any other index shows the tactic buttons for that troop.
            if (nIndex != -1)
            {
                showZhanfaBtns(nType, nIndex);
            }
            else
            {
                hideAllBtns();
            }
        }

        private void showZhanfaBtns(int nType, int nTroopIndex)
        {
            // Hides first, which broadcasts 0; the passive icon reappears only when the soldier
            // tech row for nType exists.
            hideAllBtns();
            showZhanfa(nType, nTroopIndex);
            CSVSoldireTech.Item skillItem = CSVSoldireTech.Instance().GetItem(nType);
            if(skillItem == null)
            {
                return;
            }

            int nSkill = skillItem.nPassivitySkill;
            MessageHelper.Broadcast<int>(MessageName.MN_ShowPassiveIcon, nSkill);
        }

        public void hideAllBtns()
        {
            foreach (UIBuzhenZhanfaItem kItem in m_kZhanfaBtnList)
            {
                kItem.gameObject.SetActive(false);
            }
            MessageHelper.Broadcast<int>(MessageName.MN_ShowPassiveIcon, 0);
        }

        private void showZhanfa(int nType, int nTroopIndex)
        {
            for (int i = 0; i < m_kZhanfaBtnList.Count; ++i)
            {
                // Every button receives the troop kind, its own index, the troop slot, the battle
                // type and the group.
                m_kZhanfaBtnList[i].SetData(nType, i, nTroopIndex, m_eBattleType, m_nGroupIndex);
            }

        }

        private void OnBtnClick(GameObject kGo)
        {
            int nIndex = 0;
            // Checks only the first four buttons; an unmatched object reports index 0.
            for (int i = 0; i < 4; ++i)
            {
                if (kGo == m_kZhanfaBtnList[i].gameObject)
                {
                    nIndex = i;
                }
            }
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_WIDGET, "battlefield/soldire/spare_move");
            MessageHelper.Broadcast<int>(MessageName.MN_ZhanfaSelect, nIndex);
        }
    }

    private bool m_auto = false;

    public void SetWarItem(Vector3 vec, int nId)
    {
        // Snaps the drop position through the template slot, appends the new entry to the deploy
        // list (creating the list if needed), then redraws the slots and the factory panel.
        EquipmentDeployData kData = new EquipmentDeployData();
        kData.EquipmentTypeID = nId;
        Vector2 vPos = m_kWarItem.GetMax4Pos(nId, vec);
        kData.fPosx = vPos.x;
        kData.fPosy = vPos.y;
        if (m_kEquipmentDeploy == null || m_kEquipmentDeploy.DeployData == null)
        {
            m_kEquipmentDeploy = new EquipmentDeployAsset();
            m_kEquipmentDeploy.DeployData = new List<EquipmentDeployData>();
        }
        m_kEquipmentDeploy.DeployData.Add(kData);
        m_kUIWarItems.Diactive();
        m_kUIWarItems.RefreshUI();
        m_kPanelFactory.RefreshUI();
    }

    public void DestoryWarItem(int nIndex)
    {
        if (m_kEquipmentDeploy == null || m_kEquipmentDeploy.DeployData == null)
        {
            return;
        }
        // An out-of-range index is ignored. Later entries shift down by one, e.g. removing 1 from
        // [a, b, c] leaves [a, c].
        if (nIndex < 0 || nIndex >= m_kEquipmentDeploy.DeployData.Count)
        {
            return;
        }
        m_kEquipmentDeploy.DeployData.RemoveAt(nIndex);
        m_kUIWarItems.Remove(nIndex);
        m_kUIWarItems.Diactive();
        m_kUIWarItems.RefreshUI();
        m_kPanelFactory.RefreshUI();
    }

    public void ModifWarItemPos(int nIndex, Vector2 vec)
    {
        if (m_kEquipmentDeploy == null || m_kEquipmentDeploy.DeployData == null)
        {
            return;
        }
        if (nIndex < 0 || nIndex >= m_kEquipmentDeploy.DeployData.Count)
        {
            return;
        }
        // Changes the point in place; nothing is redrawn.
        m_kEquipmentDeploy.DeployData[nIndex].fPosx = vec.x;
        m_kEquipmentDeploy.DeployData[nIndex].fPosy = vec.y;
    }

    public void SelectWarItem(int nIndex, string desc)
    {
        // A negative index hides the tip and destroy button; a real selection hides the factory
        // panel and the tactic buttons instead.
        if (nIndex < 0)
        {
            m_kTip.SetActive(false);
            m_kWarItemDestroy.SetActive(false);
            return;
        }

        m_kPanelFactory.gameObject.SetActive(false);
        m_kUIZhanfa.hideAllBtns();
    }

    //选择
    public void SelectWarriors(int nIndex, int nType)
    {
        // Any warrior selection, and the -1 clear, hides the equipment tip; only a real selection
        // also hides the factory.
        m_kTip.SetActive(false);
        m_kWarItemDestroy.SetActive(false);
        if (nIndex < 0)
        {
            return;
        }
        m_kPanelFactory.gameObject.SetActive(false);
    }

    public void HideAllFloor()
    {
        for (int i = 0; i < m_kTexListFloor.Count; ++i)
        {
            m_kTexListFloor[i].gameObject.SetActive(false);
        }
    }

    public bool IsEquipmentPosEmpty(Vector2 pos)
    {
        return m_kUIWarItems.IsPosEmpty(pos);
    }

    public void OnShowPassiveTip(GameObject kGo, bool bPress)
    {
        // On release, destroys the tip created on press.
        if (!bPress)
        {
            if (m_kPassiveTip != null)
            {
                UnityEngine.Object.Destroy(m_kPassiveTip.gameObject);
            }
            return;
        }

        GameObject obj = Singleton<UIManager>.Instance().ShowTip();
        if (obj == null)
        {
            return;
        }

        // Places the tip under the icon's parent, offset (50, 115, -10) from the icon.
        obj.transform.parent = m_kPassiveIcon.transform.parent;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = m_kPassiveIcon.transform.localPosition + new Vector3(50, 115, -10);

        m_kPassiveTip = obj.GetComponent<UITip>();
        if (m_kPassiveTip == null)
        {
            return;
        }

        m_kPassiveTip.SetTextSimple(m_strPassiveDesc);
    }

#region   切换阵型
    private void OnChangePlan(GameObject kGo)
    {
        // Plan button k needs a maximum plan count of at least k + 1; otherwise a notice is shown
        // and nothing is asked.
        m_nMaxTroopCount = Singleton<SYSBuduiSystem>.Instance().GetMaxTroopPlanCount();
        if(kGo == m_kListChangePlan[0])
        {
            if(m_nMaxTroopCount < 1)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_EquipmentNotice09);
                return;
            }
            m_nIndex = 0;
        }
        else if (kGo == m_kListChangePlan[1])
        {
            if (m_nMaxTroopCount < 2)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_EquipmentNotice09);
                return;
            }
            m_nIndex = 1;
        }
        else if (kGo == m_kListChangePlan[2])
        {
            if (m_nMaxTroopCount < 3)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_EquipmentNotice09);
                return;
            }
            m_nIndex = 2;
        }

        // The prompt shows the plan number counting from 1.
        GameObject kAskUI = Singleton<UIManager>.Instance().ShowConfirmAskUI(string.Format(ConstString.UI_Budui_ChangePlan_Confirm, m_nIndex + 1));
        kAskUI.transform.localPosition += new Vector3(0, 0, -3);
        // The plan only changes when the player confirms; cancel just closes the dialog.
        kAskUI.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnConfimChangePlan;
        kAskUI.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }

    private void OnConfimChangePlan()
    {
        Singleton<SYSBuduiSystem>.Instance().OnReqChangePlan(m_nIndex);
    }

    private void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }
#endregion

    private void RefreshTroopPlan()
    {
        // Rebuilds deploy data for the current plan before the slots read it.
        InitEquipmentDeploy();

        // Skipped during Start's first call, when the helpers do not exist yet.
        if(m_kUI != null)
        {
            m_kUI.RefreshUI();
            m_kUIWarItems.RefreshUI();
            SetZhanliText();
        }

        InitMyHead();

        int nUsingPlan = Singleton<SYSBuduiSystem>.Instance().GetUsingPlan();
        for (int i = 0; i < m_kListChangePlan.Count; ++i)
        {
            // The plan in use gets the selected texture. Others get the normal one, grey when i +
            // 1 < m_nMaxTroopCount and white otherwise; with a maximum of 2, button 0 is grey and
            // button 2 white.
            if (nUsingPlan == i)
            {
                RenderUtility.LoadUITexture(m_kListPlanTex[i], "UI/BuZhen/button_S_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            }
            else
            {
                RenderUtility.LoadUITexture(m_kListPlanTex[i], "UI/BuZhen/button_tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

                if(i+1 < m_nMaxTroopCount)
                {
                    m_kListPlanTex[i].color = new Color(0.7f,0.7f,0.7f);
                }
                else
                {
                    m_kListPlanTex[i].color = new Color(1f, 1f, 1f);
                }

            }
        }
    }

    public void SetEnemyHead(List<int> list, string strEnemyName)
    {
        // A null list leaves heads and names unchanged.
        if (list == null)
        {
            return;
        }

        if(m_kListEnemyHead.Count == 0)
        {
            InitEnemyHead();
        }

        for(int i = 0; i < m_kListEnemyHead.Count; ++i)
        {
            // Fills the first list.Count portraits and hides the rest; ids beyond five are
            // ignored.
            if(i < list.Count)
            {
                m_kListEnemyHead[i].SetId(list[i]);
            }
            else
            {
                m_kListEnemyHead[i].gameObject.SetActive(false);
            }
        }
        m_kLabEnemyName.text = strEnemyName;
        m_kLabMyName.text = PlayerData.Instance().GetPlayerName();
    }

    private void RefreshButton()
    {

        // The skill button prompt shows when jianghun is open, the troop uses a jianghun card and
        // none is chosen; the panel's choice is used once the panel has been initialised.
        if(SYSInfoSystem.Instance().IsOpened(InfoType.Jianghun) && Singleton<SYSBuduiSystem>.Instance().IsTroopCardJiangHun())
        {
            if(m_kPanelConfig.m_bInit)
            {
                UIPromptManager.BindPromptForAsk(m_kBtnSkill, m_kPanelConfig.GetJianghunCard() == SYSCardSystem.INVALID_GUID);
            }
            else
            {
                UIPromptManager.BindPromptForAsk(m_kBtnSkill, Singleton<SYSBuduiSystem>.Instance().GetJianghunCard(EBattleType.EBT_None, 0) == SYSCardSystem.INVALID_GUID);
            }
        }
        else
        {
            UIPromptManager.BindPromptForAsk(m_kBtnSkill, false);
        }

    }

    public void SetChampionData(int nBattleType, uint uTargetPlayerID, int nChampionRegionId,int nChampionTroopIndex,int nChampionTroopZhanli)
    {
        // Sets the battle type and champion fields that Fight's champion branch and SetZhanliText
        // read; it must run before Start for the type to reach the helpers.
        m_eBattleType = (EBattleType)nBattleType;
        m_uiTargetPlayerID = uTargetPlayerID;
        m_nChampionRegionId = nChampionRegionId;
        m_nChampionTroopIndex = nChampionTroopIndex;
        m_nChampionTroopZhanli = nChampionTroopZhanli;
    }
}
