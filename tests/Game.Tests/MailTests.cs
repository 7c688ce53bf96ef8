/*
 * Drives the mail system through the test game run: the test server pushes mail lists, details,
 * read and claim answers and removal events, and the tests check what SYSMailSystem stores and
 * what the UIMail screen shows. Send and Remove read the mail system's dirty counter before
 * pushing and then run frames until it changes, so a test goes on only after the client has
 * handled the packet. GiveMailScreen has to run before the mail screen is shown, because it
 * supplies the prefabs the screen is built from. Each test that sends mail takes it away again, so
 * the shared mailbox starts empty for the next test.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>
/// Mail and attachments (SYSMailSystem, UIMail).
/// </summary>
[Collection("Game")]
public class MailTests : IDisposable
{
    GameRun m_kRun;
    /// <summary>
    /// Prefabs given for one test; xUnit makes a new instance per test and calls Dispose after it,
    /// which releases them.
    /// </summary>
    GivenAssets m_kAssets = new GivenAssets();

    public MailTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    public void Dispose()
    {
        m_kAssets.Dispose();
    }

    /// <summary>
    /// Builds a mail whose GUID is "mail-" plus its id and whose send time is 1000 plus its id, so
    /// a higher id is a newer mail. The text holds a literal backslash and n, which the screen
    /// turns into a line break. An attachment type of 0 gives a mail with no attachment.
    /// </summary>
    static MailData Mail(uint nId, string strTitle, int nAttachmentType, int nCount)
    {
        MailData kMail = new MailData();
        kMail.iMailID = nId;
        kMail.strMailGUID = "mail-" + nId;
        kMail.strFromName = "Officer";
        kMail.strTitle = strTitle;
        kMail.strText = "Line one\\nLine two";
        kMail.ulSendTime = 1000 + nId;
        if (nAttachmentType != 0)
        {
            OneAttachment kAttachment = new OneAttachment();
            kAttachment.iType = nAttachmentType;
            kAttachment.iCount = nCount;
            kMail.attachments.Add(kAttachment);
        }
        return kMail;
    }

    void Send(params MailData[] kMails)
    {
        MailDataList kList = new MailDataList();
        kList.mail.AddRange(kMails);
        // Read before the push, so the wait below compares against the state from before the list
        // was handled.
        int nDirty = Singleton<SYSMailSystem>.Instance().GetDirty();
        m_kRun.Server.Push((int)ProtocolType.SC_MAIL_BASE_INFO, kList);
        Assert.True(m_kRun.RunUntil(delegate() { return Singleton<SYSMailSystem>.Instance().GetDirty() != nDirty; }));
    }

    /// <summary>
    /// The server takes mail away (public event 103: mail ids, and a GUID).
    /// </summary>
    void Remove(int[] kIds, string strGuid)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = (int)EGameEvent.GE_Mail_Remove;
        kEvent.intparam.AddRange(kIds);
        // The GUID is optional: with null only the ids are sent, and with an empty id array only
        // the GUID names the mail.
        if (strGuid != null)
        {
            kEvent.strparam.Add(strGuid);
        }
        int nDirty = Singleton<SYSMailSystem>.Instance().GetDirty();
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kEvent);
        Assert.True(m_kRun.RunUntil(delegate() { return Singleton<SYSMailSystem>.Instance().GetDirty() != nDirty; }));
    }

    void GiveMailScreen()
    {
        m_kAssets.Give<UIResIcon>("UI/UIResIcon_Prefab");
        // The callback adds a UIMailItem to the screen's row template and gives each attachment
        // button a collider and a Tex_icon child; the tests read that collider's enabled flag to
        // see whether a claim is still open.
        m_kAssets.Give<UIMail>("UI/UI_Mail_Prefab", delegate(UIMail kMail)
        {
            PanelAssets.Fill(kMail.m_kBtnMailItemBase.AddComponent<UIMailItem>());
            foreach (GameObject kAffix in kMail.m_kBtnMailAffix)
            {
                kAffix.AddComponent<BoxCollider>();
                new GameObject("Tex_icon").transform.parent = kAffix.transform;
            }
        });
    }

    static void Click(GameObject kButton)
    {
        // Calls the button's click handler directly, with no input event, just as a tap would
        // reach it.
        UIEventListener.Get(kButton).onClick(kButton);
    }

    [Fact]
    public void ReadingAMailAndClaimingItsAttachmentGoThroughTheServer()
    {
        m_kRun.Login();
        GiveMailScreen();
        Send(Mail(9001, "Supplies", (int)ERewardType.RT_Money, 500));

        // the main screen's mail button
        UIMail kScreen = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_MAIL).GetComponent<UIMail>();
        m_kRun.Frames(3);
        UIMailItem kRow = kScreen.m_kGirdBase.GetComponentInChildren<UIMailItem>();
        Assert.Equal("[FFFFFF]Supplies", kRow.m_kLabTitle.text);
        Assert.True(kRow.m_kTexNoRead.gameObject.activeSelf);

        // The count of read events before the click, so the index nRead picks the one the click
        // sends.
        int nRead = m_kRun.ReceivedCount((ProtocolType)GameEvent.Ok_Mail_ReadMail);
        Click(kRow.m_kClick);
        Assert.True(kScreen.m_kPanelDetail.activeSelf);
        Assert.Equal("Line one" + System.Environment.NewLine + "Line two", kScreen.m_kLabDetailText.text);
        Assert.True(m_kRun.RunUntil(delegate() { return Singleton<SYSMailSystem>.Instance().GetMail(9001).iReadFlag == 1; }));
        // The read request carries only the mail's id.
        Assert.Equal(new int[] { 9001 }, m_kRun.Received<GameEvent>((ProtocolType)GameEvent.Ok_Mail_ReadMail)[nRead].intparam.ToArray());
        // Once read, the title's colour tag changes from white to grey.
        Assert.Equal("[666666]Supplies", kRow.m_kLabTitle.text);

        GameObject kAffix = kScreen.m_kBtnMailAffix[0];
        Assert.True(kAffix.activeSelf && kAffix.GetComponent<Collider>().enabled);
        int nClaims = m_kRun.ReceivedCount(ProtocolType.CS_MAIL_GET_AFFIX);
        Click(kAffix);
        Assert.True(m_kRun.RunUntil(delegate() { return Singleton<SYSMailSystem>.Instance().GetMail(9001).iGainFlag == 1; }));
        // The claim request carries the mail id and the attachment's index in the mail, here 0.
        Assert.Equal(new int[] { 9001, 0 }, m_kRun.Received<GameEvent>(ProtocolType.CS_MAIL_GET_AFFIX)[nClaims].intparam.ToArray());
        m_kRun.Frames(2);
        Assert.False(kAffix.GetComponent<Collider>().enabled);
        Assert.True(kRow.m_kTexRead.gameObject.activeSelf);

        // The screen is closed before the mail is taken away.
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_MAIL);
        Remove(new int[] { 9001 }, null);
        Assert.Empty(Singleton<SYSMailSystem>.Instance().GetMails());
    }

    [Fact]
    public void MailTextComesFromTheServerOrWhollyFromItsTemplate()
    {
        m_kRun.Login();
        // Three mails with no server sender or text: one with no title on template 9101, one with
        // a title on the same template, one on template 9999, which the template table lacks.
        MailData kTemplate = Mail(9011, string.Empty, 0, 0);
        kTemplate.strFromName = string.Empty;
        kTemplate.strText = string.Empty;
        kTemplate.iFormIndex = 9101;
        MailData kTitleOnly = Mail(9012, "Orders", 0, 0);
        kTitleOnly.strFromName = string.Empty;
        kTitleOnly.strText = string.Empty;
        kTitleOnly.iFormIndex = 9101;
        MailData kNoTemplate = Mail(9013, string.Empty, 0, 0);
        kNoTemplate.strFromName = string.Empty;
        kNoTemplate.strText = string.Empty;
        kNoTemplate.iFormIndex = 9999;
        Send(kTemplate, kTitleOnly, kNoTemplate);
        SYSMailSystem kMail = Singleton<SYSMailSystem>.Instance();
        string strSender;
        string strTitle;
        string strText;

        // With every server field empty, all three strings come from template 9101.
        Assert.True(kMail.GetMailInfo(9011, out strSender, out strTitle, out strText));
        Assert.Equal(new string[] { "Quartermaster", "Welcome", "Your supplies are here." }, new string[] { strSender, strTitle, strText });
        // one field from the server: all three are the server's, the empty ones too
        Assert.True(kMail.GetMailInfo(9012, out strSender, out strTitle, out strText));
        Assert.Equal(new string[] { string.Empty, "Orders", string.Empty }, new string[] { strSender, strTitle, strText });
        // A missing template makes the lookup fail, as does an id the mailbox does not hold.
        Assert.False(kMail.GetMailInfo(9013, out strSender, out strTitle, out strText));
        Assert.False(kMail.GetMailInfo(9014, out strSender, out strTitle, out strText));

        // the template's attachments, as the activities list them
        List<ResData> kAttachments = kMail.GetMailAttachmentById(9101);
        Assert.Single(kAttachments);
        Assert.Equal((int)ERewardType.RT_Money, kAttachments[0].nType);
        Assert.Equal(500, kAttachments[0].nCount);
        // An unknown template gives an empty list, not null.
        Assert.Empty(kMail.GetMailAttachmentById(9999));

        Remove(new int[] { 9011, 9012, 9013 }, null);
    }

    [Fact]
    public void TheMailboxKeepsMailByIdUntilTheServerTakesItAway()
    {
        m_kRun.Login();
        SYSMailSystem kMail = Singleton<SYSMailSystem>.Instance();
        Send(Mail(9021, "First", 0, 0), Mail(9022, "Second", 0, 0), Mail(9023, "Third", 0, 0));
        // a list names mail by id: a known id is replaced, mail it leaves out stays
        Send(Mail(9021, "First again", 0, 0));
        Assert.Equal("First again", kMail.GetMail(9021).strTitle);
        // The second list named only 9021, yet all three mails are still held.
        Assert.Equal(3, kMail.GetMails().Count);

        // the detail of a mail replaces it and becomes the selection
        int nDetail = kMail.GetDetailDirty();
        m_kRun.Server.Push((int)ProtocolType.SC_MAIL_DETAIL_INFO, Mail(9022, "Second, in full", 0, 0));
        Assert.True(m_kRun.RunUntil(delegate() { return kMail.GetDetailDirty() != nDetail; }));
        // Same, not Equal: the selection is the very object stored under the id.
        Assert.Same(kMail.GetMail(9022), kMail.GetSelect());
        Assert.Equal("Second, in full", kMail.GetSelect().strTitle);

        // a claim answer without its flags changes nothing; a read of an unknown mail only redraws
        GameEvent kNoFlags = new GameEvent();
        kNoFlags.strparam.Add("mail-9021");
        // The claim answer is not waited for; the read answer pushed after it bumps the dirty
        // counter by exactly one, and the mail's flags stay at 0.
        m_kRun.Server.Push((int)ProtocolType.SC_MAIL_GET_AFFIX, kNoFlags);
        GameEvent kUnknown = new GameEvent();
        kUnknown.strparam.Add("mail-404");
        int nDirty = kMail.GetDirty();
        m_kRun.Server.Push((int)ProtocolType.SC_MAIL_READ, kUnknown);
        Assert.True(m_kRun.RunUntil(delegate() { return kMail.GetDirty() != nDirty; }));
        Assert.Equal(nDirty + 1, kMail.GetDirty());
        Assert.Equal(0, kMail.GetMail(9021).iGainFlag);
        Assert.Equal(0, kMail.GetMail(9021).iReadFlag + kMail.GetMail(9022).iReadFlag + kMail.GetMail(9023).iReadFlag);

        // taken away by id (unknown ids are passed over) and by GUID
        Remove(new int[] { 9021, 404 }, "mail-9023");
        // 9021 went by id, 9023 by GUID, and the unknown id 404 changed nothing.
        Assert.Equal(new int[] { 9022 }, new List<int>(kMail.GetMails().Keys).ToArray());
        Remove(new int[0], "mail-9022");
        Assert.Empty(kMail.GetMails());
        // Clears the selection the detail set, so it does not reach the next test.
        kMail.SetSelect(null);
    }

    [Fact]
    public void TheListShowsNewestFirstAndWarnsWhenTheBoxFillsUp()
    {
        m_kRun.Login();
        GiveMailScreen();
        List<MailData> kMails = new List<MailData>();
        List<int> kIds = new List<int>();
        // 41 mails, ids 9100 to 9140.
        for (uint i = 0; i < 41; i++)
        {
            kMails.Add(Mail(9100 + i, "Mail " + i, 0, 0));
            kIds.Add((int)(9100 + i));
        }
        Send(kMails.ToArray());

        UIMail kScreen = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_MAIL).GetComponent<UIMail>();
        m_kRun.Frames(3);
        UIMailItem[] kRows = kScreen.m_kGirdBase.GetComponentsInChildren<UIMailItem>();
        Assert.Equal(41, kRows.Length);
        // Rows are ordered by send time, newest first, so the highest id is the top row.
        Assert.Equal("[FFFFFF]Mail 40", kRows[0].m_kLabTitle.text);
        Assert.Equal("[FFFFFF]Mail 0", kRows[40].m_kLabTitle.text);
        // The count label reads 41 against a capacity of 60, and at 41 the will-be-full warning is
        // already shown.
        Assert.Equal(string.Format(ConstString.UI_Mail_Count, "41", 60), kScreen.m_kLabCount.text);
        Assert.True(kScreen.m_kLabMailFull.gameObject.activeSelf);
        Assert.Equal(ConstString.UI_Mail_WillFull, kScreen.m_kLabMailFull.text);

        kMails.Clear();
        // Nineteen more bring the box to 60 of 60, which shows the full warning instead.
        for (uint i = 41; i < 60; i++)
        {
            kMails.Add(Mail(9100 + i, "Mail " + i, 0, 0));
            kIds.Add((int)(9100 + i));
        }
        Send(kMails.ToArray());
        m_kRun.Frames(2);
        Assert.Equal(ConstString.UI_Mail_Full, kScreen.m_kLabMailFull.text);

        // kIds holds all 60 ids, so the box is emptied and the warning hidden.
        Remove(kIds.ToArray(), null);
        m_kRun.Frames(2);
        Assert.False(kScreen.m_kLabMailFull.gameObject.activeSelf);
        Assert.Equal(string.Format(ConstString.UI_Mail_Count, 0, 60), kScreen.m_kLabCount.text);
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_MAIL);
    }

    [Fact]
    public void AClaimGoesByTheAttachmentsPlaceAndIsNotRepeatedWithinFiveSeconds()
    {
        m_kRun.Login();
        GiveMailScreen();
        // Built without an attachment, then given two: an empty one at index 0 and money at index
        // 1.
        MailData kMail = Mail(9002, "Two parcels", 0, 0);
        OneAttachment kEmpty = new OneAttachment();
        OneAttachment kMoney = new OneAttachment();
        kMoney.iType = (int)ERewardType.RT_Money;
        kMoney.iCount = 100;
        kMail.attachments.Add(kEmpty);
        kMail.attachments.Add(kMoney);
        kMail.iReadFlag = 1;
        Send(kMail);

        UIMail kScreen = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_MAIL).GetComponent<UIMail>();
        m_kRun.Frames(3);
        Click(kScreen.m_kGirdBase.GetComponentInChildren<UIMailItem>().m_kClick);
        // the empty attachment takes no button
        Assert.True(kScreen.m_kBtnMailAffix[0].activeSelf);
        // The empty attachment gets no button, so the first button stands for the money.
        Assert.False(kScreen.m_kBtnMailAffix[1].activeSelf);

        int nClaims = m_kRun.ReceivedCount(ProtocolType.CS_MAIL_GET_AFFIX);
        Click(kScreen.m_kBtnMailAffix[0]);
        // The second click right after the first sends no second request; five frames later the
        // count is still one higher.
        Click(kScreen.m_kBtnMailAffix[0]);
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_MAIL_GET_AFFIX) > nClaims; }));
        m_kRun.Frames(5);
        Assert.Equal(nClaims + 1, m_kRun.ReceivedCount(ProtocolType.CS_MAIL_GET_AFFIX));
        // The claim names the attachment by its place in the mail's list, 1, not by the button it
        // was shown on, 0.
        Assert.Equal(new int[] { 9002, 1 }, m_kRun.Received<GameEvent>(ProtocolType.CS_MAIL_GET_AFFIX)[nClaims].intparam.ToArray());

        float fClicked = Time.time;
        // Only after more than five seconds of game time does the same button send a claim again.
        Assert.True(m_kRun.RunUntil(delegate() { return Time.time - fClicked > 5.0f; }));
        Click(kScreen.m_kBtnMailAffix[0]);
        Assert.True(m_kRun.RunUntil(delegate() { return m_kRun.ReceivedCount(ProtocolType.CS_MAIL_GET_AFFIX) == nClaims + 2; }));

        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_MAIL);
        Remove(new int[] { 9002 }, null);
    }
}
