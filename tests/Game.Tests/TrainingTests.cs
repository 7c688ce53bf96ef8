/*
 * Card 1 is driven through the screens a player uses: the troop screen's operation button, the
 * card operation screen's training button, and the training screen's type, detail and book panels.
 * The tests check the requests the run receives and card 1's wuli as each answer comes back. The
 * constructor gives the prefabs those screens load, with the children their scripts look up.
 * Dispose closes and destroys whatever is left and restores the start's training data.
 * OpenCardOperation and CloseCardOperation are internal static, so other test classes can reach
 * the card operation screen the same way.
 */
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;

/// <summary>
/// Card training: from the troop screen's card to the card operation screen and its
/// training screen, where the card fights as a trained soldier type and fits training books in
/// the book slots its level opens (the start's [TrainingBook] settings), through
/// SysTrainingWarrior and the training screen's panels.
/// </summary>
[Collection("Game")]
public class TrainingTests : System.IDisposable
{
    GameRun m_kRun;
    /// <summary>
    /// Prefabs given for this test only; they are released in Dispose.
    /// </summary>
    GivenAssets m_kAssets = new GivenAssets();

    public TrainingTests(GameRun kRun)
    {
        m_kRun = kRun;
        PanelAssets.GiveWaitOverlay();
        // The training screen's detail panel is pointed at the select panel, and five equipment
        // items become the book slots.
        m_kAssets.Give<UICardWarriorsOpreation>("UI/UI_Card_Training_Prefab", delegate(UICardWarriorsOpreation k)
        {
            k.m_kPanelDetail.m_kSelectPanel = k.m_kPanelSelect;
            k.m_kPanelEquipment.m_kBookItemList.AddRange(PanelAssets.Children<UICardWarriorsEquipmentItem>(k.m_kPanelEquipment, 5));
            k.m_kPanelEquipment.m_kBookItemList.ForEach(PanelAssets.Fill);
        });
        // Each book row gets an Icon texture and a Name label; the first test reads the book names
        // from these labels.
        m_kAssets.Give<UIBookSelect>(Singleton<UIManager>.Instance().m_strPrefabName[FULLSCREENUI.UI_BookSelect], delegate(UIBookSelect k)
        {
            PanelAssets.Child<UITexture>(k.m_kItemTemplate, "Icon");
            PanelAssets.Child<UILabel>(k.m_kItemTemplate, "Name");
        });
        // The refusal tests read the message boxes these give through PanelAssets.Messages.
        m_kAssets.GiveMessageBoxes();
    }

    public void Dispose()
    {
        // Screens the UI manager opened are closed first. Training screens still present are then
        // destroyed outright, so the next test finds only its own.
        CloseCardOperation();
        foreach (UICardWarriorsOpreation kScreen in Object.FindObjectsOfType<UICardWarriorsOpreation>())
        {
            Object.DestroyImmediate(kScreen.gameObject);
        }
        m_kAssets.Dispose();
        // Undoes PushTrained, so the next test starts with card 1 untrained.
        PlayerStart.Restore(m_kRun, ProtocolType.SC_TRANING_CARD_INFO);
    }

    /// <summary>
    /// The troop screen (as the main screen opens it) with the start's troops, its operation button
    /// pressed on the first troop's card (1): the card operation screen, its buttons hooked.
    /// </summary>
    internal static UICardOperation OpenCardOperation(GameRun kRun, GivenAssets kAssets)
    {
        // The big card is given a filled UICard component as well.
        kAssets.Give<UIPlayerCard>("UI/UIBigCard_Prefab", delegate(UIPlayerCard k) { PanelAssets.Fill(k.gameObject.AddComponent<UICard>()); });
        kAssets.Give<UIPortraitByGuid>("UI/UIPortrait_Prefab");
        kAssets.Give<UICardDetail>("UI/UI_Card_Detail_Prefab", delegate(UICardDetail k)
        {
            // Four attribute rows and three recommended-card rows, each filled.
            k.m_kListAttr.AddRange(PanelAssets.Children<UICardDetailAttItem>(k, 4));
            k.m_kListAttr.ForEach(PanelAssets.Fill);
            k.kRecoomendCardList.AddRange(PanelAssets.Children<UICardRecommendItem>(k, 3));
            k.kRecoomendCardList.ForEach(PanelAssets.Fill);
        });
        kAssets.Give<UIBudui>(Singleton<UIManager>.Instance().m_strPrefabName[FULLSCREENUI.UI_BUDUI], delegate(UIBudui k)
        {
            // five troop buttons, each with its empty slot's picture and sign
            k.m_kBtnWarriorSelectList.AddRange(System.Array.ConvertAll(PanelAssets.Children<BoxCollider>(k, 5), c => c.gameObject));
            k.m_kDefaultTexList.AddRange(System.Array.ConvertAll(PanelAssets.Children<UITexture>(k, 5), c => c.gameObject));
            k.m_kWarriorSpriteList.AddRange(PanelAssets.Children<UISprite>(k, 5));
            // The grid and the three buttons get the components the troop screen uses.
            k.m_kGrid.AddComponent<UIGrid>();
            k.m_kBtnSuiCong.AddComponent<BoxCollider>();
            k.m_kBtnWeapon.AddComponent<BoxCollider>();
            k.m_kBtnChangeWeapon2.AddComponent<BoxCollider>();
        });
        kAssets.Give<UICardOperation>(Singleton<UIManager>.Instance().m_strPrefabName[FULLSCREENUI.UI_Card_Operation]);
        // the city's camera, which the troop screen switches off
        GameObject kCamera = new GameObject("Main Camera");
        kCamera.AddComponent<Camera>();
        kCamera.tag = "MainCamera";
        kAssets.LeftOver(kCamera);
        UIBudui kTroops = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUDUI).GetComponent<UIBudui>();
        // Two frames let the troop screen set up its troops before its button is pressed.
        kRun.Frames(2);
        UIEventListener.Get(kTroops.m_kBtnOperation).onClick(kTroops.m_kBtnOperation);
        kRun.Frames(2);
        UICardOperation kOperation = Object.FindObjectOfType<UICardOperation>();
        // The operation screen opens on the first troop's card, guid 1.
        Assert.Equal(1, kOperation.GetCurGuid());
        return kOperation;
    }

    internal static void CloseCardOperation()
    {
        // Only open screens are closed, so this can run whether or not a test reached either
        // screen.
        foreach (FULLSCREENUI eScreen in new FULLSCREENUI[] { FULLSCREENUI.UI_Card_Operation, FULLSCREENUI.UI_BUDUI })
        {
            if (Singleton<UIManager>.Instance().IsUIOpened(eScreen))
            {
                Singleton<UIManager>.Instance().CloseUI(eScreen);
            }
        }
    }

    static void Click(GameObject kButton)
    {
        // Calls the listener's click delegate directly, as a tap on the button would.
        UIEventListener.Get(kButton).onClick(kButton);
    }

    static int Wuli()
    {
        int nAbility;
        SYSCardSystem.Instance().GetCardAbility(1, null, ECardAbility.CA_Wuli, out nAbility);
        return nAbility;
    }

    /// <summary>
    /// Waits until a message of this type beyond the count taken before has arrived, and returns
    /// the last one's int parameters. The tests compare these lists, for example {1, 7} for card
    /// 1's type choice.
    /// </summary>
    List<int> LastSent(ProtocolType eType, int nBefore)
    {
        Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(eType) > nBefore));
        List<GameEvent> kSent = m_kRun.Received<GameEvent>(eType);
        return kSent[kSent.Count - 1].intparam;
    }

    /// <summary>
    /// Card 1 as the server sends it once trained: Shield Spearmen (its first type) at level 2,
    /// Pikemen not yet, none in use, no books.
    /// </summary>
    void PushTrained()
    {
        TrainingCardInfo kInfo = new TrainingCardInfo();
        TrainingCardData kCard = new TrainingCardData();
        kCard.iGUID = 1;
        // One level per type in list order: the first type at level 2, the second at 0.
        kCard.iWarriorLevel = new List<int> { 2, 0 };
        // Five empty book slots.
        kCard.iBookID = new List<int> { 0, 0, 0, 0, 0 };
        kInfo.kTrainingCardData.Add(kCard);
        PlayerStart.Push(m_kRun, ProtocolType.SC_TRANING_CARD_INFO, kInfo);
    }

    /// <summary>
    /// Card 1's training screen, as the card operation screen's training button opens it.
    /// </summary>
    UICardWarriorsOpreation OpenTraining()
    {
        UICardWarriorsOpreation kScreen = Singleton<UIManager>.Instance().ShowCardTraining();
        // Card 1 is set on the screen directly, as the training button would set it.
        kScreen.SetData(1);
        m_kRun.Frames(2);
        return kScreen;
    }

    [Fact]
    public void TheCardsTrainingButtonOpensTrainingWhereATrainedTypeAndABookGoToTheServer()
    {
        m_kRun.Login();
        // the start: card 1 untrained, five books
        Assert.Equal(new List<int> { 0, 0 }, SysTrainingWarrior.Instance().GetTrainingCardData(1).iWarriorLevel);
        Assert.Equal(5, SysTrainingWarrior.Instance().GetTrainingBookCount());
        PushTrained();
        UICardOperation kOperation = OpenCardOperation(m_kRun, m_kAssets);
        Click(kOperation.m_kBtnWarrior);
        m_kRun.Frames(2);
        UICardWarriorsOpreation kScreen = Object.FindObjectOfType<UICardWarriorsOpreation>();
        // The type items appear in the grid in type order.
        UICardWarriorsSelectItem[] kTypes = kScreen.m_kPanelSelect.m_kGrid.GetComponentsInChildren<UICardWarriorsSelectItem>();
        Assert.Equal("Shield Spearmen", kTypes[0].m_kLabWarriroName.text);
        Assert.Equal("Pikemen", kTypes[1].m_kLabWarriroName.text);

        // Shield Spearmen, trained: chosen, the card fights as them
        kTypes[0].OnClick();
        m_kRun.Frames(2);
        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_TRANING_TECH_USE);
        Click(kScreen.m_kPanelDetail.m_kBtnUseWarriors);
        // Card 1 and the type number, the same 7 the training system reports for the card once the
        // answer is in.
        Assert.Equal(new List<int> { 1, 7 }, LastSent(ProtocolType.CS_TRANING_TECH_USE, nSent));
        // The using effect turns on only after the server's answer, so it is waited for.
        Assert.True(m_kRun.RunUntil(() => kTypes[0].m_kFxUsing.activeSelf));
        Assert.Equal(7, SysTrainingWarrior.Instance().GetCardTrainingAdvTechType(1));

        // the books: slot 0 is open at level 1; a book of force adds its 10
        Click(kScreen.m_kPanelSelect.m_kBtnSelect);
        UICardWarriorsEquipmentItem kSlot = kScreen.m_kPanelEquipment.m_kBookItemList[0];
        Assert.Equal("Force", kSlot.m_kLabName.text);
        int nWuli = Wuli();
        // Pressing an open slot opens the book select screen, which lists only the one book that
        // fits it.
        kSlot.SendMessage("OnClick");
        UILabel[] kNames = Object.FindObjectOfType<UIBookSelect>().m_kGrid.GetComponentsInChildren<UILabel>();
        Assert.Equal(new string[] { "Book of Force" }, System.Array.ConvertAll(kNames, k => k.text));
        nSent = m_kRun.ReceivedCount(ProtocolType.CS_TRANING_BOOK_USE);
        // The label's parent is the book row that takes the click.
        Click(kNames[0].transform.parent.gameObject);
        // Card 1 and slot 0 lead the book request.
        Assert.Equal(new List<int> { 1, 0, 1 }, LastSent(ProtocolType.CS_TRANING_BOOK_USE, nSent));
        // The equipment panel shows the book's 10 once the answer is applied.
        Assert.True(m_kRun.RunUntil(() => kScreen.m_kPanelEquipment.m_kLabWuli.text == " + 10"));
        Assert.Equal(nWuli + 10, Wuli());
        Assert.True(kSlot.m_kTexBookIcon.gameObject.activeSelf);

        // and taken out
        kSlot.SendMessage("OnClick");
        m_kRun.Frames(2);
        nSent = m_kRun.ReceivedCount(ProtocolType.CS_TRANING_BOOK_UNUSE);
        Click(Object.FindObjectOfType<UIBookSelect>().m_kRemoveItem);
        // Removing sends just card 1 and slot 0.
        Assert.Equal(new List<int> { 1, 0 }, LastSent(ProtocolType.CS_TRANING_BOOK_UNUSE, nSent));
        // Wuli returns to its value before the book.
        Assert.True(m_kRun.RunUntil(() => Wuli() == nWuli));
        Assert.False(kSlot.m_kTexBookIcon.gameObject.activeSelf);
    }

    [Fact]
    public void ATypesLevelRowsShowTheCardsLevelInThatTypeAndAnUntrainedTypeIsRefused()
    {
        m_kRun.Login();
        PushTrained();
        UICardWarriorsOpreation kScreen = OpenTraining();
        UICardWarriorsSelectItem[] kTypes = kScreen.m_kPanelSelect.m_kGrid.GetComponentsInChildren<UICardWarriorsSelectItem>();
        // The colour the detail rows use for levels the card has not reached.
        Color kGrey = new Color(0.64705884f, 0.64705884f, 0.64705884f);

        // Shield Spearmen at level 2: both its rows reached
        kTypes[0].OnClick();
        UICardWarriorsDetailItem[] kRows = kScreen.m_kPanelDetail.m_kGrid.GetComponentsInChildren<UICardWarriorsDetailItem>();
        Assert.Equal(2, kRows.Length);
        // Level 2 reaches the second row, so it shows white.
        Assert.Equal(new Color(1f, 1f, 1f), kRows[1].m_kLabLevel.color);

        // Pikemen, not trained: both rows grey, and choosing them tells so and sends nothing
        kTypes[1].OnClick();
        m_kRun.Frames(2);
        Assert.Equal(kGrey, kRows[0].m_kLabLevel.color);
        Assert.Equal(kGrey, kRows[1].m_kLabLevel.color);
        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_TRANING_TECH_USE);
        Click(kScreen.m_kPanelDetail.m_kBtnUseWarriors);
        // Five frames give the message box time to open.
        m_kRun.Frames(5);
        Assert.Equal(new List<string> { ConstString.UI_TrainingText13 }, PanelAssets.Messages());
        // The select panel's effect turns on when the untrained type is refused.
        Assert.True(kScreen.m_kPanelSelect.m_kFxGoUseBook.activeSelf);
        // No type request is sent for an untrained type.
        Assert.Equal(nSent, m_kRun.ReceivedCount(ProtocolType.CS_TRANING_TECH_USE));
    }

    [Fact]
    public void ABookSlotOpensAtItsLevelAndALockedOneTellsItAndSendsNothing()
    {
        m_kRun.Login();
        UICardWarriorsOpreation kScreen = OpenTraining();
        kScreen.OpenUI(1);
        // the start's [TrainingBook] levels, card 1 at level 1
        List<UICardWarriorsEquipmentItem> kSlots = kScreen.m_kPanelEquipment.m_kBookItemList;
        Assert.Equal(new string[] { "Force", "Lv 5", "Lv 10", "Lv 20", "Lv 30" }, kSlots.ConvertAll(k => k.m_kLabName.text).ToArray());
        // Only slot 0 is open for card 1 at level 1; slot 1 opens at level 5.
        Assert.False(kSlots[0].m_kTexLock.activeSelf);
        Assert.True(kSlots[1].m_kTexLock.activeSelf);

        int nSent = m_kRun.ReceivedCount(ProtocolType.CS_TRANING_BOOK_USE);
        kSlots[1].SendMessage("OnClick");
        m_kRun.Frames(5);
        // The refusal names the level the slot needs, 5.
        Assert.Equal(new List<string> { string.Format(ConstString.UI_TrainingText15, 5) }, PanelAssets.Messages());
        // A locked slot does not open the book select screen.
        Assert.Null(Object.FindObjectOfType<UIBookSelect>());
        Assert.Equal(nSent, m_kRun.ReceivedCount(ProtocolType.CS_TRANING_BOOK_USE));
    }
}
