/*
 * Turns a battle description into a run of the battle library (LogicDllInterface) and feeds the
 * battle scene from it. A battle comes from SC_BATTLE_RESULT, from a record (WatchRecord) or from
 * a tutorial level (ShowLocalBattleInfo), and each of these paths ends in StartBattle. StartBattle
 * fills in missing sides, loads the library's tables on first use, adds each side's warriors and
 * traps, starts the fight and loads the battle scene, where OnSceneChanged creates the
 * Battlefield. RecieveBattleResult packs each round the library has resolved, UpdateBattleState
 * and SendRealBattleInfo close the battle, and StartBattle resets the per-side lists, equipment
 * map and logs that the query methods read during playback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// 战斗系统: sets a battle up in the battle library (LogicDllInterface) from its data (the server's
/// answer to the battle request, a downloaded record, or a tutorial level), loads the battle scene,
/// hands each resolved round to the battlefield as a one-frame SCBattleResult, and keeps what the
/// result screen and the later systems read (win, stars, weapons won, dialogue stage).
/// </summary>
public class SYSBattleSystem : Singleton<SYSBattleSystem>
{
    /// <summary>
    /// The dialogue stage around a battle: the task system shows its before-battle and after-battle
    /// guides while the battle is in the matching stage.
    /// </summary>
    public enum BATTLE_CONVERSATION
    {
        BC_NONE,
        BC_BATTLE_BEGIN_CONVERSATION,
        BC_BATTLE_END_CONVERSATION,
    }

    /// <summary>
    /// One skill as the UI shows it: its name, texts, morale cost and limits (a row of CSVSkill).
    /// </summary>
    public class CSVSkillItem
    {
        public int id;
        public string strName;
        public string strDesc;
        public string strBrife;
        /// <summary>
        /// Filled from CSVSkill's fNeedMoral column by LoadSkills.
        /// </summary>
        public float fNeedMorale;
        public int nLevel;
        /// <summary>
        /// Holds the row's main-part type (nMainType), the same value as SkillItem.nType of part 0.
        /// </summary>
        public int nType;
        public int nEquipmentLimit1;
        public int nEquipmentLimit2;
    }

    /// <summary>
    /// One part of a skill (0 the main part, 1 the sub part) as the battle plays it.
    /// </summary>
    public class SkillItem
    {
        public int nIndex;
        public int nType;
        public int nTarget;
        public int nDisplayType;
        public int nDamageType;
        public int nRange;
        public int nLifeRound;
        public int nExType;
        public int nExCondition;
        public int nWeatherID;
        /// <summary>
        /// LoadSkills assigns the row's array itself, so this shares the table's array and does not
        /// hold a copy of it.
        /// </summary>
        public int[] nArrEquipEffectID;
        public float fSpeed;
        public float fBaseCureValue;
        public float fBaseDamageValue1;
        public float fBaseDamageValue2;
        public float fForceEffect;
        public float fIntelligenceEffect;
        public string strFX;
    }

    // frames the battle library resolves a second; the battlefield plays one every 0.2 s
    public const int BATTLE_FRAMES_PER_SECOND = 5;
    // rounds after which the library ends a battle by the troops left
    public const int BATTLE_LIMIT_ROUND = 300;
    // the skill cast records of a replay: frame and caster pairs in the data's cast list
    private const int SKILL_CAST_PAIR = 2;

    /// <summary>
    /// Set by StartBattle and not cleared by the shown code. OnSceneChanged only builds a
    /// battlefield while this is non-null, and SendRealBattleInfo reads its id and battleValue.
    /// </summary>
    public BattleData m_kBattleData = null;
    /// <summary>
    /// Starts as an empty instance so readers need no null check, and is replaced only when an
    /// SC_BATTLE_INFO message parses.
    /// </summary>
    public SCBattleInfo m_kSCBattleInfo = new SCBattleInfo();
    /// <summary>
    /// StartBattle sets this to null, and each RecieveBattleResult call replaces it with a fresh
    /// one-frame result. It never accumulates frames.
    /// </summary>
    public SCBattleResult m_kBattleResult = null;
    /// <summary>
    /// StartBattle sets this to false, and UpdateBattleState sets it from the library's
    /// GetRedSideWin, so it means the red (attacking) side won.
    /// </summary>
    public bool m_bWin = false;
    /// <summary>
    /// A demonstration battle (the tutorial's local battle): the battle HUD stays hidden.
    /// </summary>
    public bool m_bDemon = false;
    /// <summary>
    /// Morale added before the fight by the encouragement stage (0 to 4).
    /// </summary>
    public float m_fEncourageMoral = 0f;
    /// <summary>
    /// Holds the EBattleType of the current battle as an int. SendRealBattleInfo sends it as the
    /// event type, and it decides the plunder protocol for EBT_PVP.
    /// </summary>
    public int m_iBattleType = (int)EBattleType.EBT_None;

    /// <summary>
    /// A bit mask of EDllRunMode flags. For example, RM_MANUAL | RM_AUTO comes from an auto-type
    /// server battle, and the RM_REPLAY and RM_VERIFY bits change how StartBattle and
    /// SendRealBattleInfo behave.
    /// </summary>
    private int m_nRunMode = (int)EDllRunMode.RM_MANUAL;
    /// <summary>
    /// Taken from the RM_AUTO bit at battle start and then only flipped by SwitchAuto(true).
    /// </summary>
    private bool m_bAutoInBattle = false;
    /// <summary>
    /// Holds the formation screen's switch. It is read when the next SC_BATTLE_RESULT arrives, to
    /// add RM_AUTO to that battle's mode.
    /// </summary>
    private bool m_bAutoInBuzhen = false;
    private int m_nCurLevelID = 0;
    private int m_nActivityID = 0;
    private BATTLE_CONVERSATION m_eCurDialogState = BATTLE_CONVERSATION.BC_NONE;
    /// <summary>
    /// A counter, not a boolean. Each UpdateBattleState adds one, so a reader can tell a new result
    /// apart by comparing it with the value it saw last.
    /// </summary>
    private int m_nWinStateDirtyflag = 0;
    /// <summary>
    /// Keeps SendRealBattleInfo to one report per battle. StartBattle resets it to false.
    /// </summary>
    private bool m_bResultSent = false;

    /// <summary>
    /// The library tables are loaded once for the process and are not reloaded for later battles.
    /// </summary>
    private bool m_bDllTablesLoaded = false;
    /// <summary>
    /// Null until the first GetCSVSkill or GetSkill call. LoadSkills uses this null check as its
    /// loaded marker and fills both dictionaries together.
    /// </summary>
    private Dictionary<int, CSVSkillItem> m_kCSVSkills = null;
    private Dictionary<int, SkillItem[]> m_kSkills = null;

    /// <summary>
    /// This list and m_kBattleWarriors below run in parallel per side. AddSide appends to both in
    /// the same step, so index i of a side's gids is the library id of index i of its warriors.
    /// </summary>
    private List<int>[] m_kSideGids = new List<int>[(int)ESide.SIDE_Count];
    private List<WarriorDesc>[] m_kBattleWarriors = new List<WarriorDesc>[(int)ESide.SIDE_Count];
    /// <summary>
    /// Keyed by the library's equipment gid. It holds the troops' traps from StartBattle and the
    /// equipments that skills lay during the fight.
    /// </summary>
    private Dictionary<int, EquipInfo> m_kEquips = new Dictionary<int, EquipInfo>();
    /// <summary>
    /// Sums values per warrior gid through AddJianghunAccStat. StartBattle clears it.
    /// </summary>
    private Dictionary<int, int> m_kJianghunAccStat = new Dictionary<int, int>();
    /// <summary>
    /// Weapons won accumulate here across SC_MWEAPON_BATTLE_REWARD messages. StartBattle does not
    /// clear it, and only ClearBattleWeapons empties it.
    /// </summary>
    private List<int> m_kBattleWeapons = new List<int>();
    /// <summary>
    /// Keyed by formation cell, with the troop index as value, so each cell holds at most one
    /// troop.
    /// </summary>
    private Dictionary<Vector3, int> m_kTroopsPos = new Dictionary<Vector3, int>();
    /// <summary>
    /// Text logs of equipment and passive actions, built up during playback and reset by
    /// StartBattle.
    /// </summary>
    private string m_strEquipLog = string.Empty;
    private string m_strPassiveLog = string.Empty;

    public SYSBattleSystem()
    {
        // The per-side arrays are created with null slots, so every side gets its own list here
        // before any battle can index them.
        for (int i = 0; i < (int)ESide.SIDE_Count; i++)
        {
            m_kSideGids[i] = new List<int>();
            m_kBattleWarriors[i] = new List<WarriorDesc>();
        }
    }

    public void Init()
    {
        // Init is meant to be called once. The scene-change handler is added with +=, so a second
        // call would run OnSceneChanged twice per scene load.
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_BATTLE_RESULT, OnRecBattleData);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_BATTLE_INFO, OnRecBattleInfo);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_MWEAPON_BATTLE_REWARD, OnRecBattleWeapons);
        MessageDispatcher.Instance().m_kSceneChanged += OnSceneChanged;
    }

    /// <summary>
    /// A scene has loaded: the battlefield of the last battle leaves with its scene, and a battle
    /// scene loaded for the battle set up here gets its battlefield.
    /// </summary>
    private void OnSceneChanged(ELevel eLevel)
    {
        // Every scene load first removes the previous battlefield, whether or not the new scene is
        // a battle scene.
        Battlefield kOld = Game.Instance().GetBattlefield();
        if (kOld != null)
        {
            Game.Instance().SetBattlefield(null);
            // at once: it must not play another frame in the new scene
            UnityEngine.Object.DestroyImmediate(kOld.gameObject);
        }
        // Only the two battlefield levels get a Battlefield. Any other scene stops here after the
        // old one is gone.
        if (eLevel != ELevel.LVL_BattleField_0 && eLevel != ELevel.LVL_BattleField_1)
        {
            return;
        }
        // A battlefield scene loaded with no battle set up gets no Battlefield.
        if (m_kBattleData == null)
        {
            return;
        }
        // The Battlefield component is created on a new object; no reference is kept here.
        new GameObject("Battlefield").AddComponent<Battlefield>();
    }

    #region messages
    // S->C: the battle to play, answering the battle request
    private void OnRecBattleData(int iMsgType, MemoryStream kStream)
    {
        BattleData kData = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(BattleData)) as BattleData;
        if (kData == null)
        {
            Debug.LogError("SC_BATTLE_RESULT: no battle data");
            return;
        }

        // The mode always has RM_MANUAL and gets RM_AUTO added either by the formation screen's
        // switch or by the battle kind. For example, an EBT_Guild battle always runs with
        // RM_MANUAL | RM_AUTO.
        int nMode = (int)EDllRunMode.RM_MANUAL;
        if (m_bAutoInBuzhen || IsAutoBattleType(kData.battleType))
        {
            nMode |= (int)EDllRunMode.RM_AUTO;
        }
        // A server battle is never a demonstration, so the HUD shows and SendRealBattleInfo uses
        // the ordinary or plunder protocol.
        m_bDemon = false;
        StartBattle(kData, nMode);
    }

    /// <summary>
    /// The kinds of battle that fight by their own rules: their skills are cast by themselves (the
    /// formation screen offers no auto switch for them).
    /// </summary>
    private static bool IsAutoBattleType(int nBattleType)
    {
        // The battle kind arrives as an int and is cast to the enum. Values not listed, including
        // unknown ones, count as manual battles.
        switch ((EBattleType)nBattleType)
        {
            case EBattleType.EBT_Competitor:
            case EBattleType.EBT_CupTeam:
            case EBattleType.EBT_Guild:
            case EBattleType.EBT_Global:
            case EBattleType.EBT_PVP_CASUALFIGHT_AUTO:
            case EBattleType.EBT_TopTeam:
                return true;
            default:
                return false;
        }
    }

    // S->C: the PVP battle's info (its time names the battle)
    private void OnRecBattleInfo(int iMsgType, MemoryStream kStream)
    {
        SCBattleInfo kInfo = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(SCBattleInfo)) as SCBattleInfo;
        if (kInfo != null)
        {
            // A message that fails to parse leaves the previous info in place.
            m_kSCBattleInfo = kInfo;
        }
    }

    // S->C: the magic weapons the battle won, one id each
    private void OnRecBattleWeapons(int iMsgType, MemoryStream kStream)
    {
        GameEvent kEvent = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(GameEvent)) as GameEvent;
        if (kEvent == null || kEvent.intparam == null)
        {
            return;
        }
        // Every id of the message is appended, duplicates included, to what earlier messages gave.
        m_kBattleWeapons.AddRange(kEvent.intparam);
    }
    #endregion

    #region battle set-up
    /// <summary>
    /// Plays a downloaded battle record.
    /// </summary>
    public void WatchRecord(BattleData kData)
    {
        if (kData == null)
        {
            return;
        }
        // A record replays with only RM_REPLAY set, so StartBattle does not fill a missing
        // attacking side and SendRealBattleInfo sends nothing.
        m_bDemon = false;
        StartBattle(kData, (int)EDllRunMode.RM_REPLAY);
    }

    /// <summary>
    /// Plays the local battle of a tutorial level: the player's troop against the level's warriors,
    /// shown as a demonstration.
    /// </summary>
    public void ShowLocalBattleInfo(int nLevelID)
    {
        BattleData kData = new BattleData();
        // The id and seed come from the level id, so level 5 always gives id "local_5" and seed 5,
        // and the same tutorial battle plays out the same way each time.
        kData.id = "local_" + nLevelID;
        kData.battleType = (int)EBattleType.EBT_PVE;
        // battleValue holds the level id, which StartBattle copies into m_nCurLevelID because the
        // kind is not EBT_Activity.
        kData.battleValue = nLevelID;
        kData.seed = nLevelID;
        kData.attack = MakeOwnSide(EBattleType.EBT_PVE);
        kData.defence = MakeLevelSide(nLevelID);
        m_bDemon = true;
        // The demonstration fights by itself: RM_AUTO makes StartBattle hand the player's side to
        // the library as automatic.
        StartBattle(kData, (int)EDllRunMode.RM_AUTO);
    }

    /// <summary>
    /// The player's own troop for a battle of this kind: the stored battle troop of its kind, or
    /// else the commanders of the troop in use, each with the force, intelligence and troops its
    /// card and helpers give it, its soldiers, tactic, skill and passives, at its place on the
    /// formation.
    /// </summary>
    public BattleSide MakeOwnSide(EBattleType eBattleType)
    {
        BattleSide kSide = new BattleSide();
        // A stored battle troop is taken as it is, with its equipments. Its zhanli stays 0, so
        // AddSide computes the troop's power itself.
        if (SYSBuduiSystem.IsBattleTroop(eBattleType))
        {
            kSide.warriors.AddRange(Singleton<SYSBuduiSystem>.Instance().GetTroopWarriorList(eBattleType, 0));
            kSide.equipments.AddRange(Singleton<SYSBuduiSystem>.Instance().GetTroopEquipmentList(eBattleType, 0));
            return kSide;
        }
        // Without troop data the side has no warriors and no power.
        SCDataTroops kTroops = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
        if (kTroops == null)
        {
            return kSide;
        }
        // Table positions are converted to battle positions only when CSVBattlefield has a row 0.
        // Otherwise the troop's fx, fy are used as they are.
        bool bBattlefieldRow = CSVBattlefield.Instance().GetItem(0) != null;
        for (int i = 0; i < kTroops.troops.Count; i++)
        {
            SCDataTroops.OneTroop kTroop = kTroops.troops[i];
            // A troop slot with no commander, or whose card the card system cannot find, is
            // skipped, so the side may have fewer warriors than slots.
            if (kTroop == null || kTroop.commandercardguid == SanguoDef.INVALID_CARD_GUID)
            {
                continue;
            }
            Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(kTroop.commandercardguid);
            if (kCard == null)
            {
                continue;
            }
            int nGuid = kTroop.commandercardguid;
            EMiliType eMiliType = kCard.Militype();
            // Force, intelligence and troops come from the card system's ability values for the
            // commander's guid, not from the card object.
            float fForce = SYSBuduiSystem.GetWarriorAbility(nGuid, ECardAbility.CA_Wuli);
            float fIntelligence = SYSBuduiSystem.GetWarriorAbility(nGuid, ECardAbility.CA_Zhili);
            float fTroops = SYSBuduiSystem.GetWarriorAbility(nGuid, ECardAbility.CA_Bingli);
            UnityEngine.Vector2 vPos = new UnityEngine.Vector2(kTroop.fx, kTroop.fy);
            if (bBattlefieldRow)
            {
                vPos = SYSBuduiSystem.RelativePos2BattlePos(vPos);
            }

            // The constructor gets force plus intelligence as one value, and the separate fields
            // are set again below because AddSide reads those fields.
            WarriorDesc kDesc = new WarriorDesc(eMiliType, WarriorDesc.GetBossModel(eMiliType), WarriorDesc.GetSoldireModel(eMiliType),
                fTroops, Vector3.zero, kTroop.zhanfa, kCard.GetCsvId(), kCard.SkillId(), fForce + fIntelligence,
                kCard.GetAdvancedLevel(), kCard.GetLevel(), false, 0, false);
            kDesc.csvid = kCard.GetCsvId();
            kDesc.nMiliType = (int)eMiliType;
            kDesc.nAdvLevel = kCard.GetAdvancedLevel();
            kDesc.nZhanfa = kTroop.zhanfa;
            kDesc.nSkillPriority = kTroop.SkillPriority;
            kDesc.fStartPosX = vPos.x;
            kDesc.fStartPosY = vPos.y;
            // The soul is active only for the one card named by the troop data. A zero
            // jianghunCard means no card has it.
            kDesc.is_jianghun_active = kTroops.jianghunCard != 0 && kTroops.jianghunCard == (uint)nGuid;
            kDesc.nSkillID = kCard.SkillId();
            kDesc.fForce = fForce;
            kDesc.fIntelligence = fIntelligence;
            kDesc.fTroops = fTroops;
            kDesc.fMorale = kCard.BattleMoraleBonus();
            kDesc.nNation = kCard.Country();
            kDesc.nLevel = kCard.GetLevel();
            kDesc.passiveskills = new List<int>();
            kCard.PassiveSkillIDS(kDesc.passiveskills);
            kSide.warriors.Add(kDesc);
            // The sum is truncated before doubling. For example, force 100.5, intelligence 80 and
            // troops 1000 give (int)1180.5 = 1180, so 2360 is added.
            kSide.zhanli += (int)(fForce + fIntelligence + fTroops) * 2;
        }
        return kSide;
    }

    /// <summary>
    /// The warriors of a campaign level (CSVLevel's five warrior slots, rows of CSVLevelWarriors),
    /// standing in a column on the blue side.
    /// </summary>
    public BattleSide MakeLevelSide(int nLevelID)
    {
        BattleSide kSide = new BattleSide();
        CSVLevel.Item kLevel = CSVLevel.Instance().GetItem(nLevelID);
        if (kLevel == null)
        {
            // An unknown level gives an empty side.
            return kSide;
        }
        // Slots are read in order 0 to 4. A slot whose id has no CSVLevelWarriors row is skipped
        // but keeps its index for priority and position.
        int[] arrWarriors = new int[] { kLevel.nWarrior0, kLevel.nWarrior1, kLevel.nWarrior2, kLevel.nWarrior3, kLevel.nWarrior4 };
        for (int i = 0; i < arrWarriors.Length; i++)
        {
            CSVLevelWarriors.Item kItem = CSVLevelWarriors.Instance().GetItem(arrWarriors[i]);
            if (kItem == null)
            {
                continue;
            }
            EMiliType eMiliType = (EMiliType)kItem.nType;
            WarriorDesc kDesc = new WarriorDesc(eMiliType, WarriorDesc.GetBossModel(eMiliType), WarriorDesc.GetSoldireModel(eMiliType),
                kItem.fTroops, Vector3.zero, 0, kItem.id, kItem.nSkillID, kItem.fForce + kItem.fIntelligence, 0, kItem.nLevel,
                false, 0, false);
            kDesc.csvid = kItem.id;
            kDesc.fForce = kItem.fForce;
            kDesc.fIntelligence = kItem.fIntelligence;
            kDesc.fTroops = kItem.fTroops;
            kDesc.nMiliType = kItem.nType;
            kDesc.nLevel = kItem.nLevel;
            kDesc.nSkillID = kItem.nSkillID;
            // The slot index is the skill priority, so slot 0 comes first.
            kDesc.nSkillPriority = i;
            // All level warriors stand at X 20, and Y is spaced 8 apart around the centre: slots 0
            // to 4 get -16, -8, 0, 8 and 16.
            kDesc.fStartPosX = 20f;
            kDesc.fStartPosY = (i - 2) * 8f;
            kSide.warriors.Add(kDesc);
        }
        return kSide;
    }

    /// <summary>
    /// Gives the battle library the warriors, troops, skills and settings of one battle, starts
    /// its fight and loads the battle scene, where the battlefield plays it round by round.
    /// </summary>
    public void StartBattle(BattleData kData, int nRunMode)
    {
        m_kBattleData = kData;
        m_nRunMode = nRunMode;
        m_iBattleType = kData.battleType;
        // An activity battle's battleValue is the activity id, and any other battle's battleValue
        // is its level id. Each of the two fields is 0 when the other one is used.
        m_nCurLevelID = kData.battleType == (int)EBattleType.EBT_Activity ? 0 : kData.battleValue;
        m_nActivityID = kData.battleType == (int)EBattleType.EBT_Activity ? kData.battleValue : 0;
        m_bWin = false;
        m_bResultSent = false;
        m_kBattleResult = null;
        m_kEquips.Clear();
        m_kJianghunAccStat.Clear();
        m_strEquipLog = string.Empty;
        m_strPassiveLog = string.Empty;
        m_bAutoInBattle = (nRunMode & (int)EDllRunMode.RM_AUTO) != 0;

        // Only PVE and challenge battles fill a missing defence from the level table. Other kinds
        // may keep a null defence, which AddSide skips.
        if (kData.defence == null || kData.defence.warriors.Count == 0)
        {
            // a campaign level's enemies come from the level table
            if (kData.battleType == (int)EBattleType.EBT_PVE || kData.battleType == (int)EBattleType.EBT_Challenge)
            {
                kData.defence = MakeLevelSide(kData.battleValue);
            }
        }
        // A replay must play exactly the recorded sides, so it never takes the player's current
        // troop.
        if ((kData.attack == null || kData.attack.warriors.Count == 0) && (nRunMode & (int)EDllRunMode.RM_REPLAY) == 0)
        {
            // the player's own troop of this kind of battle
            kData.attack = MakeOwnSide((EBattleType)kData.battleType);
        }
        if (kData.attack == null)
        {
            kData.attack = new BattleSide();
        }

        // Tables go to the library before the battle is cleared and set up; after the first battle
        // this does nothing.
        LoadDllTables();

        // The library keeps state between battles, so its battle, warriors, equipments and
        // recorded casts are cleared before the new sides are added.
        LogicDllInterface.BattleClear();
        LogicDllInterface.ClearWarriorDescAPI();
        LogicDllInterface.ClearEquipments();
        LogicDllInterface.ClearSkillCastInfo();
        LogicDllInterface.SetFramesPerSecond(BATTLE_FRAMES_PER_SECOND);
        LogicDllInterface.SetLimitRound(BATTLE_LIMIT_ROUND);
        LogicDllInterface.SetRunMode(m_nRunMode);

        // The local per-side lists are cleared together with the library so their indexes stay in
        // step with the gids AddSide records.
        for (int i = 0; i < (int)ESide.SIDE_Count; i++)
        {
            m_kSideGids[i].Clear();
            m_kBattleWarriors[i].Clear();
        }

        // Red always attacks and blue always defends. The order matters because AddSide mirrors
        // positions by side.
        AddSide(ESide.SIDE_Red, kData.attack);
        AddSide(ESide.SIDE_Blue, kData.defence);
        if (kData.assist != null && kData.assist.warriors.Count > 0)
        {
            // a friend's general fights for the player
            AddSide(ESide.SIDE_Neutral, kData.assist);
            // The assisting side counts as belonging to red.
            LogicDllInterface.SetNeutralBelong((int)ESide.SIDE_Red);
        }

        // The drum hits take the encouragement morale cut to an int, so 2.7 gives 2 hits.
        LogicDllInterface.SetPlayerManual((int)ESide.SIDE_Red, m_bAutoInBattle ? 1 : 0);
        LogicDllInterface.SetDrumHits((int)ESide.SIDE_Red, (int)m_fEncourageMoral);

        // a replay casts the recorded skills at their recorded frames
        if (kData.skillcasts != null)
        {
            // The list holds (frame, caster) pairs. The bound i + 1 < Count drops an odd last
            // entry, so with 5 entries only (0,1) and (2,3) are sent.
            for (int i = 0; i + SKILL_CAST_PAIR - 1 < kData.skillcasts.Count; i += SKILL_CAST_PAIR)
            {
                LogicDllInterface.AddSkillCastInfo((int)ESide.SIDE_Red, kData.skillcasts[i], kData.skillcasts[i + 1]);
            }
        }

        LogicDllInterface.Fight(kData.seed, kData.pkOpen);

        // A verify run never loads a scene or sets the dialogue stage; it only leaves the winner
        // in m_bWin.
        if ((nRunMode & (int)EDllRunMode.RM_VERIFY) != 0)
        {
            // a verify run resolves the whole battle at once, without its scene (the library ends
            // it by its round limit at the latest)
            while (LogicDllInterface.GetBattleFinished() == 0)
            {
                // Each call resolves one more round. The argument -1 is passed in every case.
                LogicDllInterface.GoNextRound(-1);
            }
            UpdateBattleState();
            return;
        }

        // The before-battle dialogue stage and the player's location are set before the scene
        // load, so they are already in place when the battle scene starts.
        SetCurBattleDialogState(BATTLE_CONVERSATION.BC_BATTLE_BEGIN_CONVERSATION);
        Singleton<GameGlobalData>.Instance().SetPlayerLocation(ELocationType.LT_BattleScene, m_nCurLevelID);
        // Both RM_MANUAL and RM_AUTO battles load LVL_BattleField_0, and OnSceneChanged then
        // builds the Battlefield for it.
        Game.Instance().LoadScene(ELevel.LVL_BattleField_0, true, true);
    }

    private void AddSide(ESide eSide, BattleSide kSide)
    {
        if (kSide == null)
        {
            return;
        }
        int nSide = (int)eSide;
        // A side that brings its own zhanli sends that value. Otherwise it starts from 0 and each
        // warrior adds its share below.
        int nZhanli = kSide.zhanli;
        for (int i = 0; i < kSide.warriors.Count; i++)
        {
            WarriorDesc w = kSide.warriors[i];
            // Null warriors are skipped and get no gid, so the gid and warrior lists stay the same
            // length.
            if (w == null)
            {
                continue;
            }
            // blue stands facing red: its formation is mirrored onto the other half of the field
            float fPosX = w.fStartPosX;
            // Red must stand at X ≤ 0 and blue at X ≥ 0 whichever way the data writes it: a red
            // warrior at X 10 is placed at -10, and a blue one at -10 is placed at 10.
            if (eSide == ESide.SIDE_Blue && fPosX < 0)
            {
                fPosX = -fPosX;
            }
            else if (eSide == ESide.SIDE_Red && fPosX > 0)
            {
                fPosX = -fPosX;
            }
            // The library returns the warrior's gid, which is used for the passives and for every
            // later HP, force and morale query.
            int nGid = LogicDllInterface.AddWarriorDescAPI(nSide, w.fForce, w.fIntelligence, w.fTroops, w.fMorale,
                w.nSkillID, w.nMiliType, w.nZhanfa, fPosX, w.fStartPosY, w.nNation, w.csvid, w.nLevel,
                w.nSkillPriority, w.nGender, w.nAbility, w.fAttackRange, w.fSpeed, 0, w.nEquipID, w.nJianghunType);
            if (w.passiveskills != null)
            {
                foreach (int nPassive in w.passiveskills)
                {
                    // Ordinary passives are added with false, and the soul passives below with
                    // true, and only when the soul is active.
                    LogicDllInterface.AddWarriorPassives(nGid, nPassive, false);
                }
            }
            if (w.is_jianghun_active && w.jianghun_passiveskills != null)
            {
                foreach (int nPassive in w.jianghun_passiveskills)
                {
                    LogicDllInterface.AddWarriorPassives(nGid, nPassive, true);
                }
            }
            m_kSideGids[nSide].Add(nGid);
            m_kBattleWarriors[nSide].Add(w);
            if (kSide.zhanli == 0)
            {
                // For example, force 100, intelligence 80 and troops 1000 add (int)1180 * 2 =
                // 2360.
                nZhanli += (int)(w.fForce + w.fIntelligence + w.fTroops) * 2;
            }
        }
        // This is set after all warriors are added, because the power total is complete only then.
        LogicDllInterface.SetTroopDesc(nSide, kSide.level, nZhanli);

        foreach (EquipDesc kEquip in kSide.equipments)
        {
            AddTroopEquip(eSide, kEquip);
        }
    }

    /// <summary>
    /// A trap of the troop: laid at its place when the battle starts, set off by the other side.
    /// </summary>
    private void AddTroopEquip(ESide eSide, EquipDesc kEquip)
    {
        CSVEquipmentEffect.Item kItem = CSVEquipmentEffect.Instance().GetItem(kEquip.csvid);
        if (kItem == null)
        {
            return;
        }
        // Traps follow the same side rule as warriors: blue at |x| and red at -|x|.
        float fPosX = eSide == ESide.SIDE_Blue ? Mathf.Abs(kEquip.posx) : -Mathf.Abs(kEquip.posx);
        int nEnemySide = eSide == ESide.SIDE_Red ? (int)ESide.SIDE_Blue : (int)ESide.SIDE_Red;
        // The lifetime is the table's nLifeRound times BATTLE_FRAMES_PER_SECOND, so a row with 6
        // gives 30.
        int nLife = kItem.nLifeRound * BATTLE_FRAMES_PER_SECOND;
        int nGid = LogicDllInterface.CreateEquipment(nLife, fPosX, kEquip.posy);
        int[] arrTypes = new int[] { kItem.nEffectType1, kItem.nEffectType2, kItem.nEffectType3, kItem.nEffectType4 };
        float[] arrEffects = new float[] { kItem.fEffect1, kItem.fEffect2, kItem.fEffect3, kItem.fEffect4 };
        // The trigger watches the enemy side over fTriggerRange and uses only the first effect
        // type.
        LogicDllInterface.AddEquipmentTrigger(nGid, arrTypes[0], 0, nEnemySide, 0, kItem.fTriggerRange, 0, fPosX, kEquip.posy, 0f, 0f, 0f);
        for (int i = 0; i < arrTypes.Length; i++)
        {
            // Only types strictly between TE_Trap_Start and TE_Count are real effects, and any
            // other slot value is skipped.
            if (arrTypes[i] <= (int)ETrapEffect.TE_Trap_Start || arrTypes[i] >= (int)ETrapEffect.TE_Count)
            {
                continue;
            }
            // Cure and buff traps act on the trap's own side, and every other effect acts on the
            // enemy.
            int nFindSide = (arrTypes[i] == (int)ETrapEffect.TE_Trap_Cure || arrTypes[i] == (int)ETrapEffect.TE_Trap_Buff) ? (int)eSide : nEnemySide;
            LogicDllInterface.AddEquipmentEffect(nGid, arrTypes[i], nLife, arrEffects[i], 0, -1, 0, nFindSide, 0,
                kItem.fEffectRange, 0, fPosX, kEquip.posy);
        }
        // Troop traps are recorded at their placed position. The Y of the data becomes Z in the
        // scene.
        m_kEquips[nGid] = MakeEquipInfo(nGid, kItem, new Vector3(fPosX, 0f, kEquip.posy));
    }

    private EquipInfo MakeEquipInfo(int nGid, CSVEquipmentEffect.Item kItem, Vector3 vPos)
    {
        EquipInfo kInfo = new EquipInfo();
        kInfo.id = nGid;
        kInfo.csvid = kItem.id;
        kInfo.triggerRange = kItem.fTriggerRange;
        kInfo.effectRange = kItem.fEffectRange;
        kInfo.lifeRound = kItem.nLifeRound;
        kInfo.position = vPos;
        // One table flag, nShowFlag, drives all three display switches together.
        kInfo.visible = kItem.nShowFlag != 0;
        kInfo.showTrapZi = kItem.nShowFlag != 0;
        kInfo.showTrapPrompt = kItem.nShowFlag != 0;
        kInfo.circleType = 0;
        kInfo.model = kItem.strModel;
        kInfo.modelTriggerFx = kItem.strTriggerFx;
        kInfo.modelLastedFx = kItem.strLastedFx;
        kInfo.troopTriggerFx = kItem.strTroopTriggerFx;
        kInfo.troopLastedFx = kItem.strTroopLastedFx;
        return kInfo;
    }

    /// <summary>
    /// An equipment a skill laid during the fight (its id and its effect's table row).
    /// </summary>
    public void AddSkillEquip(int nEquipGid, int nEffectCsvID)
    {
        CSVEquipmentEffect.Item kItem = CSVEquipmentEffect.Instance().GetItem(nEffectCsvID);
        // An unknown effect row, or a gid already recorded, is ignored, so the same equipment is
        // never added or logged twice.
        if (kItem == null || m_kEquips.ContainsKey(nEquipGid))
        {
            return;
        }
        // A skill's equipment is recorded at the origin because no position is passed in here.
        m_kEquips[nEquipGid] = MakeEquipInfo(nEquipGid, kItem, Vector3.zero);
        m_strEquipLog += "equip " + nEquipGid + " (" + nEffectCsvID + ")\n";
        Battlefield kBattlefield = Game.Instance().GetBattlefield();
        // During a verify run, or before the scene exists, there is no battlefield, and the
        // equipment is only recorded.
        if (kBattlefield != null && kBattlefield.GetEquipmentManager() != null)
        {
            kBattlefield.GetEquipmentManager().AddEquip(nEquipGid);
        }
    }

    /// <summary>
    /// Gives the battle library its tables once: damage formula, skills and their conditions,
    /// passives, paths, restraints, special attacks, battle tactics, weather and equipment effects.
    /// </summary>
    private void LoadDllTables()
    {
        if (m_bDllTablesLoaded)
        {
            return;
        }
        // The flag is set before loading, so this method is not entered again even if a load step
        // fails.
        m_bDllTablesLoaded = true;

        foreach (CSVDamageFormula.Item kItem in CSVDamageFormula.Instance().m_kItems.Values)
        {
            LogicDllInterface.AddDamageParams2(kItem);
        }
        foreach (CSVSkill.Item kItem in CSVSkill.Instance().m_kItems.Values)
        {
            LogicDllInterface.AddSkillDescList2(kItem);
        }
        foreach (CSVSkillCondition.Item kItem in CSVSkillCondition.Instance().m_kItems.Values)
        {
            LogicDllInterface.AddSkillCondition2(kItem);
        }
        foreach (CSVPassiveSkill.Item kItem in CSVPassiveSkill.Instance().m_kItems.Values)
        {
            LogicDllInterface.AddPassSkills2(kItem);
        }
        foreach (CSVPathDef.Item kItem in CSVPathDef.Instance().m_kItems.Values)
        {
            LogicDllInterface.AddPathList2(kItem);
        }
        foreach (CSVRestraint.Item kItem in CSVRestraint.Instance().m_kItems.Values)
        {
            LogicDllInterface.AddMiliRestraint2(kItem);
        }
        foreach (CSVSpecialAttack.Item kItem in CSVSpecialAttack.Instance().m_kItems.Values)
        {
            LogicDllInterface.AddSpecialAttack2(kItem);
        }
        foreach (CSVZhanfa.Item kItem in CSVZhanfa.Instance().m_kItems.Values)
        {
            LogicDllInterface.AddZhanfa2(kItem);
        }
        foreach (CSVBattleWeather.Item kItem in CSVBattleWeather.Instance().m_kItems.Values)
        {
            LogicDllInterface.AddWeather2(kItem);
        }
        foreach (KeyValuePair<int, CSVJianghunAccumulate.Item> kPair in CSVJianghunAccumulate.Instance().m_kItems)
        {
            LogicDllInterface.AddCSVJianghunAccumulate(kPair.Key, kPair.Value.nType, kPair.Value.nNormalizedValue, kPair.Value.nHun);
        }
        // Golem entries are cleared in the library before they are added again.
        LogicDllInterface.CSVEquipClear();
        foreach (KeyValuePair<int, CSVEquipmentGolem.Item> kPair in CSVEquipmentGolem.Instance().m_kItems)
        {
            CSVEquipmentGolem.Item kGolem = kPair.Value;
            LogicDllInterface.AddCSVEquipGelom(kPair.Key, kGolem.nSide, kGolem.nMiliType, kGolem.fWuli, kGolem.fZhili,
                kGolem.fBingli, kGolem.fAttackRange, kGolem.fSpeed, kGolem.nSkillID, kGolem.nAbility, kGolem.nLifeRound,
                kGolem.nInheritBuff, kGolem.nInheritWu, kGolem.nInheritZhi, kGolem.nInheritBing,
                kGolem.nPassive1, kGolem.nPassive2, kGolem.nPassive3);
        }
        foreach (CSVEquipmentEffect.Item kItem in CSVEquipmentEffect.Instance().m_kItems.Values)
        {
            int[] arrTypes = new int[] { kItem.nEffectType1, kItem.nEffectType2, kItem.nEffectType3, kItem.nEffectType4 };
            float[] arrEffects = new float[] { kItem.fEffect1, kItem.fEffect2, kItem.fEffect3, kItem.fEffect4 };
            // Table-level triggers get side -1 and zero positions, unlike troop traps, which get
            // an enemy side and a place in AddTroopEquip.
            LogicDllInterface.AddCSVEquipTrigger(kItem.id, arrTypes[0], 0, -1, 0, kItem.fTriggerRange, 0, 0f, 0f, 0f, 0f, 0f);
            for (int i = 0; i < arrTypes.Length; i++)
            {
                if (arrTypes[i] <= (int)ETrapEffect.TE_Trap_Start || arrTypes[i] >= (int)ETrapEffect.TE_Count)
                {
                    continue;
                }
                // Only a TE_Trap_Create effect passes its effect value, cut to an int, as the
                // extra parameter; every other effect passes 0.
                LogicDllInterface.AddCSVEquipEffect(kItem.id, arrTypes[i], kItem.nLifeRound * BATTLE_FRAMES_PER_SECOND,
                    arrEffects[i], 0, -1, 0, kItem.fEffectRange, 0, 0f, 0f, 0f, 0f, arrTypes[i] == (int)ETrapEffect.TE_Trap_Create ? (int)arrEffects[i] : 0, 0);
            }
        }
    }
    #endregion

    #region playback
    /// <summary>
    /// Reads the round the library has just resolved into m_kBattleResult: one frame with its
    /// actions (each with its targets) and both sides' troops, force, intelligence and morale.
    /// </summary>
    public void RecieveBattleResult()
    {
        // Each call builds a new result with exactly one frame, so earlier rounds are not kept
        // here.
        SCBattleResult kResult = new SCBattleResult();
        SCBattleResult.Frame kFrame = new SCBattleResult.Frame();

        int nCount = LogicDllInterface.GetActionCount();
        for (int i = 0; i < nCount; i++)
        {
            int nWarriorID = 0;
            int nType = 0;
            int nValue = 0;
            float fX = 0f;
            float fY = 0f;
            // Each action is read by its index in the round, first its base data and then its
            // position.
            LogicDllInterface.GetActionBaseInfo(i, ref nWarriorID, ref nType, ref nValue);
            LogicDllInterface.GetActionPosInfo(i, ref fX, ref fY);

            SCBattleResult.Action kAction = new SCBattleResult.Action();
            kAction.warriorID = nWarriorID;
            kAction.actionType = (int)ToActionType(nType);
            kAction.actionValue = nValue;
            kAction.posx = fX;
            kAction.posy = fY;

            int nTargets = LogicDllInterface.GetActionTargetsCount(i);
            for (int j = 0; j < nTargets; j++)
            {
                int nSkillIndex = 0;
                int nParam1 = 0;
                int nTargetID = 0;
                float fDetail = 0f;
                // Each target carries the skill part index (0 main, 1 sub, as GetSkill uses it), a
                // parameter, the target gid and a detail value.
                LogicDllInterface.GetActionTarget(i, j, ref nSkillIndex, ref nParam1, ref nTargetID, ref fDetail);
                SCBattleResult.Action.TargetDetail kTarget = new SCBattleResult.Action.TargetDetail();
                kTarget.nSkillIndex = nSkillIndex;
                kTarget.nParam1 = nParam1;
                kTarget.targetID = nTargetID;
                kTarget.detailValue = fDetail;
                kAction.targetWarriors.Add(kTarget);
            }
            kFrame.actions.Add(kAction);
            LogAction(kAction);
        }

        // HP, force and intelligence are listed in gid order, which is the order of the side's
        // warriors in GetBattleWarrior. Neutral warriors are not reported.
        foreach (int nGid in m_kSideGids[(int)ESide.SIDE_Red])
        {
            kFrame.redhp.Add(LogicDllInterface.GetHP(nGid));
            // Force and intelligence are truncated to ints for the frame.
            kFrame.redForce.Add((int)LogicDllInterface.GetForce(nGid));
            kFrame.redIntel.Add((int)LogicDllInterface.GetIntelligence(nGid));
        }
        foreach (int nGid in m_kSideGids[(int)ESide.SIDE_Blue])
        {
            kFrame.bluehp.Add(LogicDllInterface.GetHP(nGid));
            kFrame.blueForce.Add((int)LogicDllInterface.GetForce(nGid));
            kFrame.blueIntel.Add((int)LogicDllInterface.GetIntelligence(nGid));
        }
        kFrame.redSideMorale = LogicDllInterface.GetMorale((int)ESide.SIDE_Red);
        kFrame.blueSideMorale = LogicDllInterface.GetMorale((int)ESide.SIDE_Blue);

        kResult.frames.Add(kFrame);
        m_kBattleResult = kResult;
    }

    /// <summary>
    /// The action kinds of the battle library (see stubs/LogicDll) as the result message names them.
    /// </summary>
    private static SCBattleResult.Action.Type ToActionType(int nDllType)
    {
        // The library's action codes are mapped by number, and any code outside 0 to 13 becomes
        // WAR_TEMPLE.
        switch (nDllType)
        {
            case 0: return SCBattleResult.Action.Type.WAR_MOVE;
            case 1: return SCBattleResult.Action.Type.WAR_MOVE_TO;
            case 2: return SCBattleResult.Action.Type.WAR_ATTACK;
            case 3: return SCBattleResult.Action.Type.WAR_SKILL;
            case 4: return SCBattleResult.Action.Type.WAR_DEATH;
            case 5: return SCBattleResult.Action.Type.WAR_CURE;
            case 6: return SCBattleResult.Action.Type.WAR_WIN;
            case 7: return SCBattleResult.Action.Type.WAR_PK_START;
            case 8: return SCBattleResult.Action.Type.WAR_PK_END;
            case 9: return SCBattleResult.Action.Type.PASSIVE_PLAY;
            case 10: return SCBattleResult.Action.Type.WAR_JIANGHUN;
            case 11: return SCBattleResult.Action.Type.WAR_EQUIP;
            case 12: return SCBattleResult.Action.Type.WAR_EQUIP_TRIGGER;
            case 13: return SCBattleResult.Action.Type.WAR_EQUIP_EFFECT;
            default: return SCBattleResult.Action.Type.WAR_TEMPLE;
        }
    }

    private void LogAction(SCBattleResult.Action kAction)
    {
        SCBattleResult.Action.Type eType = (SCBattleResult.Action.Type)kAction.actionType;
        // The log line is tagged with the library's current resolved round, not with an index
        // counted here.
        int nFrame = LogicDllInterface.GetCurResolvedRound();
        if (eType == SCBattleResult.Action.Type.WAR_EQUIP ||
            eType == SCBattleResult.Action.Type.WAR_EQUIP_TRIGGER ||
            eType == SCBattleResult.Action.Type.WAR_EQUIP_EFFECT)
        {
            m_strEquipLog += nFrame + ": " + eType + " " + kAction.warriorID + " " + kAction.actionValue + " x" + kAction.targetWarriors.Count + "\n";
        }
        else if (eType == SCBattleResult.Action.Type.PASSIVE_PLAY)
        {
            m_strPassiveLog += nFrame + ": passive " + kAction.actionValue + " by " + kAction.warriorID + "\n";
        }
    }

    /// <summary>
    /// The battle is over: its winner is kept for the later systems.
    /// </summary>
    public void UpdateBattleState()
    {
        // The library reports red's win as 1, and any other value counts as a loss.
        m_bWin = LogicDllInterface.GetRedSideWin() == 1;
        m_nWinStateDirtyflag++;
    }

    /// <summary>
    /// Reports the played battle to the server once (win, stars, rounds and the skills the player
    /// cast, for the server to check): the task battle, the plunder or the ordinary report.
    /// </summary>
    public void SendRealBattleInfo()
    {
        // No report is sent for replays, before any battle, or twice for the same battle.
        if (m_bResultSent || (m_nRunMode & (int)EDllRunMode.RM_REPLAY) != 0 || m_kBattleData == null)
        {
            return;
        }
        m_bResultSent = true;

        int nStars = 0;
        int nTroopScore = 0;
        int nMiliScore = 0;
        // The star count and the two scores come from the library in one call.
        LogicDllInterface.GetBattleStars(ref nStars, ref nTroopScore, ref nMiliScore);

        GameEvent kMsg = new GameEvent();
        kMsg.eventtype = m_iBattleType;
        kMsg.strparam = new List<string>();
        // Message layout: strparam[0] is the battle id, and intparam is battleValue, red win,
        // stars, troop score, soldier score, resolved rounds, then one (frame, caster) pair per
        // red skill cast.
        kMsg.strparam.Add(m_kBattleData.id);
        kMsg.intparam = new List<int>();
        kMsg.intparam.Add(m_kBattleData.battleValue);
        kMsg.intparam.Add(LogicDllInterface.GetRedSideWin());
        kMsg.intparam.Add(nStars);
        kMsg.intparam.Add(nTroopScore);
        kMsg.intparam.Add(nMiliScore);
        kMsg.intparam.Add(LogicDllInterface.GetCurResolvedRound());
        int nCasts = LogicDllInterface.GetSkillCastCount((int)ESide.SIDE_Red);
        for (int i = 0; i < nCasts; i++)
        {
            int nFrame = 0;
            int nCaster = 0;
            LogicDllInterface.GetSkillCastItem((int)ESide.SIDE_Red, i, ref nFrame, ref nCaster);
            kMsg.intparam.Add(nFrame);
            kMsg.intparam.Add(nCaster);
        }

        ProtocolType eType = ProtocolType.CS_REAL_BATTLE_INFO;
        // A demonstration takes the task protocol even when it is a PVE battle, and only
        // non-demonstration EBT_PVP battles take the plunder protocol.
        if (m_bDemon)
        {
            eType = ProtocolType.CS_TASK_REAL_BATTLE_INFO;
        }
        else if (m_iBattleType == (int)EBattleType.EBT_PVP)
        {
            eType = ProtocolType.CS_PLUNDER_REAL_BATTLE_INFO;
        }
        Game.Instance().GetNetMsgSender().Send(kMsg, eType);
    }
    #endregion

    #region queries
    public CSVSkillItem GetCSVSkill(int nSkillID)
    {
        // Lookups load the skill tables on first use, and an unknown id gives null.
        LoadSkills();
        CSVSkillItem kItem = null;
        m_kCSVSkills.TryGetValue(nSkillID, out kItem);
        return kItem;
    }

    public SkillItem GetSkill(int nSkillID, int nSkillIndex)
    {
        LoadSkills();
        SkillItem[] arrParts = null;
        // Part 0 is the main part and part 1 the sub part. Any other index, or an unknown skill,
        // gives null.
        if (!m_kSkills.TryGetValue(nSkillID, out arrParts) || nSkillIndex < 0 || nSkillIndex >= arrParts.Length)
        {
            return null;
        }
        return arrParts[nSkillIndex];
    }

    private void LoadSkills()
    {
        if (m_kCSVSkills != null)
        {
            return;
        }
        m_kCSVSkills = new Dictionary<int, CSVSkillItem>();
        m_kSkills = new Dictionary<int, SkillItem[]>();
        foreach (CSVSkill.Item kRow in CSVSkill.Instance().m_kItems.Values)
        {
            CSVSkillItem kItem = new CSVSkillItem();
            kItem.id = kRow.id;
            kItem.strName = kRow.strName;
            kItem.strDesc = kRow.strDesc;
            kItem.strBrife = kRow.strBrife;
            // The UI item's type is the main part's type, not a separate column.
            kItem.fNeedMorale = kRow.fNeedMoral;
            kItem.nLevel = kRow.nLevel;
            kItem.nType = kRow.nMainType;
            kItem.nEquipmentLimit1 = kRow.nEquipmentLimit1;
            kItem.nEquipmentLimit2 = kRow.nEquipmentLimit2;
            m_kCSVSkills[kRow.id] = kItem;

            SkillItem kMain = new SkillItem();
            kMain.nIndex = 0;
            kMain.nType = kRow.nMainType;
            kMain.nTarget = kRow.nMainTarget;
            kMain.nDisplayType = kRow.nMainDisplayType;
            kMain.nDamageType = kRow.nDamageType;
            kMain.nRange = kRow.nMainRange;
            kMain.nLifeRound = kRow.nMainLifeRound;
            kMain.nExType = kRow.nExType;
            kMain.nExCondition = kRow.nExCondition;
            kMain.nWeatherID = kRow.nWeatherID;
            kMain.nArrEquipEffectID = kRow.nArrEquipEffectID;
            kMain.fSpeed = kRow.fMainSpeed;
            kMain.fBaseCureValue = kRow.fMainBaseCureValue;
            kMain.fBaseDamageValue1 = kRow.fMainBaseDamageValue1;
            kMain.fBaseDamageValue2 = kRow.fMainBaseDamageValue2;
            kMain.fForceEffect = kRow.fMainForceEffect;
            kMain.fIntelligenceEffect = kRow.fMainIntelligenceEffect;
            kMain.strFX = kRow.strMainFX;

            SkillItem kSub = new SkillItem();
            kSub.nIndex = 1;
            kSub.nType = kRow.nSubType;
            kSub.nTarget = kRow.nSubTarget;
            kSub.nDisplayType = kRow.nSubDisplayType;
            kSub.nDamageType = kRow.nSubDamageType;
            kSub.nRange = kRow.nSubRange;
            kSub.nLifeRound = kRow.nSubLifeRound;
            kSub.nExType = kRow.nSubExType;
            kSub.nExCondition = kRow.nExSubCondition;
            kSub.nWeatherID = kRow.nSubWeatherID;
            kSub.nArrEquipEffectID = kRow.nArrSubEquipEffectID;
            kSub.fSpeed = kRow.fSubSpeed;
            kSub.fBaseCureValue = kRow.fSubBaseCureValue;
            kSub.fBaseDamageValue1 = kRow.fSubBaseDamageValue1;
            kSub.fBaseDamageValue2 = kRow.fSubBaseDamageValue2;
            kSub.fForceEffect = kRow.fSubForceEffect;
            kSub.fIntelligenceEffect = kRow.fSubIntelligenceEffect;
            kSub.strFX = kRow.strSubFX;

            // Every skill gets both parts, even a row whose sub columns are empty.
            m_kSkills[kRow.id] = new SkillItem[] { kMain, kSub };
        }
    }

    /// <summary>
    /// A skill of a general whose soul (jianghun) is awakened in this battle.
    /// </summary>
    public bool IsJianghunSkill(int nSkillID)
    {
        // This matches by skill id over every side, so a skill shared by several warriors counts
        // if any one of them has an active soul.
        for (int i = 0; i < (int)ESide.SIDE_Count; i++)
        {
            foreach (WarriorDesc w in m_kBattleWarriors[i])
            {
                if (w.nSkillID == nSkillID && w.is_jianghun_active)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The passive of the given kind that the warrior of this card has in this battle, or null.
    /// </summary>
    public CSVPassiveSkill.Item GetCardPassiveItemByCSVID(int nSide, int nCSVID, EPassiveSkill ePassive)
    {
        // An out-of-range side gives null. Otherwise the first warrior with this card id and the
        // first passive of the wanted kind win.
        List<WarriorDesc> kList = GetBattleWarrior((ESide)nSide);
        if (kList == null)
        {
            return null;
        }
        foreach (WarriorDesc w in kList)
        {
            if (w.csvid != nCSVID || w.passiveskills == null)
            {
                continue;
            }
            foreach (int nPassive in w.passiveskills)
            {
                CSVPassiveSkill.Item kItem = CSVPassiveSkill.Instance().GetItem(nPassive);
                if (kItem != null && kItem.nType == (int)ePassive)
                {
                    return kItem;
                }
            }
        }
        return null;
    }

    public List<int> GetSideGids(ESide eSide)
    {
        // The list is returned itself, not a copy, and it has no range check, unlike
        // GetBattleWarrior below.
        return m_kSideGids[(int)eSide];
    }

    public List<WarriorDesc> GetBattleWarrior(ESide eSide)
    {
        if ((int)eSide < 0 || (int)eSide >= (int)ESide.SIDE_Count)
        {
            return null;
        }
        return m_kBattleWarriors[(int)eSide];
    }

    /// <summary>
    /// Whether a warrior of this kind of troop fights in the current battle (its animations are
    /// prepared only then).
    /// </summary>
    public bool IsMiliUsing(EMiliType eMiliType)
    {
        for (int i = 0; i < (int)ESide.SIDE_Count; i++)
        {
            foreach (WarriorDesc w in m_kBattleWarriors[i])
            {
                // Kinds are compared by model type, so two soldier kinds that share a model count
                // as the same.
                if (CSVUtility.GetModelType((EMiliType)w.nMiliType) == CSVUtility.GetModelType(eMiliType))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool GetWarriorState(int nGlobalIndex, ref bool bDead, ref int nPassive1, ref int nPassive2)
    {
        // Passes the question straight to the library by the warrior's gid.
        return LogicDllInterface.GetWarriorState(nGlobalIndex, ref bDead, ref nPassive1, ref nPassive2);
    }

    public EquipInfo GetEquipInfo(int nEquipGid)
    {
        EquipInfo kInfo = null;
        m_kEquips.TryGetValue(nEquipGid, out kInfo);
        return kInfo;
    }

    public Dictionary<int, EquipInfo> GetEquips()
    {
        // The live dictionary is returned, so changes to it change this system's equipment
        // records.
        return m_kEquips;
    }

    public string GetEquipLog()
    {
        return m_strEquipLog;
    }

    public string GetPassiveLog()
    {
        return m_strPassiveLog;
    }

    public void AddJianghunAccStat(int nWarriorGid, int nValue)
    {
        int nOld = 0;
        m_kJianghunAccStat.TryGetValue(nWarriorGid, out nOld);
        // A gid not seen yet starts from 0, so the first call stores nValue itself.
        m_kJianghunAccStat[nWarriorGid] = nOld + nValue;
    }

    public string GetJianghunAccStat()
    {
        string strStat = string.Empty;
        foreach (KeyValuePair<int, int> kPair in m_kJianghunAccStat)
        {
            // One "gid:total" line per warrior, in dictionary order.
            strStat += kPair.Key + ":" + kPair.Value + "\n";
        }
        return strStat;
    }

    public bool GetModeRunning(EDllRunMode eMode)
    {
        // True when any bit of the given mode is set for the current battle.
        return (m_nRunMode & (int)eMode) != 0;
    }

    /// <summary>
    /// Auto battle: bInBattle names the battle's own switch, otherwise the one the formation screen
    /// sets for the next battle.
    /// </summary>
    public bool GetAuto(bool bInBattle)
    {
        return bInBattle ? m_bAutoInBattle : m_bAutoInBuzhen;
    }

    public void SwitchAuto(bool bInBattle)
    {
        if (bInBattle)
        {
            // Flipping the in-battle switch changes only this flag. The library was told the
            // manual setting once, when the battle started.
            m_bAutoInBattle = !m_bAutoInBattle;
        }
        else
        {
            m_bAutoInBuzhen = !m_bAutoInBuzhen;
        }
    }

    public int GetActivityID()
    {
        return m_nActivityID;
    }

    public int GetBattleType()
    {
        // Holds the battle kind as an int, set by StartBattle.
        return m_iBattleType;
    }

    public int GetCurLevelID()
    {
        return m_nCurLevelID;
    }

    public BATTLE_CONVERSATION GetCurBattleDialogState()
    {
        return m_eCurDialogState;
    }

    public void SetCurBattleDialogState(BATTLE_CONVERSATION eState)
    {
        // StartBattle sets the before-battle stage, and other systems move it through this setter.
        m_eCurDialogState = eState;
    }

    public int GetWinStateDirtyflag()
    {
        return m_nWinStateDirtyflag;
    }

    public List<int> GetBattleWeapons()
    {
        return m_kBattleWeapons;
    }

    public void ClearBattleWeapons()
    {
        // The list is kept across battles until this is called.
        m_kBattleWeapons.Clear();
    }

    /// <summary>
    /// The formation cell a troop of the formation screen stands on (zero: none).
    /// </summary>
    public void SetTroopsPos(int nTroopIndex, Vector3 vCell)
    {
        Vector3 vOld = Vector3.zero;
        bool bFound = false;
        // A troop holds at most one cell: its old cell, if any, is found by value and removed
        // first.
        foreach (KeyValuePair<Vector3, int> kPair in m_kTroopsPos)
        {
            if (kPair.Value == nTroopIndex)
            {
                vOld = kPair.Key;
                bFound = true;
                break;
            }
        }
        if (bFound)
        {
            m_kTroopsPos.Remove(vOld);
        }
        // A zero cell only removes the troop. Any other cell is written over, so a troop moved
        // onto an occupied cell takes that cell from the troop that held it.
        if (vCell != Vector3.zero)
        {
            m_kTroopsPos[vCell] = nTroopIndex;
        }
    }

    public bool IsHaveTroopsPos(Vector3 vCell)
    {
        // The cell is looked up as an exact Vector3 key, so only the same cell coordinates match.
        return m_kTroopsPos.ContainsKey(vCell);
    }
    #endregion
}
