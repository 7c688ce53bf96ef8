using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Guides and help: the step guide a panel starts through Game.GetGuide (its prefab as a
/// test makes it, PanelAssets), the server keeping it finished (TestScenarios/guide.json), the
/// defeat guide's list and its resource page, the help panel, the guide dots of the war maps.
/// </summary>
[Collection("Game")]
public class GuideTests
{
    const int GUIDE = (int)GUIDE_TYPE.GT_TrainingBookStore;
    const string GUIDE_PREFAB = "UI/UI_PublicGuide_Prefab";

    GameRun m_kRun;

    public GuideTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    static SYSDefeatGuideSystem Defeat
    {
        get { return Singleton<SYSDefeatGuideSystem>.Instance(); }
    }

    /// <summary>
    /// The guide panel's prefab: three step buttons, shown one after another.
    /// </summary>
    static void GiveGuidePanel()
    {
        PanelAssets.Give<UIPublicGuide>(GUIDE_PREFAB, delegate(UIPublicGuide kGuide)
        {
            kGuide.kList = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                GameObject kStep = new GameObject("Step" + i);
                kStep.transform.parent = kGuide.transform;
                kGuide.kList.Add(kStep);
            }
        });
    }

    static void Click(GameObject kGo)
    {
        UIEventListener.Get(kGo).onClick(kGo);
    }

    /// <summary>
    /// The guides the server keeps finished go back to those of before the test.
    /// </summary>
    void ForgetGuide()
    {
        SCDataGuide kGuides = new SCDataGuide();
        for (int i = 0; i <= (int)GUIDE_TYPE.GT_BuzhenZhuangbei; i++)
        {
            if (i != GUIDE && PlayerData.Instance().IsGuideFinish(i))
            {
                kGuides.finishedguide.Add(i);
            }
        }
        m_kRun.Server.Push((int)ProtocolType.SC_DATA_GUIDE, kGuides);
        Assert.True(m_kRun.RunUntil(delegate() { return !PlayerData.Instance().IsGuideFinish(GUIDE); }));
    }

    [Fact]
    public void PanelsGuideWalksItsStepsAndTheServerKeepsItFinished()
    {
        m_kRun.Login();
        GiveGuidePanel();
        GameObject kPanel = new GameObject("T6GuidedPanel");
        bool bFinished = false;
        UIGuide.FinishGuide kDone = delegate() { bFinished = true; };
        Game.Instance().GetGuide().m_kFinishGuide += kDone;
        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_FINISH_GUIDE);
        try
        {
            Assert.False(PlayerData.Instance().IsGuideFinish(GUIDE));
            Game.Instance().GetGuide().Show(GUIDE, kPanel);
            UIPublicGuide kGuide = kPanel.GetComponentInChildren<UIPublicGuide>();
            List<GameObject> kSteps = kGuide.kList;
            Assert.True(kSteps[0].activeSelf);
            Assert.False(kSteps[1].activeSelf);

            Click(kSteps[0]);
            Assert.False(kSteps[0].activeSelf);
            Assert.True(kSteps[1].activeSelf);
            Click(kSteps[1]);
            Assert.True(kSteps[2].activeSelf);
            Click(kSteps[2]);

            // The last step reports the guide to the server, which keeps it finished.
            Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().IsGuideFinish(GUIDE); }), "the guide was not kept finished");
            Assert.Equal(GUIDE, m_kRun.Received<CSFinishGuide>(ProtocolType.CS_FINISH_GUIDE)[nSent].eGuideType);
            // The panel that asked hears the end, and the guide is gone.
            Assert.True(bFinished);
            Assert.Null(kPanel.GetComponentInChildren<UIPublicGuide>());
        }
        finally
        {
            Game.Instance().GetGuide().m_kFinishGuide -= kDone;
            Object.Destroy(kPanel);
            ForgetGuide();
            // Other panels' guides finish at once again, as without the prefab.
            PanelAssets.Drop(GUIDE_PREFAB);
        }
    }

    [Fact]
    public void GuideTappedOverAndOverEndsAfterFiveTaps()
    {
        m_kRun.Login();
        GiveGuidePanel();
        GameObject kPanel = new GameObject("T6GuidedPanel");
        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_FINISH_GUIDE);
        try
        {
            Game.Instance().GetGuide().Show(GUIDE, kPanel);
            UIPublicGuide kGuide = kPanel.GetComponentInChildren<UIPublicGuide>();
            for (int i = 0; i < 5; i++)
            {
                Click(kGuide.kList[0]);
            }
            m_kRun.Frames(2);
            Assert.Equal(nSent, m_kRun.ReceivedCount(ProtocolType.CS_FINISH_GUIDE));

            Click(kGuide.kList[0]);
            Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().IsGuideFinish(GUIDE); }), "the guide did not end");
            Assert.Equal(nSent + 1, m_kRun.ReceivedCount(ProtocolType.CS_FINISH_GUIDE));
        }
        finally
        {
            Object.Destroy(kPanel);
            ForgetGuide();
            // Other panels' guides finish at once again, as without the prefab.
            PanelAssets.Drop(GUIDE_PREFAB);
        }
    }

    /// <summary>
    /// In the city with the player's data of the login all there.
    /// </summary>
    void EnterWithData()
    {
        m_kRun.Login();
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataObject<SCDataLevels>(DataTypeIndex.DTI_Level) != null; }));
    }

    [Fact]
    public void DefeatGuideListsWhatIsOpenAndWorthIt()
    {
        EnterWithData();
        LimitAsset kLimits = PlayerData.Instance().GetDataObject<LimitAsset>(DataTypeIndex.DTI_Limit);
        SCDataMyAssets kAssets = PlayerData.Instance().GetDataObject<SCDataMyAssets>(DataTypeIndex.DTI_Base_Assets);
        int nTechPower = SYSInfoSystem.Instance().GetTechPower();
        try
        {
            // Nothing open: only the formation advice.
            PushLimits(0);
            Assert.Equal(new List<EBattleGuideType> { EBattleGuideType.BGT_Strategy }, Defeat.GetDefeatGuideOpenList());
            Assert.Equal(EBattleGuideType.BGT_Strategy, Defeat.GetTopItemType());

            // Troops, tech, manor and card lottery open (limits 1, 2, 3, 8): tech points to spend
            // come first, then generals below the level cap; three cards, all in troops, are no
            // free cards to draw on.
            PushLimits((1 << 1) | (1 << 2) | (1 << 3) | (1 << 8));
            Assert.Equal(new List<EBattleGuideType> { EBattleGuideType.BGT_TechPower, EBattleGuideType.BGT_CardSoul, EBattleGuideType.BGT_Warrior, EBattleGuideType.BGT_Strategy },
                Defeat.GetDefeatGuideOpenList());
            Assert.Equal(EBattleGuideType.BGT_TechPower, Defeat.GetTopItemType());
            Assert.Equal(ConstString.Master + ", " + nTechPower + " tech points wait to be spent.", Defeat.GetDesc(EBattleGuideType.BGT_TechPower));

            // A few tech points still come first, but are too few to be listed.
            PushTechPower(kAssets, 3);
            Assert.DoesNotContain(EBattleGuideType.BGT_TechPower, Defeat.GetDefeatGuideOpenList());
            Assert.Equal(EBattleGuideType.BGT_TechPower, Defeat.GetTopItemType());
            PushTechPower(kAssets, 0);
            Assert.Equal(EBattleGuideType.BGT_CardSoul, Defeat.GetTopItemType());
        }
        finally
        {
            PushTechPower(kAssets, nTechPower);
            PushLimits(kLimits != null ? kLimits.bitFlag : 0);
        }
    }

    void PushLimits(int nBits)
    {
        LimitAsset kLimits = new LimitAsset();
        kLimits.bitFlag = nBits;
        m_kRun.Server.Push((int)ProtocolType.SC_LIMIT_ASSET, kLimits);
        Assert.True(m_kRun.RunUntil(delegate()
        {
            LimitAsset kNow = PlayerData.Instance().GetDataObject<LimitAsset>(DataTypeIndex.DTI_Limit);
            return kNow != null && kNow.bitFlag == nBits;
        }));
    }

    void PushTechPower(SCDataMyAssets kAssets, int nTechPower)
    {
        kAssets.nTechPower = nTechPower;
        m_kRun.Server.Push((int)ProtocolType.SC_DATA_MYASSETS, kAssets);
        Assert.True(m_kRun.RunUntil(delegate() { return SYSInfoSystem.Instance().GetTechPower() == nTechPower; }));
    }

    [Fact]
    public void ShortResourceOpensThePageOfWhereItComesFromAsTheCampaignGoesOn()
    {
        EnterWithData();
        PanelAssets.Give<UIDefeatGuide>(Singleton<UIManager>.Instance().m_strPrefabName[FULLSCREENUI.UI_DEFEAT_GUIDE]);
        SCDataLevels kLevels = PlayerData.Instance().GetDataObject<SCDataLevels>(DataTypeIndex.DTI_Level);
        try
        {
            // Early in the campaign: the guide is off, and only the card page is open.
            Assert.False(Defeat.IsSystemOpend());
            Assert.True(Defeat.IsPageOpen(EResPageType.RPT_Card));
            Assert.False(Defeat.IsPageOpen(EResPageType.RPT_CardSoul));
            Assert.Equal(0, ResourceItemsShown());

            PushOpenedLevels(18);
            Assert.True(Defeat.IsSystemOpend());
            Assert.True(Defeat.IsPageOpen(EResPageType.RPT_CardSoul));
            Assert.False(Defeat.IsPageOpen(EResPageType.RPT_Tech));
            Assert.Equal(0, ResourceItemsShown());

            // From the 23rd level on, every place resources come from is listed.
            PushOpenedLevels(23);
            Assert.True(Defeat.IsPageOpen(EResPageType.RPT_Tech));
            Assert.Equal((int)EResItemType.RIT_None, ResourceItemsShown());
        }
        finally
        {
            m_kRun.Server.Push((int)ProtocolType.SC_DATALEVELS, kLevels);
            m_kRun.RunUntil(delegate() { return !Defeat.IsSystemOpend(); });
            PanelAssets.Drop(Singleton<UIManager>.Instance().m_strPrefabName[FULLSCREENUI.UI_DEFEAT_GUIDE]);
        }
    }

    void PushOpenedLevels(int nCount)
    {
        SCDataLevels kLevels = new SCDataLevels();
        for (int i = 0; i < nCount; i++)
        {
            kLevels.normalopen.Add(1);
            kLevels.normalstars.Add(0);
            kLevels.hellstars.Add(0);
        }
        m_kRun.Server.Push((int)ProtocolType.SC_DATALEVELS, kLevels);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetMaxOpenedIndex((int)EOpenedIndexType.OIT_CARD) == nCount - 1; }));
    }

    /// <summary>
    /// A panel tells the player the card souls ran short: the guide opens on its resource page;
    /// the number of places listed there, and the guide closed again with its button.
    /// </summary>
    int ResourceItemsShown()
    {
        SYSDefeatGuideSystem.OnCardSoulNotEnough();
        m_kRun.Frames(1);
        UIDefeatGuide kGuide = Singleton<UIManager>.Instance().GetStackTopUIObj().GetComponent<UIDefeatGuide>();
        Assert.True(kGuide.m_kPanelRes.activeSelf);
        Assert.False(kGuide.m_kPanelGuide.activeSelf);
        int nItems = kGuide.m_kResGrid.transform.childCount;
        Click(kGuide.m_kBtnClose);
        m_kRun.Frames(1);
        Assert.False(Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_DEFEAT_GUIDE));
        return nItems;
    }

    [Fact]
    public void LostBattleOpensTheDefeatGuideOverTheMainScreenAndAWonOneDoesNot()
    {
        EnterWithData();
        PanelAssets.Give<UIDefeatGuide>(Singleton<UIManager>.Instance().m_strPrefabName[FULLSCREENUI.UI_DEFEAT_GUIDE], delegate(UIDefeatGuide kPanel)
        {
            // each entry's button with its label
            PanelAssets.Child<UILabel>(PanelAssets.Child<Transform>(kPanel.m_kItemTemplate, "Go").gameObject, "Label");
        });
        SCDataLevels kLevels = PlayerData.Instance().GetDataObject<SCDataLevels>(DataTypeIndex.DTI_Level);
        SYSBattleSystem kBattle = Singleton<SYSBattleSystem>.Instance();
        bool bWin = kBattle.m_bWin;
        int nBattleType = kBattle.m_iBattleType;
        UIManager kUI = Singleton<UIManager>.Instance();
        GameObject kMain = kUI.ShowUI(FULLSCREENUI.UI_MAIN, false);
        try
        {
            // The guide is on from the third level of the campaign.
            PushOpenedLevels(3);
            kBattle.m_iBattleType = (int)EBattleType.EBT_PVE;

            EndBattle(kBattle, true);
            Assert.False(kUI.IsUIOpen(FULLSCREENUI.UI_DEFEAT_GUIDE));

            EndBattle(kBattle, false);
            Assert.True(kUI.IsUIOpen(FULLSCREENUI.UI_DEFEAT_GUIDE));
            UIDefeatGuide kGuide = kUI.GetStackTopUIObj().GetComponent<UIDefeatGuide>();
            Assert.True(kGuide.m_kPanelGuide.activeSelf);
            Assert.Equal(Defeat.GetDefeatGuideOpenList().Count, kGuide.m_kGrid.transform.childCount);
            int nStrategy = Defeat.GetDefeatGuideOpenList().IndexOf(EBattleGuideType.BGT_Strategy);
            Assert.Equal(ConstString.GetBtnLblDescStrategy1, kGuide.m_kGrid.transform.GetChild(nStrategy).Find("Go/Label").GetComponent<UILabel>().text);
            // The main screen stays under it, and is there again once it is closed.
            Assert.Same(kMain, kGuide.m_kFrontUI);
            Click(kGuide.m_kBtnClose);
            m_kRun.Frames(1);
            Assert.False(kUI.IsUIOpen(FULLSCREENUI.UI_DEFEAT_GUIDE));
            Assert.True(kUI.IsUIOpen(FULLSCREENUI.UI_MAIN));
        }
        finally
        {
            kBattle.m_bWin = bWin;
            kBattle.m_iBattleType = nBattleType;
            kUI.CloseUI(FULLSCREENUI.UI_DEFEAT_GUIDE);
            kUI.CloseUI(FULLSCREENUI.UI_MAIN);
            m_kRun.Server.Push((int)ProtocolType.SC_DATALEVELS, kLevels);
            m_kRun.RunUntil(delegate() { return !Defeat.IsSystemOpend(); });
            PanelAssets.Drop(Singleton<UIManager>.Instance().m_strPrefabName[FULLSCREENUI.UI_DEFEAT_GUIDE]);
        }
    }

    /// <summary>
    /// The fight's end as the battle state tells the battle system, its result the one given.
    /// </summary>
    void EndBattle(SYSBattleSystem kBattle, bool bWin)
    {
        kBattle.UpdateBattleState();
        kBattle.m_bWin = bWin;
        m_kRun.Frames(3);
    }

    [Fact]
    public void HelpShowsItsTopicAndItsArrowsFollowTheScrolling()
    {
        m_kRun.Login();
        string strPrefab = Singleton<UIManager>.Instance().m_strPrefabName[FULLSCREENUI.UI_HELP];
        PanelAssets.Give<UIHelp>(strPrefab, delegate(UIHelp kHelp)
        {
            // A clip 300 high over a text whose lines are 200 high.
            kHelp.m_kPanelDrag.clipRange = new Vector4(0f, 0f, 400f, 300f);
            kHelp.m_kLabelContent.transform.localScale = new Vector3(200f, 200f, 1f);
        });
        try
        {
            // As the card shop's help button asks for its topic.
            UIHelp kHelpUI = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, (int)UIHelp.HelpItem.HI_Chouka).GetComponent<UIHelp>();
            m_kRun.Frames(1);
            Assert.Equal("Drawing cards", kHelpUI.m_kLabelTitle.text);
            Assert.Equal("Cards are drawn with gold.\nTen draws at once give one more.", kHelpUI.m_kLabelContent.text);

            // Two lines of 200 in a clip of 300 scroll 100 down: at the top only the down arrow.
            Assert.False(kHelpUI.m_kPictureUp.activeSelf);
            Assert.True(kHelpUI.m_kPictureDown.activeSelf);
            kHelpUI.m_kPanelDrag.clipRange = new Vector4(0f, -60f, 400f, 300f);
            m_kRun.Frames(1);
            Assert.True(kHelpUI.m_kPictureUp.activeSelf);
            Assert.True(kHelpUI.m_kPictureDown.activeSelf);
            kHelpUI.m_kPanelDrag.clipRange = new Vector4(0f, -150f, 400f, 300f);
            m_kRun.Frames(1);
            Assert.True(kHelpUI.m_kPictureUp.activeSelf);
            Assert.False(kHelpUI.m_kPictureDown.activeSelf);

            // A topic the table lacks leaves the texts as they were.
            kHelpUI.ReceiveHelpItem(UIHelp.HelpItem.HI_Count);
            Assert.Equal("Drawing cards", kHelpUI.m_kLabelTitle.text);
            // the arena screen's help button asks for the arena's topic
            kHelpUI.ReceiveHelpItem((UIHelp.HelpItem)HELP_ID.ARENA_HELP);
            Assert.Equal("The arena", kHelpUI.m_kLabelTitle.text);

            // Closing plays the panel's animation back first.
            Click(kHelpUI.m_kButtonExit);
            Assert.True(Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_HELP));
            Assert.True(m_kRun.RunUntil(delegate() { return !Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_HELP); }, 5f));
        }
        finally
        {
            if (Singleton<UIManager>.Instance().IsUIOpened(FULLSCREENUI.UI_HELP))
            {
                Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_HELP);
            }
            PanelAssets.Drop(strPrefab);
        }
    }

    [Fact]
    public void WarMapsGuideDotsComeFromAPoolOf200()
    {
        GameObject kGo = new GameObject("T6GuideLines");
        GuideLines kLines = kGo.AddComponent<GuideLines>();
        // Before its first frame the pool is not there yet.
        Assert.Equal(kLines.INVALID_SHADOW_ID, kLines.AllocDot());
        m_kRun.Frames(1);

        for (int i = 0; i < 200; i++)
        {
            Assert.Equal(i, kLines.AllocDot());
        }
        Assert.Equal(kLines.INVALID_SHADOW_ID, kLines.AllocDot());
        kLines.ReleaseDot(5);
        Assert.Equal(5, kLines.AllocDot());

        // A dot is a square of twice the radius on the ground, at its height only when asked.
        kLines.UpdateDotPosition(5, new Vector3(10f, 7f, 20f));
        kLines.UpdateDotPosition(6, new Vector3(0f, 7f, 0f), true);
        m_kRun.Frames(1);
        Vector3[] kVertices = kGo.GetComponent<MeshFilter>().mesh.vertices;
        Assert.Equal(new Vector3(8.5f, 1f, 18.5f), kVertices[20]);
        Assert.Equal(new Vector3(11.5f, 1f, 21.5f), kVertices[22]);
        Assert.Equal(7f, kVertices[24].y);

        // All released, the dots collapse and the pool starts again from the first.
        kLines.ReleaseAll();
        m_kRun.Frames(1);
        Assert.Equal(Vector3.zero, kGo.GetComponent<MeshFilter>().mesh.vertices[20]);
        Assert.Equal(0, kLines.AllocDot());
        Object.Destroy(kGo);
    }
}
