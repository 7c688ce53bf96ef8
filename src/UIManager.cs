/*
 * Manages the game's UI prefabs in two ways. Full-screen panels go through a stack of FULLSCREENUI
 * values and a pool array indexed by the enum's integer value, while pop-ups and overlays are
 * loaded directly and tracked only by boolean open flags. ShowUI hides the current top panel,
 * moves the requested type to the top of the stack, reuses or instantiates its pooled object,
 * passes optional integer parameters to that panel's component and disables cameras inside it.
 * CloseUI takes the type off the stack, destroys its object and reactivates the new top, and both
 * paths then re-evaluate whether the scene's main camera should be off. Init must run before any
 * full-screen panel is created, because CreateObj reads prefab paths from the dictionary Init
 * fills.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using sanguoprotocol;

// 关于全屏UI是否隐藏Mainland Camera的标示位
// 因为隐藏Mainland可能会引起某些屏幕黑Flash，有部分UI需要在特定情况下隐藏
// 有部分UI需要一直隐藏，我们在这里加白名单

public class UIManager : Singleton<UIManager>
{

    /// <summary>
    /// One-instance flags for overlays that live outside the stack and pool: each is set by its
    /// Show method and cleared only when outside code calls the matching Close or OnClose method.
    /// The guarded Show methods return null while their flag is set, so a missed close call blocks
    /// that overlay from opening again.
    /// </summary>
    bool m_bIsSelectCardOpen = false;
    bool m_bIsSelectWeaponOpen = false;
    bool m_bIsAskConfirmOpen = false;
    bool m_bIsFriendListOpen = false;
    bool m_bIsCharInfoOpen = false;
    bool m_bIsTeamBattleOpen = false;
    bool m_bIsTeamBattleWaiting = false;
    /// <summary>
    /// Read by AnyNotFullUIIsOpen and GetTopUI; the ShowMessageUI overloads set it without checking
    /// it, so several message boxes can exist while it stays true until OnCloseMessageUI.
    /// </summary>
    public bool m_bIsMessageOpen = false;

    bool m_bIsChatUIOpen = false;

    /// <summary>
    /// Holds Camera.main only while ControlMainCamera has it disabled; null means the manager has
    /// not switched it off, so re-enabling restores exactly the camera that was turned off.
    /// </summary>
    Camera _mainCamera = null;
    bool m_bLevelInfoOpen = false;
    bool m_bRepeatResultOpen = false;

    /// <summary>
    /// Resources path per full-screen type, filled by Init; a type missing here makes CreateObj
    /// throw KeyNotFoundException, which ShowUI catches and logs.
    /// </summary>
    public Dictionary<FULLSCREENUI, string> m_strPrefabName = new Dictionary<FULLSCREENUI, string>();

    /// <summary>
    /// Last element is the top panel; ShowUI removes before adding, so each type appears at most
    /// once. Example: [UI_MAIN, UI_SHOP] followed by ShowUI(UI_MAIN) becomes [UI_SHOP, UI_MAIN].
    /// </summary>
    private List<FULLSCREENUI> m_fullScreenUIStack = new List<FULLSCREENUI>();

    /// <summary>
    /// One live instance per full-screen type, indexed by (int)FULLSCREENUI; null means not created
    /// yet or destroyed. SetObjActive, DestroyObj, CreateObj and GetUIObject reject indices at or
    /// beyond the length, while IsUIOpen, IsScriptUIOpen and IsUIOpened need callers to stay below
    /// it.
    /// </summary>
    GameObject[] m_kUIObjPool = new GameObject[115];

    /// <summary>
    /// Created on the first ShowNoticeUI call and reused for every later notice.
    /// </summary>
    GameObject m_kNoticeUI;

    /// <summary>
    /// Object names that GetTopUI looks up with GameObject.Find in this order while a pop-up flag
    /// is set; the first one found is returned.
    /// </summary>
    private static string[] m_strSpecialUI = {
            "UI_NOTICE_Prefab(Clone)", 
            "UI_MessageBox_Prefab(Clone)", 
            "UI_MessageBox_Confirm_Prefab(Clone)",
            "UI_CARD_SELECT_LIST_Prefab(Clone)",
            "UIWeaponListPrefab(Clone)"
        };

    /// <summary>
    /// Indexed by (int)FULLSCREENUI like the pool; a true entry makes ControlMainCamera disable the
    /// main camera while that type is on top of the stack.
    /// </summary>
    readonly bool[] FULLSCREEN_UI_FROM_MAIN = new bool[115];

    /// <summary>
    /// Entries not set here stay false, so the main camera stays on while those types are on top.
    /// </summary>
    public UIManager()
    {
        FULLSCREEN_UI_FROM_MAIN[1] = true;
        FULLSCREEN_UI_FROM_MAIN[2] = true;
        FULLSCREEN_UI_FROM_MAIN[3] = true;
        FULLSCREEN_UI_FROM_MAIN[4] = true;
        FULLSCREEN_UI_FROM_MAIN[5] = true;
        FULLSCREEN_UI_FROM_MAIN[6] = true;
        FULLSCREEN_UI_FROM_MAIN[7] = true;
        FULLSCREEN_UI_FROM_MAIN[9] = true;
        FULLSCREEN_UI_FROM_MAIN[104] = true;
        FULLSCREEN_UI_FROM_MAIN[11] = true;
        FULLSCREEN_UI_FROM_MAIN[14] = true;
        FULLSCREEN_UI_FROM_MAIN[20] = true;
        FULLSCREEN_UI_FROM_MAIN[24] = true;
        FULLSCREEN_UI_FROM_MAIN[32] = true;
        FULLSCREEN_UI_FROM_MAIN[33] = true;
        FULLSCREEN_UI_FROM_MAIN[34] = true;
        FULLSCREEN_UI_FROM_MAIN[22] = true;
        FULLSCREEN_UI_FROM_MAIN[46] = true;
        FULLSCREEN_UI_FROM_MAIN[106] = true;
        FULLSCREEN_UI_FROM_MAIN[107] = true;
        FULLSCREEN_UI_FROM_MAIN[108] = true;
        FULLSCREEN_UI_FROM_MAIN[47] = true;
        FULLSCREEN_UI_FROM_MAIN[48] = true;
        FULLSCREEN_UI_FROM_MAIN[49] = true;
        FULLSCREEN_UI_FROM_MAIN[27] = true;
        FULLSCREEN_UI_FROM_MAIN[10] = true;
        FULLSCREEN_UI_FROM_MAIN[55] = true;
        FULLSCREEN_UI_FROM_MAIN[56] = true;
        FULLSCREEN_UI_FROM_MAIN[57] = true;
        FULLSCREEN_UI_FROM_MAIN[58] = true;
        FULLSCREEN_UI_FROM_MAIN[59] = true;
        FULLSCREEN_UI_FROM_MAIN[55] = true;
        FULLSCREEN_UI_FROM_MAIN[56] = true;
        FULLSCREEN_UI_FROM_MAIN[60] = true;
        FULLSCREEN_UI_FROM_MAIN[61] = true;
        FULLSCREEN_UI_FROM_MAIN[62] = true;
        FULLSCREEN_UI_FROM_MAIN[64] = true;
        FULLSCREEN_UI_FROM_MAIN[65] = true;
        FULLSCREEN_UI_FROM_MAIN[66] = true;
        FULLSCREEN_UI_FROM_MAIN[72] = true;
        FULLSCREEN_UI_FROM_MAIN[75] = true;
        FULLSCREEN_UI_FROM_MAIN[76] = true;
        FULLSCREEN_UI_FROM_MAIN[101] = true;
        FULLSCREEN_UI_FROM_MAIN[114] = true;
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException on an existing key, so calling Init a second time on
    /// the same instance fails at the first entry.
    /// </summary>
    public void Init()
    {
        m_strPrefabName.Add(FULLSCREENUI.UI_MAIN, "UI/UI_MAIN_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_TUITU, "UI/UI_TUITU_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_BUZHEN, "UI/UI_BUZHEN_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_BUDUI, "UI/UI_Budui_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_TECH, "UI/UI_TECH_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_LOTTERY_CARD, "UI/UI_CARD_LOTTERY_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_CARD_BROWSE, "UI/UI_CARD_BROWSE_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_PICK_FIRST_CARD, "UI/UI_PICK_FIRST_CARD_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_ADVENTURE, "UI/UI_ADVENTURE_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_RES_PRODUCE, "UI/UI_RES_PRODUCE_SYS_NEW_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_RES_PRODUCE_TASK, "UI/UI_RES_PRODUCE_TASK");
        m_strPrefabName.Add(FULLSCREENUI.UI_BOSS_CHALLENGE, "UI/UI_Challenge_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_PLAYER_RESOURCE, "UI/UI_PLAYER_RESOURCE_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_SHOP, "UI/UI_store_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_CONVERSATION, "UI/UI_CONVERSATION_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Dialog, "UI/UI_DIALOG_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_CARD_SHOP, "UI/UI_CARD_SHOP_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_HELP, "UI/UI_HELP_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_ACTIVITY_BASE, "UI/UI_ActivityBase_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_ACTIVITY_GOLD_CARD, "UI/UI_ACTIVITY_SJK_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_DEFEAT_GUIDE, "UI/UI_DEFEAT_GUIDE_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_FRIEND, "UI/UI_FRIEND_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_MAIL, "UI/UI_Mail_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_CHAT, "UI/UI_Chat_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_ARENA, "UI/UI_Arena_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_CONFIG, "UI/UI_CONFIG_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_REMOTE_PLAYER, "UI/UI_REMOTEPLAYERINFO_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_CARD_SMRITI, "UI/UI_SMRITI_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_LOTTERY_STONE, "UI/UI_LotteryStone_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Activity_YellowBattle, "UI/UI_YellowBattle_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Evaluate, "UI/UI_Evaluate_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Rebate, "UI/UI_Rebate_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_AdvStar, "UI/UI_AdvanceStar_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_FiveStarView, "UI/UI_FiveStar_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Weapon, "UI/UI_Weapon_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Invite, "UI/UI_Invite_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_RichCard, "UI/UI_Activity_RichCard_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Inherit_Set, "UI/UI_Inherit_Set_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_LotteryWeapon, "UI/UI_Lottery_Weapon_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_SMarket, "UI/UI_SMarket_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Ranking, "UI/UI_Ranking_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Guild_List, "UI/UI_Guild_List");
        m_strPrefabName.Add(FULLSCREENUI.UI_Guild_Info, "UI/UI_Guild_Info");
        m_strPrefabName.Add(FULLSCREENUI.UI_Guild_Tech, "UI/UI_Guild_Tech");
        m_strPrefabName.Add(FULLSCREENUI.UI_Guild_Activity, "UI/UI_Guild_Activity");
        m_strPrefabName.Add(FULLSCREENUI.UI_Guild_Member, "UI/UI_Guild_Member");
        m_strPrefabName.Add(FULLSCREENUI.UI_Competitor, "UI/UI_Competitor_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_TopCompetitor, "UI/UI_TopCompetitor_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_TopCompetitorRoom, "UI/UI_TopCompetitor_Room_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_TopCompetitorTeamView, "UI/UI_TopCompetitorTeamView_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_TopCompetitorChampion, "UI/UI_TopCompetitor_Champion_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_CupTeam, "UI/UI_TeamView_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_WarSituation, "UI/UI_WarSituation_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Dispatch, "UI/UI_Dispatch_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Event, "UI/UI_Event_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_KakaoFriend, "UI/UI_KakaoInvite_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_KakaoRank, "UI/UI_KaKaoRanking_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_KakaoFlaunt, "UI/UI_KAKAOFlaunt_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Guild_Scene ,"UI/UI_Guild_Scene");
        m_strPrefabName.Add(FULLSCREENUI.UI_Lottery_Mode, "UI/UI_LOTTERY_MODE_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_FiveCards, "UI/UI_FiveCards_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Card_Operation, "UI/UI_Card_Operation_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Weapon_Operation, "UI/UI_Weapon_Operation_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Robot,"UI/UI_Robot_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Guild_War, "UI/UI_GuildWar_Info_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Guild_War_Join, "UI/UI_Guild_WarJoin_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Guild_War_Compition, "UI/UI_GuildWar_Competition_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Guild_War_Battle, "UI/UI_Guild_War_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_EquipmentUpgrade, "UI/UI_EquipmentUpgrade_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Activity_Equipment, "UI/UI_Activity_Equipment_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Activity_Equipment_Finish, "UI/UI_Activity_Equipment_Finish_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_ACTIVITY_GAME, "UI/UI_Activity_Base_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Line, "UI/UI_LineFriend_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_GuildNotice, "UI/UI_Guild_Notice");
        m_strPrefabName.Add(FULLSCREENUI.UI_NAV, "UI/UI_NAV_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_TrainingBookStore, "UI/UI_TrainingBookStore_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_CardPhoto, "UI/UI_Card_PhotoAlbum_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_SetGuildIcon, "UI/UI_Guild_SetGuildIcon_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_NormalGiftPackage, "UI/UI_GiftPackage_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_USA_facebook, "UI/UI_USA_facebook_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Activity_RichCardInfo, "UI/UI_Activity_LevelInfo_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Troop, "UI/UI_Troop_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_CupCountry_Harassing, "UI/UI_CupCountry_Harassing_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_CupCountry_Event, "UI/UI_CupCountry_Event_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_CupCountry_Rank, "UI/UI_CupCountry_Rank_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Ann, "UI/UI_ANN_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_RewardTex, "UI/UI_Reward_Tex_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_WorldCup_Team, "UI/UI_WorldCup_CreateTeam_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_PLAYER_RETURN, "UI/UI_OldPlayer_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_Activity_Advertisement, "UI/UI_Activity_Advertisement_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_TopTeam_TeamComment, "UI/UI_TopTeam_TeamComment_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_TopTeam_BattleResult, "UI/UI_TopTeam_BattleResult_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_StoneReset, "UI/UI_StoneReset_Prefab");
        m_strPrefabName.Add(FULLSCREENUI.UI_BookSelect, "UI/UI_Book_Select_List_Prefab");
    }

    /// <summary>
    /// Returns null for an empty stack, and also when the top type has no pooled object.
    /// </summary>
    public GameObject GetStackTopUIObj()
    {
        if (m_fullScreenUIStack.Count == 0)
        {
            return null;
        }
        return GetUIObject(m_fullScreenUIStack[m_fullScreenUIStack.Count - 1]);
    }

    /// <summary>
    /// UI_NONE stands for an empty stack, which GetTopUI and ControlMainCamera rely on.
    /// </summary>
    public FULLSCREENUI GetStackTopUIType()
    {
        if (m_fullScreenUIStack.Count == 0)
        {
            return FULLSCREENUI.UI_NONE;
        }
        return m_fullScreenUIStack[m_fullScreenUIStack.Count - 1];
    }

    /// <summary>
    /// Counts a panel as open only when its instance exists and is active, so a panel hidden behind
    /// another by ShowUI reports false here but true from IsUIOpened.
    /// </summary>
    public bool IsUIOpen(FULLSCREENUI uiType)
    {
        if (m_kUIObjPool[(int)uiType] != null && m_kUIObjPool[(int)uiType].activeSelf)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// With isUIActive true this matches IsUIOpen; with false it only checks that an instance
    /// exists, like IsUIOpened.
    /// </summary>
    public bool IsScriptUIOpen(int uiType, bool isUIActive = true)
    {
        return m_kUIObjPool[uiType] != null && (!isUIActive || m_kUIObjPool[uiType].activeSelf);
    }

    public bool IsUIOpened(FULLSCREENUI uiType)
    {
        if (m_kUIObjPool[(int)uiType] != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Walks the whole stack, ignores UI_MAIN and returns true on the first active panel; panels
    /// hidden behind the top do not count. Every stacked type needs a pooled object, since
    /// activeSelf is read without a null check.
    /// </summary>
    public bool AnyFullSceenUIOpen()
    {
        foreach (FULLSCREENUI type in m_fullScreenUIStack)
        {
            if (type != FULLSCREENUI.UI_MAIN && m_kUIObjPool[(int)type].activeSelf)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true as soon as a stacked type is either outside mList or listed but inactive.
    /// Example: [UI_MAIN, UI_SHOP] gives true because UI_SHOP is not listed; [UI_MAIN] with UI_MAIN
    /// active gives false; an empty stack gives false.
    /// </summary>
    public bool AnyNotInListScreenOpen()
    {
        FULLSCREENUI[] mList = new FULLSCREENUI[7] { FULLSCREENUI.UI_MAIN, FULLSCREENUI.UI_Dialog, FULLSCREENUI.UI_CONVERSATION, FULLSCREENUI.UI_CHAR_INFO, FULLSCREENUI.UI_ADVENTURE, FULLSCREENUI.UI_CHAT, FULLSCREENUI.UI_Event };

        foreach (FULLSCREENUI type in m_fullScreenUIStack)
        {
            bool bFlag = false;
            for (var i = 0; i < mList.Length; i++)
            {
                if (type == mList[i] && m_kUIObjPool[(int)type].activeSelf)
                {
                    bFlag = true;
                    break;
                }
            }
            if (!bFlag)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Core show path without name-bar, frame-rate or main-camera handling. nParam1 and nParam2 use
    /// -1 for "not supplied", and each panel type reads them in the switch below.
    /// </summary>
    public GameObject ShowUI(FULLSCREENUI uiType, bool bHideFrontUI, int nParam1 = -1, int nParam2 = -1)
    {
        try
        {
            if (bHideFrontUI && m_fullScreenUIStack.Count > 0)
            {
                GameObject frontObj = GetUIObject(m_fullScreenUIStack[m_fullScreenUIStack.Count - 1]);
                if (frontObj && frontObj.GetComponent<UIDispatch>() == null)//派遣弹窗一直显示
                {
                    frontObj.SetActive(false);
                }
            }

            // Remove then Add keeps the type unique and moves an already stacked panel to the top
            // instead of duplicating it.
            m_fullScreenUIStack.Remove(uiType);
            m_fullScreenUIStack.Add(uiType);

            // Listeners hear of the change before the panel object is created or activated.
            MessageHelper.Broadcast<FULLSCREENUI>(MessageName.MN_CurrentFullscreenUIChanged, uiType);

            GameObject uiObj = GetUIObject(uiType);
            if (uiObj != null)
            {
                uiObj.SetActive(true);
            }
            else
            {
                // CreateObj returns null when the type is out of pool range. The switch below
                // would then throw on uiObj, and the catch logs the error, takes the type off the
                // stack and returns null.
                uiObj = CreateObj(uiType);
            }

            // Hands the optional parameters to the panel's component. Example: UI_CARD_BROWSE with
            // nParam1 -1 gets BS_Default, and UI_CardPhoto with nParam1 -1 gets SetParamData(1,
            // -1).
            switch (uiType)
            {
                case FULLSCREENUI.UI_CARD_BROWSE:
                    if (nParam1 == -1)
                    {
                        uiObj.GetComponent<UICardBrowse>().SetData(EBrowseState.BS_Default);
                    }
                    else
                    {
                        uiObj.GetComponent<UICardBrowse>().SetData((EBrowseState)nParam1);
                    }
                    break;
                case FULLSCREENUI.UI_CardPhoto:
                    if (nParam1 == -1)
                    {
                        uiObj.GetComponent<UIScript>().SetParamData(1, -1);
                    }
                    else
                    {
                        uiObj.GetComponent<UIScript>().SetParamData(nParam1, nParam2);

                    }
                    break;
            case FULLSCREENUI.UI_BUDUI:
                if (nParam1 == -1)
                {
                    uiObj.GetComponent<UIBudui>().Init(EBattleType.EBT_None);
                }
                else
                {
                    uiObj.GetComponent<UIBudui>().Init((EBattleType)nParam1);
                }
                break;
                case FULLSCREENUI.UI_BUZHEN:
                    UIBuzhenMain kBuzhenUI = uiObj.GetComponent<UIBuzhenMain>();
                    // nParam1 is cast without a -1 check, and m_nLevel keeps its earlier value
                    // unless nParam2 is supplied.
                    kBuzhenUI.m_eBattleType = (EBattleType)nParam1;
                    if (nParam2 != -1)
                    {
                        kBuzhenUI.m_nLevel = nParam2;
                    }
                    break;
                case FULLSCREENUI.UI_TrainingBookStore:
                    UITrainingBookStore kTrainingBookStoreUI = uiObj.GetComponent<UITrainingBookStore>();
                    if(kTrainingBookStoreUI != null)
                    {
                        kTrainingBookStoreUI.SetMarketID(nParam1);
                    }
                    break;
                case FULLSCREENUI.UI_DEFEAT_GUIDE:
                    UIDefeatGuide kDefeatUI = uiObj.GetComponent<UIDefeatGuide>();
                    // Receives the bHideFrontUI argument unchanged; Convert.ToBoolean on a bool
                    // returns the same value, so ShowDefeatUI's false arrives here as false.
                    kDefeatUI.m_bShowFrontUI = Convert.ToBoolean(bHideFrontUI);
                    break;
                case FULLSCREENUI.UI_HELP:
                    UIHelp kHelpUI = uiObj.GetComponent<UIHelp>();
                    // nParam1 is cast straight to UIHelp.HelpItem, so callers opening help must
                    // pass a valid item.
                    kHelpUI.ReceiveHelpItem((UIHelp.HelpItem)nParam1);
                    break;
                case FULLSCREENUI.UI_SMarket:
                    UISMarket kMarketUI = uiObj.GetComponent<UISMarket>();
                    if (kMarketUI != null)
                    {
                        kMarketUI.SetMarketID(nParam1);
                    }
                    break;
                case FULLSCREENUI.UI_StoneReset:
                    UIStoneReset kStoneResetUI = uiObj.GetComponent<UIStoneReset>();
                    kStoneResetUI.SetData(nParam1);
                    break;
                default:
                    break;
            }

            // GetComponentInChildren searches the object itself and its children and returns only
            // the first match, so at most one Camera and one UICamera are disabled here.
            Camera tempCamera = uiObj.GetComponentInChildren<Camera>();
            if (tempCamera != null)
            {
                tempCamera.enabled = false;
            }

            UICamera tempUICamera = uiObj.GetComponentInChildren<UICamera>();
            if(tempUICamera != null)
            {
                tempUICamera.enabled = false;
            }

            return uiObj;
        }
        catch (Exception error)
        {
            // Taking the type off the stack keeps the stack from naming a panel that does not
            // exist; the front panel hidden earlier stays hidden, and the change broadcast has
            // already gone out.
            Debug.LogError("Show ui error: " + error);
            m_fullScreenUIStack.Remove(uiType);
        }
        return null;
    }

    /// <summary>
    /// Disables Camera.main when the top type is flagged in FULLSCREEN_UI_FROM_MAIN, and re-enables
    /// it otherwise. Example: a flagged top captures and disables the camera; a later call with an
    /// unflagged top or an empty stack re-enables it and clears _mainCamera. Repeated calls with a
    /// flagged top do nothing more, because _mainCamera is already set.
    /// </summary>
    private void ControlMainCamera()
    {
        FULLSCREENUI screenType = FULLSCREENUI.UI_NONE;
        if (m_fullScreenUIStack.Count > 0)
        {
            screenType = m_fullScreenUIStack[m_fullScreenUIStack.Count - 1];
        }
        // The length check keeps types at or beyond the array size on the camera-enabled branch
        // instead of indexing past the end.
        if ((FULLSCREEN_UI_FROM_MAIN.Length > (int)screenType) && FULLSCREEN_UI_FROM_MAIN[(int)screenType])
        {
            if (_mainCamera == null)
            {
                _mainCamera = Camera.main;
                _mainCamera.enabled = false;
            }
        }
        else
        {
            if (_mainCamera != null)
            {
                _mainCamera.enabled = true;
                _mainCamera = null;
            }
        }
    }

    /// <summary>
    /// Opens through the three-argument ShowUI, which hides the front panel, then asks ScriptMgr
    /// for the Lua script bound to the panel; a failed show passes null on to GetLuaScript.
    /// </summary>
    public object ShowScriptUi(int uiType)
    {
        GameObject kUiObj = ShowUI((FULLSCREENUI)uiType);
        return ScriptMgr.Instance().GetLuaScript(kUiObj);
    }

    // 解决LUA调用UIManager带来枚举特殊化的问题
    public GameObject ShowCSharpScriptUIInLua(int nType, int nParam1 = -1, int nParam2 = -1)
    {
        // An int argument cannot convert to bool, so this call binds to ShowUI(FULLSCREENUI, int,
        // int) and hides the front panel.
        FULLSCREENUI eTyp = (FULLSCREENUI)nType;

        return ShowUI(eTyp, nParam1, nParam2);
    }

    public GameObject ShowCSharpScriptUIInLua(int nType, bool bHideFrontUI, int nParam1 = -1, int nParam2 = -1)
    {
        // Lets the caller choose bHideFrontUI, but it calls the core ShowUI directly, so name
        // bars, frame rate and the main camera are left as they are.
        FULLSCREENUI eTyp = (FULLSCREENUI)nType;

        return ShowUI(eTyp, bHideFrontUI, nParam1, nParam2);
    }

    /// <summary>
    /// Full show path used by most callers: hides player name bars and stops player movement for
    /// any panel but UI_MAIN, hides the front panel, raises the frame rate, then disables the
    /// panel's cameras and re-evaluates the main camera.
    /// </summary>
    public GameObject ShowUI(FULLSCREENUI uiType, int nParam1 = -1, int nParam2 = -1)
    {
        if (UIPlayerNameBarMgr.Instance != null && uiType != FULLSCREENUI.UI_MAIN)
        {
            UIPlayerNameBarMgr.Instance.ShowAll(false);
            MessageHelper.Broadcast(MessageName.MN_Stop_PlayerMove);
        }

        GameObject kUiObj = ShowUI(uiType, true, nParam1, nParam2);
        // Runs even when the show failed; CloseUI makes the matching AdjustTargetFrameRate(false)
        // call.
        Singleton<QualityManager>.Instance().AdjustTargetFrameRate(true);

        // The inner ShowUI returns null after a caught exception, and that null is passed back to
        // the caller.
        if (kUiObj == null)
        {
            return null;
        }
        // Repeats the camera disabling done inside the core ShowUI on the same object.
        Camera tempCamera = kUiObj.GetComponentInChildren<Camera>();
        if (tempCamera != null)
        {
            tempCamera.enabled = false;
        }

        UICamera tempUICamera = kUiObj.GetComponentInChildren<UICamera>();
        if (tempUICamera != null)
        {
            tempUICamera.enabled = false;
        }
        ControlMainCamera();

        return kUiObj;
    }

    /// <summary>
    /// Empties the stack and destroys every pooled panel before firing the clear event, then
    /// unloads unused assets and collects garbage. The boolean overlay flags, m_kNoticeUI and
    /// _mainCamera are not reset here.
    /// </summary>
    public void ClearUI()
    {
        m_fullScreenUIStack.Clear();

        for (int i = 0; i < m_kUIObjPool.Length; ++i)
        {
            UnityEngine.Object.Destroy(m_kUIObjPool[i]);
            m_kUIObjPool[i] = null;
        }

        MessageDispatcher.Instance().FireOnClearUI();

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Removes the type wherever it sits in the stack and destroys its pooled object, with a
    /// warning if none exists. With bShowFrontUI true and panels left, the new top is reactivated
    /// and announced. Example: [UI_MAIN, UI_SHOP, UI_HELP] closing UI_HELP activates UI_SHOP. The
    /// new top must have a pooled object, since kObj is used without a null check.
    /// </summary>
    public void CloseUI(FULLSCREENUI uiType, bool bShowFrontUI)
    {
        if (UIPlayerNameBarMgr.Instance != null)
        {
            UIPlayerNameBarMgr.Instance.ShowAll(true);
        }

        m_fullScreenUIStack.Remove(uiType);

        DestroyObj(uiType);

        FULLSCREENUI eFullscreenType = FULLSCREENUI.UI_NONE;

        if (m_fullScreenUIStack.Count > 0)
        {
            if (true == bShowFrontUI)
            {
                eFullscreenType = m_fullScreenUIStack[m_fullScreenUIStack.Count - 1];

                GameObject kObj = GetUIObject(eFullscreenType);
                kObj.SetActive(true);

                MessageHelper.Broadcast<FULLSCREENUI>(MessageName.MN_CurrentFullscreenUIChanged, eFullscreenType);
            }
        }

        // Every close lowers the frame rate, re-checks the main camera and runs asset unloading
        // and garbage collection, so closing panels in a loop repeats these costs each time.
        Singleton<QualityManager>.Instance().AdjustTargetFrameRate(false);
        ControlMainCamera();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void CloseUI(FULLSCREENUI uiType)
    {
        // Defaults to revealing the panel beneath, unlike CloseDefeatUI().
        CloseUI(uiType, true);
    }

    public void HideUI(int uiType)
    {
        // Destroys the panel through CloseUI rather than only deactivating it, so the next show
        // loads the prefab again.
        CloseUI((FULLSCREENUI)uiType);
    }

    private void SetObjActive(FULLSCREENUI uiType, bool bActive)
    {
        // No-op when the index is out of range, the slot is empty or the object is already in the
        // requested state.
        int iUi = (int)uiType;
        if (iUi >= m_kUIObjPool.Length)
        {
            return;
        }

        var obj = m_kUIObjPool[iUi];
        if (obj == null)
        {
            return;
        }

        if (obj.activeSelf == bActive)
        {
            return;
        }

        obj.SetActive(bActive);
    }

    private void DestroyObj(FULLSCREENUI uiType)
    {
        int iUi = (int)uiType;
        if (iUi >= m_kUIObjPool.Length)
        {
            return;
        }

        var obj = m_kUIObjPool[iUi];
        if (obj == null)
        {
            Debug.LogWarning("UI: " + uiType + " is null, can not destroy");
            return;
        }


        UnityEngine.Object.Destroy(obj);
        // Clearing the slot makes the next ShowUI for this type create a fresh object.
        m_kUIObjPool[iUi] = null;
    }

    private GameObject CreateObj(FULLSCREENUI uiType)
    {
        // Returns null for an out-of-range type or an occupied slot. ShowUI calls it only after
        // GetUIObject returned null, so from there only the range check can make it fail.
        int iUi = (int)uiType;
        if (iUi >= m_kUIObjPool.Length)
        {
            return null;
        }

        var obj = m_kUIObjPool[iUi];
        // 不允许ui重复实例化
        if (obj != null)
        {
            Debug.LogError("Obj pool is contain: " + uiType + " can not create again");
            return null;
        }

        // 每次切换界面都需要重新装载 ui prefab
        m_kUIObjPool[iUi] = ResourceMgr.LoadUIResources(m_strPrefabName[uiType]);

        return m_kUIObjPool[iUi];
    }

    private GameObject GetUIObject(FULLSCREENUI uiType)
    {
        // Bounds-checked pool read that returns null for out-of-range or empty slots instead of
        // throwing.
        int iUi = (int)uiType;
        if (iUi >= m_kUIObjPool.Length)
        {
            return null;
        }

        var obj = m_kUIObjPool[(int)uiType];

        if (obj == null)
        {
            return null;
        }

        return obj;
    }

    public GameObject ShowBuzhenSkillConfig(EBattleType eType)
    {
        // Going through ShowUI first sets m_eBattleType from the default nParam1 -1 in the switch;
        // it is overwritten with eType before SetConfigMode runs. The returned object is used
        // without a null check.
        GameObject kUiObj = ShowUI(FULLSCREENUI.UI_BUZHEN);
        UIBuzhenMain kBuzhenUI = kUiObj.GetComponent<UIBuzhenMain>();

        kBuzhenUI.m_eBattleType = eType;
        kBuzhenUI.SetConfigMode();

        return kUiObj;
    }

    public GameObject ShowBuzhenSkillConfig(int eType, int nGroupIndex = -1)
    {
        // Same as the enum overload, but also stores nGroupIndex, whose default is -1, before
        // SetConfigMode.
        GameObject kUiObj = ShowUI(FULLSCREENUI.UI_BUZHEN);
        UIBuzhenMain kBuzhenUI = kUiObj.GetComponent<UIBuzhenMain>();

        kBuzhenUI.m_eBattleType = (EBattleType)eType;
        kBuzhenUI.m_nGroupIndex = nGroupIndex;


        kBuzhenUI.SetConfigMode();

        return kUiObj;
    }

    public void CloseAdventureUI(sanguoprotocol.SCAdventureResult kResult)
    {
        // Closing before the broadcast means listeners see the stack without UI_ADVENTURE and the
        // panel beneath already reactivated.
        CloseUI(FULLSCREENUI.UI_ADVENTURE);

        MessageHelper.Broadcast<sanguoprotocol.SCAdventureResult>(MessageName.MN_FinishedAdventure, kResult);
    }

    public GameObject ShowCharInfoUI()
    {
        // Returns null while the flag is set; CloseCharInfoUI must be called when the panel goes
        // away, or later calls keep returning null. The panel is not put on the stack or in the
        // pool.
        if (m_bIsCharInfoOpen)
        {
            return null;
        }

        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_CHAR_INFO_Prefab");
        m_bIsCharInfoOpen = true;
        return kUiObj;
    }

    public void CloseCharInfoUI()
    {
        m_bIsCharInfoOpen = false;
    }

    public GameObject ShowLevelInfoUI()
    {
        // Same one-instance guard as ShowCharInfoUI, cleared by CloseLevelInfo.
        if (m_bLevelInfoOpen)
        {
            return null;
        }

        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_LevelInfo_Prefab");
        m_bLevelInfoOpen = true;
        return kUiObj;
    }

    public void CloseLevelInfo()
    {
        m_bLevelInfoOpen = false;
    }

    public GameObject ShowRepeatResult()
    {
        // Guarded by m_bRepeatResultOpen, which CloseRepeatResult clears;
        // ShowEquipmentRepeatResult also goes through here.
        if (m_bRepeatResultOpen)
        {
            return null;
        }

        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_RepeatResult_Prefab");
        m_bRepeatResultOpen = true;
        return kUiObj;
    }

    public void CloseRepeatResult()
    {
        m_bRepeatResultOpen = false;
    }

    public GameObject ShowSelectCardUI()
    {
        // Guarded by m_bIsSelectCardOpen, cleared only by OnCloseSelectCardUI, which sits further
        // down.
        if (m_bIsSelectCardOpen)
        {
            return null;
        }

        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_CARD_SELECT_LIST_Prefab");
        m_bIsSelectCardOpen = true;
        return kUiObj;
    }

    public GameObject ShowFriendList()
    {
        // Guarded by m_bIsFriendListOpen, cleared by OnCloseFriendList.
        if (m_bIsFriendListOpen)
        {
            return null;
        }

        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_FriendList_Prefab");
        m_bIsFriendListOpen = true;
        return kUiObj;
    }

    public void OnCloseFriendList()
    {
        m_bIsFriendListOpen = false;
    }

    public void OnCloseSelectCardUI()
    {
        m_bIsSelectCardOpen = false;
    }

    public GameObject ShowConfirmAskUI()
    {
        // No guard: each call loads another confirm box, and m_bIsAskConfirmOpen stays true until
        // OnCloseConfirmAskUI.
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_MessageBox_Confirm_Prefab");
        m_bIsAskConfirmOpen = true;
        return kUiObj;
    }

    public GameObject ShowConfirmAskUI(string strAskDesc)
    {
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_MessageBox_Confirm_Prefab");
        // Passes 1 as the third Init argument with an empty button text; the strBtnText overload
        // passes 2.
        kUiObj.GetComponent<UIMessageBoxConfirm>().Init(strAskDesc, string.Empty, 1);
        m_bIsAskConfirmOpen = true;
        return kUiObj;
    }

    public GameObject ShowConfirmAskUI(string strAskDesc, UIMessageBoxConfirm.OnConfirm FuncConfirm, UIMessageBoxConfirm.OnCancel FuncCancel = null)
    {
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_MessageBox_Confirm_Prefab");
        kUiObj.GetComponent<UIMessageBoxConfirm>().Init(strAskDesc, string.Empty, 1);
        m_bIsAskConfirmOpen = true;
        kUiObj.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += FuncConfirm;
        // Adding a null FuncCancel to the event leaves the event's handler list unchanged.
        kUiObj.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += FuncCancel;
        return kUiObj;
    }

	//Lua调用的带按钮文本的询问框
    public GameObject ShowConfirmAskUI(string strAskDesc, string strBtnText, UIMessageBoxConfirm.OnConfirm FuncConfirm, UIMessageBoxConfirm.OnCancel FuncCancel)
    {
        // Loads a new confirm box on every call, with the caller's button text and mode 2 passed
        // to Init.
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_MessageBox_Confirm_Prefab");
        kUiObj.GetComponent<UIMessageBoxConfirm>().Init(strAskDesc, strBtnText, 2);
        m_bIsAskConfirmOpen = true;
        kUiObj.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += FuncConfirm;
        kUiObj.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += FuncCancel;
        return kUiObj;
    }

    public void OnCloseConfirmAskUI()
    {
        m_bIsAskConfirmOpen = false;
    }

    public bool IsConfirmAskUIOpen()
    {
        return m_bIsAskConfirmOpen;
    }

    public GameObject ShowMessageUI(string strMessage)
    {
        // Forwards with no callback and an empty extra text to the three-argument overload.
        return ShowMessageUI(strMessage, null, string.Empty);
    }

    public GameObject ShowMessageUI(string strMessage, UIMessageBox.OnExternMsgBtnClick kExterFunc)
    {
        // Loads a new message box on every call with no guard; the flag only records that one is
        // up.
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_MessageBox_Prefab");
        kUiObj.GetComponent<UIMessageBox>().Init(strMessage, kExterFunc);
        m_bIsMessageOpen = true;
        return kUiObj;
    }

    public GameObject ShowMessageUI(string strMessage, UIMessageBox.OnExternMsgBtnClick kExterFunc, string strExternText)
    {
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_MessageBox_Prefab");
        kUiObj.GetComponent<UIMessageBox>().Init(strMessage, kExterFunc, strExternText);
        m_bIsMessageOpen = true;
        return kUiObj;
    }

    public void OnCloseMessageUI()
    {
        m_bIsMessageOpen = false;
    }

    public void CloseDefeatUI(bool bFrontUI)
    {
        // bFrontUI decides whether the panel under the defeat guide is reactivated and announced.
        CloseUI(FULLSCREENUI.UI_DEFEAT_GUIDE, bFrontUI);
    }

    public GameObject ShowDefeatUI()
    {
        // Read before ShowUI, because ShowUI pushes the defeat guide to the top and the previous
        // top would no longer be reachable here. Passing false leaves that front panel visible.
        GameObject kFrontUI = GetStackTopUIObj();        
        GameObject uiObj = ShowUI(FULLSCREENUI.UI_DEFEAT_GUIDE, false);
        uiObj.GetComponent<UIDefeatGuide>().m_kFrontUI = kFrontUI;
        return uiObj;
    }

    public void CloseDefeatUI()
    {
        // Passes false: ShowDefeatUI never hid the panel beneath, so it is not reactivated or
        // announced again.
        this.CloseDefeatUI(false);
    }

	//Lua调用的显示详细面板
    public GameObject ShowWeaponTip()
    {
        // Loads a new tip object on every call with no tracking or guard.
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_Weapon_Tip_Prefab");
        return kUiObj;
    }

	//Lua调用的显示详细面板
    public GameObject ShowTip()
    {
        // Loads a new tip object on every call with no tracking or guard.
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_Tip_Prefab");
        return kUiObj;
    }

    public GameObject ShowWaitingTime()
    {
        // Sets the waiting flag without checking it, so repeated calls load more copies.
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_Activity_TeamBattle_Waiting_Prefab");
        m_bIsTeamBattleWaiting = true;
        return kUiObj;
    }

    public void CloseTeamBattleWaitingUI()
    {
        m_bIsTeamBattleWaiting = false;
    }

    public bool GetTeamBattleWaitingFlag()
    {
        return m_bIsTeamBattleWaiting;
    }

    public bool AnyNotFullUIIsOpen()
    {
        // Only the select-card, message and confirm flags count; other overlay flags are ignored.
        if (m_bIsSelectCardOpen || m_bIsMessageOpen || m_bIsAskConfirmOpen)
        {
            return true;
        }

        return false;
    }

    public GameObject GetTopUI()
    {
        GameObject kUiObj = null;
        // While any of the three pop-up flags is set, returns the first named object found, or
        // null if none exists, without falling back to the stack. Otherwise it returns the top
        // full-screen panel unless the stack is empty or its top is UI_MAIN.
        if (m_bIsSelectCardOpen || m_bIsMessageOpen || m_bIsAskConfirmOpen)
        {
            for (var i = 0; i < m_strSpecialUI.Length; i++)
            {
                kUiObj = GameObject.Find(m_strSpecialUI[i]);
                if (kUiObj != null)
                {                                        
                    return kUiObj;
                }
            }
        }
        else if (GetStackTopUIType() != FULLSCREENUI.UI_NONE && GetStackTopUIType() != FULLSCREENUI.UI_MAIN)
        {
            kUiObj = GetStackTopUIObj();
        }

        return kUiObj;
    }

    public GameObject ShowCupTeam()
    {
       
        // No group id means no panel is opened; the season id is read only after the team, bets
        // and winner updates have run.
        if (Singleton<SYSTeamBattleSystem>.Instance().GetGroupID() == -1)
        {
            return null;
        }

        Singleton<SYSTeamBattleSystem>.Instance().UpdateTeamInfo();
        Singleton<SYSTeamBattleSystem>.Instance().UpdateBetsInfo();
        Singleton<SYSTeamBattleSystem>.Instance().UpdateWinnerInfo();

        if (Singleton<SYSTeamBattleSystem>.Instance().GetSeasonid() == -1)
        {
            return null;
        }
        
        GameObject kUiObj = ShowUI(FULLSCREENUI.UI_CupTeam);
        return kUiObj;
    }

    public GameObject ShowTeamBattleUI()
    {
        if (m_bIsTeamBattleOpen)
        {
            return null;
        }

        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_Activity_TeamBattle_Prefab");
        m_bIsTeamBattleOpen = true;
        return kUiObj;
    }

    public void CloseTeamBattleUI()
    {
        m_bIsTeamBattleOpen = false;
    }

    public bool GetTeamBattleFlag()
    {
        return m_bIsTeamBattleOpen;
    }

    public void ShowNoticeUI(string strContent)
    {
        // Loaded once and reused, so notices pile up on one component.
        if (m_kNoticeUI == null)
        {
            m_kNoticeUI = ResourceMgr.LoadUIResources("UI/UI_NOTICE_Prefab");
        }


        // Only "\n" is replaced: "a\nb" becomes "a b", while "\r" stays. strContent must be
        // non-null.
        strContent = strContent.Replace("\n", " ");
        m_kNoticeUI.GetComponent<UINotice>().AddTopNotice(strContent);
    }

    public void ShowKakaoFlaunt(string key, string message, string tempid, byte[] pic)
    {
    	// The result of ShowUI is used without a null check; the data is forwarded only when the
    	// component exists.
    	GameObject uiObject = ShowUI(FULLSCREENUI.UI_KakaoFlaunt);
    	UIKakaoFlaunt flaunt = uiObject.GetComponent<UIKakaoFlaunt>();
    	if( flaunt != null )
    	{
    		flaunt.Fill(key, message, tempid, pic);
    	}
    }

    // Add Child and init its transform info
    static public GameObject AddChild(GameObject parent, GameObject prefab)
    {
        // Reparents the passed object itself, resets its local position, rotation and scale, and
        // copies the parent's layer to the root object only. The object is returned unchanged when
        // either argument is null.
        if (prefab != null && parent != null)
        {
            Transform t = prefab.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;

            prefab.layer = parent.layer;
        }
        return prefab;
    }

    static public GameObject GetTitleUI()
    {
        // Loads a new title object on every call.
        return ResourceMgr.LoadUIResources("UI/UI_TITLE_Prefab");
    }

    public void AddTitleToPanel(GameObject go, int titleType = 0, bool bTop = false)
    {
        // The title is attached first, and its local position is set afterwards, replacing the
        // zeroed position from AddChild; only z differs: -100 when bTop is true, -25 otherwise.
        GameObject b = GetTitleUI();

        float z = 0;

        UITitle control = AddChild(go, b).GetComponent<UITitle>();
        if (control != null)
        {
            control.SetGetCardActive(false);
            control.SetTitleType(titleType);
        }

        if (bTop == true)
        {
            z = -100;
        }
        else
        {
            z = -25;
        }
        

        b.transform.localPosition = new Vector3(0, 285.2761f, z);
    }

    public void PauseTilte(bool pause)
    {
        // FindObjectOfType returns one active UITitle, so only that title is paused or resumed;
        // with none active the call does nothing.
        UITitle title = UnityEngine.Object.FindObjectOfType<UITitle>();
        if (title == null)
        {
            return;
        }

        title.Pause(pause);
    }

    //Lua调用的显示武器库
    public GameObject ShowSelectWeaponUI()
    {
        // Guarded by m_bIsSelectWeaponOpen, cleared by CloseWeaponSelectUI.
        if (m_bIsSelectWeaponOpen)
        {
            return null;
        }

        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UIWeaponListPrefab");
        m_bIsSelectWeaponOpen = true;
        return kUiObj;
    }

    public void CloseWeaponSelectUI()
    {
        m_bIsSelectWeaponOpen = false;
    }

    // 是否是好友聊天ui
    // 目前只有这个功能需要确定该值
    public void SetChatUIOpenFlag(bool flag)
    {
        // Only stored here; nothing else in this class reads it.
        m_bIsChatUIOpen = flag;
    }

    public bool GetChatUIOpenFlag()
    {
        return m_bIsChatUIOpen;
    }

    //转换面板程序调用的显示废材分解回显界面
    public void ShowEquipmentRepeatResult(List<RepeatResultData> data)
    {
        // Goes through ShowRepeatResult, so the data is dropped silently while a repeat result is
        // already open or the component is missing.
        GameObject uiObject = Singleton<UIManager>.Instance().ShowRepeatResult();
        if (uiObject == null)
        {
            return;
        }
        UIRepeatResult result = uiObject.GetComponent<UIRepeatResult>();
        if (result == null)
        {
            return;
        }
        result.SetData(data);
    }

    //转换面板程序调用的显示文本UI
    public GameObject ShowRewardTexUI(string strTex)
    {
        // Loads a new object on every call and passes the text straight to its UIRewardTex
        // component.
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_Reward_Tex_Prefab");
        UIRewardTex kRewardTex = kUiObj.GetComponent<UIRewardTex>();
        kRewardTex.SetData(strTex);
        return kUiObj;
    }

    public GameObject ShowBookStoreUI(int iMarketID)
    {
        // The ShowUI switch already calls SetMarketID with -1 for this type, so the component
        // receives -1 first and then iMarketID here.
        GameObject kUiObj = ShowUI(FULLSCREENUI.UI_TrainingBookStore);
        if (kUiObj != null)
        {
            kUiObj.gameObject.GetComponent<UITrainingBookStore>().SetMarketID(iMarketID);
        }

        return kUiObj;
    }

    public void CloseBookStoreUI()
    {
        // Uses the one-argument CloseUI, so the panel beneath is reactivated.
        CloseUI(FULLSCREENUI.UI_TrainingBookStore);
    }

    public void AddUITitle(GameObject parent)
    {
        // Same placement as AddTitleToPanel with bTop false, but without the UITitle setup, and it
        // returns early if loading fails.
        GameObject uiTitle = UIManager.GetTitleUI();
        if (uiTitle == null)
            return;

        UIManager.AddChild(parent, uiTitle);

        uiTitle.transform.localPosition = new Vector3(0, 285.2761f, -25f);
    }

    public void ShowGiftUI()
    {
        // Opens nothing directly; it only sends the gift-list request through the gift package
        // system.
        Singleton<SYSGiftPackageSystem>.Instance().OnReqGiftList();
    }

    public GameObject ShowResProduceMangerUI(int nIndex)
    {
        // Loads a new manager panel on every call and passes nIndex to it through SetData.
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_RES_PRODUCE_Manager_Prefab");
        UIResProduceManager kManager = kUiObj.GetComponent<UIResProduceManager>();
        kManager.SetData(nIndex);
        return kUiObj;
    }

    public UIResProduceFight ShowResProduceFightUI()
    {
        // These loaders create a new object on every call and return only its component; the
        // manager keeps no reference or flag for them.
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_RES_PRODUCE_Fight_Prefab");
        UIResProduceFight kFightUI = kUiObj.GetComponent<UIResProduceFight>();
        return kFightUI;
    }

    public UIResProduceDefend ShowResProduceDefendUI()
    {
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_RES_PRODUCE_Defend_Prefab");
        UIResProduceDefend kDefendUI = kUiObj.GetComponent<UIResProduceDefend>();
        return kDefendUI;
    }

    public UIResProduceTask ShowResProduceTaskUI()
    {
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_RES_PRODUCE_Task_Prefab");
        UIResProduceTask kTaskUI = kUiObj.GetComponent<UIResProduceTask>();
        return kTaskUI;
    }

    public UICardDetail ShowCardDetail()
    {
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_Card_Detail_Prefab");
        UICardDetail kDetailUI = kUiObj.GetComponent<UICardDetail>();
        return kDetailUI;
    }

    public UICardUpgrade ShowCardUpgrade()
    {
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_Card_Upgrade_Prefab");
        UICardUpgrade kDetailUI = kUiObj.GetComponent<UICardUpgrade>();
        return kDetailUI;
    }

    public UICardAdvance ShowCardAdvance()
    {
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_Card_Advance_Prefab");
        UICardAdvance kDetailUI = kUiObj.GetComponent<UICardAdvance>();
        return kDetailUI;
    }

    public UICardStone ShowCardStone()
    {
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_Card_Stone_Prefab");
        UICardStone kDetailUI = kUiObj.GetComponent<UICardStone>();
        return kDetailUI;
    }

    public UICardWarriorsOpreation ShowCardTraining()
    {
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_Card_Training_Prefab");
        UICardWarriorsOpreation kDetailUI = kUiObj.GetComponent<UICardWarriorsOpreation>();
        return kDetailUI;
    }

    public UICardJueXing ShowCardJueXing()
    {
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_Card_JueXing_Prefab");
        UICardJueXing kDetailUI = kUiObj.GetComponent<UICardJueXing>();
        return kDetailUI;
    }

    //判断武器分解面板是否打开
    bool bWeaponDecomposeOpen = false;
    /// <summary>
    /// Only stored by outside callers; this class never opens or closes the decompose panel itself.
    /// </summary>
    public void SetWeaponDecomposeUIOpen(bool flag)
    {
        bWeaponDecomposeOpen = flag;
    }
    public bool IsWeaponDecomposeUIOpen()
    {
        return bWeaponDecomposeOpen;
    }

    public void ShowAdvertisementUI(List<int> kList)
    {
        // The result of ShowUI is used without a null check; the list is passed on only when the
        // component exists.
        GameObject uiObj = ShowUI(FULLSCREENUI.UI_Activity_Advertisement);
        UIActivityAdvertisement script = uiObj.GetComponent<UIActivityAdvertisement>();
        if (script != null)
        {
            script.SetData(kList);
        }
    }

    public void CloseConversationUI()
    {
        // Uses the one-argument CloseUI, so the panel beneath is reactivated.
        CloseUI(FULLSCREENUI.UI_CONVERSATION);
    }

    public string GetButtonTex(int nType, int nParam1)
    {
        string resName = string.Empty;

        // nType 1 or 2 picks a button family, and nParam1 equal to 1 picks its first texture.
        // Example: nType 2 with nParam1 0 gives "Common/Button/Button04_Tex"; any other nType
        // returns string.Empty.
        switch (nType)
        {
            // 检验按钮状态的显示
            case 1:
                {
                    if (1 == nParam1)
                    {
                        resName = "Common/Button/ButtonYellowBg03_Tex";
                    }
                    else
                    {
                        resName = "Common/Button/ButtonYellowBg03_off_Tex";
                    }
                }
                break;
            // 离开按钮状态的显示
            case 2:
                {
                    if (1 == nParam1)
                    {
                        resName = "Common/Button/Button03_Tex";
                    }
                    else
                    {
                        resName = "Common/Button/Button04_Tex";
                    }
                }
                break;
            default:
                break;
        }

        return resName;
    }

    public void SetButtonState(UITexture tex, int nType, int nParam1)
    {
        // Passes GetButtonTex's result straight to RenderUtility.LoadUITexture, including
        // string.Empty for an unknown type.
        string resName = GetButtonTex(nType, nParam1);
        RenderUtility.LoadUITexture(tex, resName);
    }

    public GameObject ShowSMarketUI(int iMarketID)
    {
        GameObject kUiObj = ShowUI(FULLSCREENUI.UI_SMarket);
        if(kUiObj != null)
        {
            kUiObj.gameObject.GetComponent<UISMarket>().SetMarketID(iMarketID);
        }

        return kUiObj;
    }

    public GameObject ShowChooseRewardUI(List<ResData> list, UIChooseReward.OnConfirm FuncConfirm)
    {
        GameObject kUiObj = ResourceMgr.LoadUIResources("UI/UI_ChooseReward_Prefab");
        // Placed at z -1 before the data and callback are set.
        kUiObj.gameObject.transform.localPosition = new Vector3(0,0,-1);
        kUiObj.GetComponent<UIChooseReward>().SetData(list, FuncConfirm);
        kUiObj.GetComponent<UIChooseReward>().m_eventOnConfirm += FuncConfirm;
        return kUiObj;
    }
}
