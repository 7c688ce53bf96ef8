using System.Collections.Generic;
using System.Reflection;
using sanguoprotocol;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class BattleTests
{
    GameRun m_kRun;

    public BattleTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    /// <summary>
    /// What the formation screen's fight button sends for a campaign level (UIBuzhenMain.Fight;
    /// the screen is a prefab): the battle request. The battle then plays on its battlefield until
    /// the result screen is up.
    /// </summary>
    UIBattleResult FightLevel(int nLevel)
    {
        StartLevel(nLevel);
        return Battles.WaitForResult(m_kRun);
    }

    void StartLevel(int nLevel)
    {
        m_kRun.Login();
        Battles.PrepareScene();
        CSBattle kMsg = new CSBattle();
        kMsg.prototype = (int)ProtocolType.CS_BATTLE;
        kMsg.battleType = (int)EBattleType.EBT_PVE;
        kMsg.battleValue = nLevel;
        Game.Instance().GetNetMsgSender().Send(kMsg, ProtocolType.CS_BATTLE);
        Battles.WaitForBattlefield(m_kRun);
    }

    /// <summary>
    /// The listeners MessageHelper holds for a message (its private list; it has no count of its own).
    /// </summary>
    static int ListenerCount(MessageName eName)
    {
        Dictionary<MessageName, List<System.Delegate>> kListeners = (Dictionary<MessageName, List<System.Delegate>>)
            typeof(MessageHelper).GetField("ms_kListeners", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        List<System.Delegate> kList;
        return kListeners.TryGetValue(eName, out kList) ? kList.Count : 0;
    }

    static int ShownStars(UIBattleResult kResult)
    {
        int nStars = 0;
        foreach (UISprite kStar in kResult.m_kWinStars)
        {
            if (kStar.gameObject.activeSelf)
            {
                nStars++;
            }
        }
        return nStars;
    }

    [Fact]
    public void LevelBattleIsSetUpFromTheAnswerFoughtToAWinnerAndReported()
    {
        int nReports = m_kRun.ReceivedCount(ProtocolType.CS_REAL_BATTLE_INFO);
        UIBattleResult kResult = FightLevel(0);

        // The player's side came with the answer, the enemy from the level's table row.
        SYSBattleSystem kBattle = Singleton<SYSBattleSystem>.Instance();
        Assert.Equal("pve-battle", kBattle.m_kBattleData.id);
        Assert.Equal(90f, kBattle.GetBattleWarrior(ESide.SIDE_Red)[0].fForce);
        Assert.Equal(10001, kBattle.GetBattleWarrior(ESide.SIDE_Blue)[0].csvid);
        Assert.Equal(0, kBattle.GetCurLevelID());

        // The stronger red side won, the result screen shows the win and its stars.
        int nStars = 0, nTroopScore = 0, nMiliScore = 0;
        LogicDllInterface.GetBattleStars(ref nStars, ref nTroopScore, ref nMiliScore);
        Assert.Equal(1, LogicDllInterface.GetBattleFinished());
        Assert.True(kBattle.m_bWin);
        Assert.True(kResult.m_kPanelWin.activeSelf);
        Assert.False(kResult.m_kPanelLose.activeSelf);
        Assert.InRange(nStars, 1, 5);
        Assert.Equal(nStars, ShownStars(kResult));

        // The played battle is reported once: key, level, win, stars, scores, rounds.
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_REAL_BATTLE_INFO) > nReports; }));
        GameEvent kReport = m_kRun.Received<GameEvent>(ProtocolType.CS_REAL_BATTLE_INFO)[nReports];
        Assert.Equal((int)EBattleType.EBT_PVE, kReport.eventtype);
        Assert.Equal("pve-battle", kReport.strparam[0]);
        Assert.Equal(new int[] { 0, 1, nStars, nTroopScore, nMiliScore, LogicDllInterface.GetCurResolvedRound() }, kReport.intparam.GetRange(0, 6).ToArray());

        Battles.CloseResult(m_kRun);
        Assert.Equal(nReports + 1, m_kRun.ReceivedCount(ProtocolType.CS_REAL_BATTLE_INFO));
    }

    [Fact]
    public void AnAnswerWithoutThePlayersSideSetsTheTroopsAtTheirFormationPlaces()
    {
        m_kRun.Login();
        Battles.PrepareScene();
        BattleData kData = new BattleData();
        kData.id = "own-side";
        kData.battleType = (int)EBattleType.EBT_PVE;
        kData.battleValue = 0;
        kData.seed = 3;
        m_kRun.Server.Push((int)ProtocolType.SC_BATTLE_RESULT, kData);
        Battles.WaitForBattlefield(m_kRun);

        // the start's three troops, each in a column of the formation grid's middle row, stand
        // on the battlefield 16 behind their side's front, across from the enemy at x 20
        List<WarriorDesc> kRed = Singleton<SYSBattleSystem>.Instance().GetBattleWarrior(ESide.SIDE_Red);
        Assert.Equal(3, kRed.Count);
        Assert.Equal(new Vector2(-16f, -16f), new Vector2(kRed[0].fStartPosX, kRed[0].fStartPosY));
        Assert.Equal(new Vector2(-16f, 0f), new Vector2(kRed[2].fStartPosX, kRed[2].fStartPosY));
        Assert.Equal(20f, Singleton<SYSBattleSystem>.Instance().GetBattleWarrior(ESide.SIDE_Blue)[0].fStartPosX);
        Battles.WaitForResult(m_kRun);
        Battles.CloseResult(m_kRun);
    }

    [Fact]
    public void ATroopsWarEquipmentIsLaidOnItsOwnHalfWithItsEffect()
    {
        m_kRun.Login();
        Battles.PrepareScene();
        BattleData kData = new BattleData();
        kData.id = "with-equipment";
        kData.battleType = (int)EBattleType.EBT_PVE;
        kData.battleValue = 0;
        kData.seed = 5;
        kData.attack = new BattleSide();
        WarriorDesc kWarrior = new WarriorDesc();
        kWarrior.csvid = 1;
        kWarrior.nMiliType = 2;
        kWarrior.fForce = 90;
        kWarrior.fIntelligence = 70;
        kWarrior.fTroops = 800;
        kWarrior.nSkillID = 1;
        kWarrior.nLevel = 10;
        kWarrior.fStartPosX = -20;
        kData.attack.warriors.Add(kWarrior);
        // a stone thrower (its effect row 1) placed at x 4 of the player's half
        EquipDesc kThrower = new EquipDesc();
        kThrower.csvid = 1;
        kThrower.posx = 4;
        kThrower.posy = -8;
        kData.attack.equipments.Add(kThrower);
        m_kRun.Server.Push((int)ProtocolType.SC_BATTLE_RESULT, kData);
        Battles.WaitForBattlefield(m_kRun);

        List<EquipInfo> kLaid = new List<EquipInfo>(Singleton<SYSBattleSystem>.Instance().GetEquips().Values);
        Assert.Single(kLaid);
        Assert.Equal(new Vector3(-4f, 0f, -8f), kLaid[0].position);
        Assert.Equal("Equip_StoneThrower", kLaid[0].model);
        Assert.Equal(4f, kLaid[0].triggerRange);
        Assert.Equal(30, kLaid[0].lifeRound);
        Battles.WaitForResult(m_kRun);
        Battles.CloseResult(m_kRun);
    }

    [Fact]
    public void LeavingTheBattleStopsItsWarriorsAttackTargetsListeningForSoldierDeaths()
    {
        m_kRun.Login();
        int nBefore = ListenerCount(MessageName.MN_SoldireDead);
        FightLevel(0);

        // each warrior on the field picks its targets with one soldier-death listener
        SYSBattleSystem kBattle = Singleton<SYSBattleSystem>.Instance();
        int nWarriors = kBattle.GetBattleWarrior(ESide.SIDE_Red).Count + kBattle.GetBattleWarrior(ESide.SIDE_Blue).Count;
        Assert.Equal(nBefore + nWarriors, ListenerCount(MessageName.MN_SoldireDead));

        // back in the city the battlefield is gone, and its warriors' listeners with it
        Battles.CloseResult(m_kRun);
        Assert.Null(Object.FindObjectOfType(typeof(Battlefield)));
        Assert.Equal(nBefore, ListenerCount(MessageName.MN_SoldireDead));
    }

    [Fact]
    public void AStrongerEnemyWinsTheSameAttack()
    {
        int nReports = m_kRun.ReceivedCount(ProtocolType.CS_REAL_BATTLE_INFO);
        UIBattleResult kResult = FightLevel(3001);

        Assert.Equal(2, Singleton<SYSBattleSystem>.Instance().GetBattleWarrior(ESide.SIDE_Blue).Count);
        Assert.Equal(0, LogicDllInterface.GetRedSideWin());
        Assert.False(Singleton<SYSBattleSystem>.Instance().m_bWin);
        Assert.False(kResult.m_kPanelWin.activeSelf);
        Assert.True(kResult.m_kPanelLose.activeSelf);
        Assert.Equal(0, ShownStars(kResult));
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_REAL_BATTLE_INFO) > nReports; }));
        GameEvent kReport = m_kRun.Received<GameEvent>(ProtocolType.CS_REAL_BATTLE_INFO)[nReports];
        Assert.Equal(3001, kReport.intparam[0]);
        Assert.Equal(0, kReport.intparam[1]);

        Battles.CloseResult(m_kRun);
    }

    [Fact]
    public void ThePlayersSkillCastIsReportedAndItsReplayEndsAlike()
    {
        int nReports = m_kRun.ReceivedCount(ProtocolType.CS_REAL_BATTLE_INFO);
        StartLevel(0);
        // The skill button of the selected warrior (UIBattlefield), once the fight is on.
        Assert.True(m_kRun.RunUntil(delegate() { return LogicDllInterface.GetCurResolvedRound() >= 2; }));
        // the cast's banner asks for its skill's display text (Strike: type 5), not the bare folder
        // (the art is an engine asset, not here, so the game tells it can't find it)
        List<string> kLogs = new List<string>();
        System.Action<LogType, string> kHook = delegate(LogType eType, string strText) { kLogs.Add(strText); };
        EngineHost.LogReceived += kHook;
        try
        {
            MessageHelper.Broadcast(MessageName.MN_RequestSkillCast, 1);
            Battles.WaitForResult(m_kRun);
        }
        finally
        {
            EngineHost.LogReceived -= kHook;
        }
        Assert.Contains("cant find skillDisplayType texture : UI/SkillText/LuoLei_Tex", kLogs);
        int nRounds = LogicDllInterface.GetCurResolvedRound();
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_REAL_BATTLE_INFO) > nReports; }));
        GameEvent kReport = m_kRun.Received<GameEvent>(ProtocolType.CS_REAL_BATTLE_INFO)[nReports];
        // after the six result values: the cast as a frame and caster pair
        Assert.Equal(8, kReport.intparam.Count);
        Assert.InRange(kReport.intparam[6], 3, nRounds);
        Assert.Equal(1, kReport.intparam[7]);
        BattleData kRecord = Singleton<SYSBattleSystem>.Instance().m_kBattleData;
        Battles.CloseResult(m_kRun);

        // The record watched again: the same cast at the same frame, the same end, no report.
        BattleData kReplay = new BattleData();
        kReplay.id = kRecord.id;
        kReplay.battleType = kRecord.battleType;
        kReplay.battleValue = kRecord.battleValue;
        kReplay.seed = kRecord.seed;
        kReplay.attack = kRecord.attack;
        kReplay.defence = kRecord.defence;
        kReplay.skillcasts.AddRange(kReport.intparam.GetRange(6, 2));
        Singleton<SYSBattleSystem>.Instance().WatchRecord(kReplay);
        UIBattleResult kResult = Battles.WaitForResult(m_kRun);
        Assert.True(Singleton<SYSBattleSystem>.Instance().GetModeRunning(EDllRunMode.RM_REPLAY));
        Assert.True(kResult.m_kPanelWin.activeSelf);
        Assert.Equal(nRounds, LogicDllInterface.GetCurResolvedRound());
        Assert.Equal(1, LogicDllInterface.GetSkillCastCount((int)ESide.SIDE_Red));
        Battles.CloseResult(m_kRun);
        Assert.Equal(nReports + 1, m_kRun.ReceivedCount(ProtocolType.CS_REAL_BATTLE_INFO));
    }

    [Fact]
    public void AWonLevelWithACardDrawShowsTheDrawBeforeLeaving()
    {
        FightLevel(3002);
        Assert.True(Singleton<SYSBattleSystem>.Instance().m_bWin);
        MessageHelper.Broadcast(MessageName.MN_BattleResultUIClose);
        // the draw is up and holds the battle until it is closed
        Assert.True(m_kRun.RunUntil(delegate() { return Object.FindObjectOfType(typeof(UIBattleResult)) != null && GameObject.Find("UI_BATTLEFIELD_LOTTERY_Prefab(Clone)") != null; }));
        m_kRun.Frames(30);
        Assert.Equal(ELevel.LVL_BattleField_0, Game.Instance().GetCurScene());
        MessageHelper.Broadcast(MessageName.MN_BattleLotteryUIClose);
        Assert.True(m_kRun.RunUntil(delegate() { return Game.Instance().GetCurScene() == ELevel.LVL_Town && !Game.Instance().IsLoadingScene(); }));
    }
}

/// <summary>
/// A battle as the tests play it: its scene's engine assets, the wait for its result screen, the
/// way back to the city.
/// </summary>
public static class Battles
{
    static bool ms_bScenePrepared = false;

    /// <summary>
    /// What the battle scene's engine assets hold for the battle to play here: the scene's main
    /// camera (with its opening-show animation), and the battle's UI prefabs, inactive (the battle
    /// calls them; their inner layout is not made here).
    /// </summary>
    public static void PrepareScene()
    {
        if (ms_bScenePrepared)
        {
            return;
        }
        ms_bScenePrepared = true;
        MessageDispatcher.Instance().m_kSceneChanged += delegate(ELevel eLevel)
        {
            if (eLevel == ELevel.LVL_BattleField_0 || eLevel == ELevel.LVL_BattleField_1)
            {
                GameObject kCamera = new GameObject("Main Camera");
                kCamera.tag = "MainCamera";
                kCamera.AddComponent<Camera>();
                kCamera.AddComponent<Animation>();
            }
        };
        PanelAssets.GiveInactive<UIBattlefield>("UI/UI_BATTLEFIELD_Prefab");
        PanelAssets.GiveInactive<UIHPBarMgr>("UI/UI_HP_BAR_Prefab");
        PanelAssets.GiveInactive<UISkillCast>("UI/UI_SKILL_CAST_Prefab");
        PanelAssets.GiveInactive<UIDeath>("UI/UI_DEATH_Prefab");
        PanelAssets.GiveInactive<UIBattleResult>("UI/UI_BATTLE_RESULT_Prefab");
    }

    /// <summary>
    /// The battle scene loaded for the battle the server's answer set up.
    /// </summary>
    public static void WaitForBattlefield(GameRun kRun)
    {
        Assert.True(kRun.RunUntil(delegate() { return Game.Instance().GetBattlefield() != null; }), "the battle scene did not load");
    }

    /// <summary>
    /// The battle plays on its battlefield until the result screen is up.
    /// </summary>
    public static UIBattleResult WaitForResult(GameRun kRun)
    {
        UIBattleResult kResult = null;
        Assert.True(kRun.RunUntil(delegate()
        {
            kResult = (UIBattleResult)Object.FindObjectOfType(typeof(UIBattleResult));
            return kResult != null;
        }, 60), "the battle did not end with its result screen");
        return kResult;
    }

    /// <summary>
    /// The result screen's OK button, then the way back to the city the battle started from.
    /// </summary>
    public static void CloseResult(GameRun kRun)
    {
        MessageHelper.Broadcast(MessageName.MN_BattleResultUIClose);
        Assert.True(kRun.RunUntil(delegate() { return Game.Instance().GetCurScene() == ELevel.LVL_Town && !Game.Instance().IsLoadingScene(); }), "the battle did not return to the city");
        Assert.Null(Game.Instance().GetBattlefield());
    }
}
