/*
 * Checks the game's start through the shared GameRun fixture: a second GameCreate leaves a single
 * Game; after login the tables, text, server list, login request, player and city scene are in
 * place, and the server list's character row shows the player's name and power title; and every
 * literal key passed to Lan in the source has a text row.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using sanguoprotocol;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class StartTests
{
    GameRun m_kRun;

    public StartTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    [Fact]
    public void GameCreateMakesOneGameOnly()
    {
        GameObject kSecond = new GameObject("GameCreate");
        kSecond.AddComponent<GameCreate>();
        // Three frames give the extra GameCreate time to run its own start-up before the count is
        // checked.
        m_kRun.Frames(3);

        Assert.Single(Object.FindObjectsOfType(typeof(Game)));
        Assert.Same(m_kRun.Scene.GetComponent<Game>(), Game.Instance());
        // The extra object is removed so later tests in the collection see only the fixture's
        // scene.
        Object.Destroy(kSecond);
    }

    [Fact]
    public void StartLoadsDataLogsInAndEntersTheCity()
    {
        m_kRun.Login();

        Assert.Equal(CsvManager.CSV_COUNT, CsvManager.PreloadedCSVs);
        Assert.True(ConstString.Initialized);
        Assert.Equal("Local", SYSServerSystem.Instance().GetServerNameByID(1));
        // The first login request the server received carries the account and server id the start
        // used.
        NCSLogin kLogin = m_kRun.Received<NCSLogin>(ProtocolType.N_CS_LOGIN)[0];
        Assert.Equal("localtest", kLogin.strAID);
        Assert.Equal(1, kLogin.serverid);
        Assert.Equal("Tester", PlayerData.Instance().GetPlayerName());
        Assert.Equal(ELevel.LVL_Town, Game.Instance().GetCurScene());

        // The server list's account tab, once the character list is in: the start's character
        // with the title of the start's power (1474: Captain).
        Assert.True(m_kRun.RunUntil(delegate() { return SYSServerSystem.Instance().GetServerCharDetailById("1") != null; }));
        // The filled row is set as the sample the list copies for each character.
        UIServerList kList = PanelAssets.Open<UIServerList>(delegate(UIServerList k)
        {
            UIServerCharDetailListItem kRow = PanelAssets.Child<UIServerCharDetailListItem>(k.gameObject, "CharDetail");
            PanelAssets.Fill(kRow);
            k.m_kCharDetailSample = kRow.gameObject;
        });
        kList.RefreshLoginServerUI();
        UIServerCharDetailListItem kChar = kList.m_kCharDetailGrid.GetComponentInChildren<UIServerCharDetailListItem>();
        Assert.Equal("Tester", kChar.m_kLabPlayerName.text);
        Assert.Equal("Captain", kChar.m_kLabZhanli.text);
        Object.Destroy(kList.gameObject);
    }

    [Fact]
    public void EveryTextKeyTheCodeReadsHasARowInTheTextTable()
    {
        // The rows as the game's loader splits them (ConstString.Initialise), keyed by column 1.
        HashSet<string> kRows = new HashSet<string>();
        foreach (string strLine in File.ReadAllLines(Path.Combine(EngineHost.ResourcesPath, "Critical", "UTF8Strings.csv")))
        {
            string[] kCells = CSVReader.SplitCsvLine(strLine);
            // Lines with fewer than three cells or an empty text cell add no key, so a key whose
            // text is blank counts as missing.
            if (kCells.Length > 2 && kCells[2].Length > 0)
            {
                kRows.Add(kCells[1].Trim());
            }
        }
        // A sorted set deduplicates the keys and keeps the failure message in a stable order.
        SortedSet<string> kMissing = new SortedSet<string>();
        foreach (string strFile in Directory.GetFiles(Path.Combine(EngineHost.ResourcesPath, "..", "src"), "*.cs", SearchOption.AllDirectories))
        {
            // Only Lan calls with a string literal match, so keys built at run time are not
            // checked.
            foreach (Match kMatch in Regex.Matches(File.ReadAllText(strFile), "\\bLan\\s*\\(\\s*\"([^\"]+)\"\\s*\\)"))
            {
                if (!kRows.Contains(kMatch.Groups[1].Value))
                {
                    kMissing.Add(kMatch.Groups[1].Value);
                }
            }
        }
        Assert.True(kMissing.Count == 0, "no text for: " + string.Join(", ", kMissing));
    }
}
