using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using LuaTable = NLua.LuaTable;
using Xunit;

/// <summary>
/// Lua scripts: ScriptMgr's Lua state runs the bootstrap at the start; the other scripts
/// come as LUA packages of a resource list (TestScenarios/lua.json, root /t6/lua/).
/// </summary>
[Collection("Game")]
public class LuaTests
{
    GameRun m_kRun;

    public LuaTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    static ScriptMgr Mgr
    {
        get { return Singleton<ScriptMgr>.Instance(); }
    }

    /// <summary>
    /// The scripts of the test root, downloaded as the start downloads its essential list.
    /// </summary>
    void LoadScripts()
    {
        using (ResourceRoot kRoot = new ResourceRoot(m_kRun, "/t6/lua/"))
        {
            UpdateUabsInListAsyncOperation kOp = kRoot.Update(UabInfoListType.Essential);
            Assert.NotNull(kOp);
            Assert.True(kOp.IsDone);
        }
    }

    [Fact]
    public void BootstrapKeepsTheManagerAndHearsOfTheCityScene()
    {
        m_kRun.Login();

        LuaTable kBoot = Mgr.RegisterFile("Lua/", "bootstrap.lua").GetLuaTable();

        Assert.Same(Mgr, kBoot["mgr"]);
        Assert.Equal((int)ELevel.LVL_Town, Convert.ToInt32(kBoot["level"]));
    }

    [Fact]
    public void DownloadedScriptCallsIntoTheGameAndAnswers()
    {
        m_kRun.Login();
        LoadScripts();

        ScriptAdapter kHello = Mgr.RegisterFile("Lua/", "t6_hello.lua");
        object[] kResult = kHello.CallMethod("Describe", Mgr, 1);

        Assert.Equal("25% back", kResult[0]);
        Assert.Equal("Zhao Yun", kResult[1]);
        Assert.Equal((int)ELevel.LVL_Town, Convert.ToInt32(kResult[2]));
        // The method got the script's table as self.
        Assert.Equal("Zhao Yun", kHello.GetLuaTable()["lastCard"]);
        // Through the manager by the script's name, and as a function without self.
        Assert.Equal("Zhao Yun", Mgr.CallFunc("t6_hello.lua", "Describe", Mgr, 1)[1]);
        Assert.Equal(42, Convert.ToInt32(Mgr.CallStaticFunc("t6_hello.lua", "Twice", 21)[0]));
    }

    [Fact]
    public void ScriptsAreFoundOnceAndOnlyTheirFunctionsAreMethods()
    {
        LoadScripts();

        ScriptAdapter kHello = Mgr.RegisterFile("Lua/", "t6_hello.lua");
        Assert.Same(kHello, Mgr.RegisterFile("Lua/", "t6_hello.lua"));
        Assert.True(kHello.HaveMethod("Describe"));
        Assert.False(kHello.HaveMethod("notAFunction"));
        Assert.Null(kHello.GetMethod("Missing"));

        // A package's text is kept once: a second copy under the same name is refused.
        string strText = Mgr.GetScriptContent("LUA/t6_hello.lua");
        Assert.False(Mgr.AddScriptContent("LUA/t6_hello.lua", "return {}"));
        Assert.Equal(strText, Mgr.GetScriptContent("LUA/t6_hello.lua"));

        // A script that hands back no table runs, but has no methods.
        ScriptAdapter kValue = Mgr.RegisterFile("Lua/", "t6_value.lua");
        Assert.NotNull(kValue);
        Assert.False(kValue.HaveMethod("Describe"));

        // A script that is nowhere is not registered, so a later call looks again.
        Assert.Null(Mgr.RegisterFile("Lua/", "t6_none.lua"));
        Assert.Null(Mgr.CallFunc("t6_none.lua", "Describe"));
    }

    [Fact]
    public void PanelScriptFollowsItsObjectsLifecycleInItsOwnCopy()
    {
        LoadScripts();
        ScriptAdapter kHello = Mgr.RegisterFile("Lua/", "t6_hello.lua");
        object kDestroyedBefore = kHello.CallStaticMethod("Global", "t6PanelDestroyed")[0];
        int nDestroyedBefore = kDestroyedBefore == null ? 0 : Convert.ToInt32(kDestroyedBefore);

        // As the panel's prefab has it: a spawned script, its parameters set before Start.
        UIScript kFirst = NewPanel("T6PanelA", 3, 4);
        UIScript kSecond = NewPanel("T6PanelB", 5, 6);
        m_kRun.Frames(2);

        LuaTable kFirstTable = kFirst.GetScript().GetLuaTable();
        Assert.Equal("Awake,Start", kFirstTable["events"]);
        Assert.Equal("T6PanelA", kFirstTable["name"]);
        Assert.Equal(34, Convert.ToInt32(kFirstTable["params"]));
        Assert.Equal(56, Convert.ToInt32(kSecond.GetScript().GetLuaTable()["params"]));
        // Each copy writes to itself, not to the script they share.
        Assert.Null(Mgr.RegisterFile("Lua/UI/", "t6_panel.lua").GetLuaTable()["params"]);

        UnityEngine.Object.Destroy(kFirst.gameObject);
        UnityEngine.Object.Destroy(kSecond.gameObject);
        m_kRun.Frames(2);

        Assert.Equal(nDestroyedBefore + 2, Convert.ToInt32(kHello.CallStaticMethod("Global", "t6PanelDestroyed")[0]));
        // The last copy gone, the shared script is let go.
        Assert.Null(Mgr.CallFunc("t6_panel.lua", "Start"));
    }

    static UIScript NewPanel(string strName, int nParam1, int nParam2)
    {
        GameObject kGo = new GameObject(strName);
        kGo.SetActive(false);
        UIScript kScript = kGo.AddComponent<UIScript>();
        kScript.m_kUiScriptFile = "t6_panel.lua";
        kScript.m_kNeedSpawn = true;
        kScript.SetParamData(nParam1, nParam2);
        kGo.SetActive(true);
        return kScript;
    }

    [Fact]
    public void ScriptHearsItsMessageAndItsWebAnswer()
    {
        m_kRun.Login();
        LoadScripts();
        ScriptAdapter kHello = Mgr.RegisterFile("Lua/", "t6_hello.lua");
        LuaTable kTable = kHello.GetLuaTable();

        kHello.CallMethod("Listen", Mgr);
        m_kRun.Server.Push((int)ProtocolType.SC_CARD_TRANSFER_TO_BLOOD, new SCTransferCardToBlood());
        Assert.True(m_kRun.RunUntil(delegate() { return kTable["received"] != null; }), "the script's handler got no message");
        Assert.IsType<SCTransferCardToBlood>(kTable["received"]);

        string strWeb = new Uri(Singleton<SdkInterface>.Instance().Data.ResourceRootUrl).GetLeftPart(UriPartial.Authority);
        kHello.CallMethod("Ask", Mgr, strWeb + "/t6/lua/ask.php");
        Assert.True(m_kRun.RunUntil(delegate() { return kTable["answer"] != null; }), "the script got no web answer");
        Assert.Equal("pong", kTable["answer"]);
    }

    [Fact]
    public void SampleScriptsRunInTheirOwnLuaStates()
    {
        List<string> kLog = new List<string>();
        Action<LogType, string> kHook = delegate(LogType eType, string strText) { kLog.Add(strText); };
        EngineHost.LogReceived += kHook;
        GameObject kGo = new GameObject("T6LuaSamples");
        try
        {
            kGo.AddComponent<CallLuaFunction>();
            kGo.AddComponent<CreateGameObject>();
            kGo.AddComponent<LuaCoroutines>();
            m_kRun.Frames(1);

            // A Lua function's return value, printed by the game.
            Assert.Contains("42", kLog);
            // A script that makes an engine object through luanet.
            GameObject kMade = GameObject.Find("NewObj");
            Assert.NotNull(kMade);
            Assert.NotNull(kMade.GetComponent<ParticleSystem>());
            UnityEngine.Object.Destroy(kMade);
            // A Lua coroutine resumed once a frame, waiting a second of game time between its
            // eleven numbers.
            Assert.True(m_kRun.RunUntil(delegate() { return kLog.Contains("Coroutine has exited."); }, 30f), "the coroutine did not end");
            Assert.True(Time.time >= 11f);
        }
        finally
        {
            EngineHost.LogReceived -= kHook;
            UnityEngine.Object.Destroy(kGo);
        }
    }
}
