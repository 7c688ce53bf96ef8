/*
 * Loads the localized string table into m_allStrings and exposes a few entries as properties that
 * pass their own name to Lan. InitialiseLocalText reads the table synchronously from Resources.
 * The Initialise coroutine loads it as an external asset through AssetLoader and waits until it is
 * loaded. It then fills the same dictionary, sets Initialized, calls UTF8String.Initialise and
 * unloads the asset. Both follow one sequence: detect whether the text is masked, unmask it, split
 * it into lines and read key and value columns from each row after the first three.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Text;

public static partial class ConstString
{
    /// <summary>
    /// Each property calls Lan with its own name on every read rather than caching the result.
    /// </summary>
    public static string UI_ResPro_HuangBang
    {
        get
        {
            return Lan("UI_ResPro_HuangBang");
        }
    }

    public static string UI_SystemNotice08
    {
        get
        {
            return Lan("UI_SystemNotice08");
        }
    }
    
    public static string UI_TopTeam_ChampionGoTips
    {
        get
        {
            return Lan("UI_TopTeam_ChampionGoTips");
        }
    }

    public static string UI_TopTeam_ChampionServer
    {
        get
        {
            return Lan("UI_TopTeam_ChampionServer");
        }
    }

    public static string UI_TopTeam_ChampionPower
    {
        get
        {
            return Lan("UI_TopTeam_ChampionPower");
        }
    }

    public static string UI_TopTeam_ChampionDeclaration
    {
        get
        {
            return Lan("UI_TopTeam_ChampionDeclaration");
        }
    }

    public static string UI_TopTeam_ChampionGo
    {
        get
        {
            return Lan("UI_TopTeam_ChampionGo");
        }
    }

    public static string UI_TopTeam_BattleResultGetting
    {
        get
        {
            return Lan("UI_TopTeam_BattleResultGetting");
        }
    }

    public static string UI_TopTeam_BattleResultGettingTip
    {
        get
        {
            return Lan("UI_TopTeam_BattleResultGettingTip");
        }
    }

    public static string UI_TopTeam_BattleResultGetFailed
    {
        get
        {
            return Lan("UI_TopTeam_BattleResultGetFailed");
        }
    }

    public static string UI_TopTeam_BattleResultGetFailedTip
    {
        get
        {
            return Lan("UI_TopTeam_BattleResultGetFailedTip");
        }
    }

    public static string UI_TopTeam_Session1
    {
        get
        {
            return Lan("UI_TopTeam_Session1");
        }
    }

    public static string UI_TopTeam_Session2
    {
        get
        {
            return Lan("UI_TopTeam_Session2");
        }
    }

    public static string UI_TopTeam_Session3
    {
        get
        {
            return Lan("UI_TopTeam_Session3");
        }
    }

    public static string UI_TopTeam_PlayerInfo
    {
        get
        {
            return Lan("UI_TopTeam_PlayerInfo");
        }
    }

    public static string UI_CancleChallenge_Title
    {
        get
        {
            return Lan("UI_CancleChallenge_Title");
        }
    }

    public static void InitialiseLocalText()
    {
        TextAsset file = (TextAsset)Resources.Load("UTF8String/LocalUTF8Strings");
        if (file == null)
        {
            Debug.LogError("Load InitialiseLocalText Error");
            return;
        }
        string text = file.text;
        // The text counts as plain only if the marker key appears in its first tenth. For a
        // 5000-character file that is the first 500 characters, and a file under 10 characters
        // yields an empty prefix, so it is always treated as masked.
        var bEncode = text.Substring(0, text.Length / 10).IndexOf("ActivityGoldCardPercentDescFormat") == -1;
        if (bEncode)
        {
            char[] chars = file.text.ToCharArray();
            for (var j = 0; j < chars.Length; j++)
            {
                if (chars[j] == 255 || chars[j] == 0)
                    continue;
                // Each character has its low eight bits inverted by XOR with 255, which a second
                // pass would undo; characters equal to 0 or 255 are left as they are.
                chars[j] = (char)(chars[j] ^ 255);
            }
            var myString = new string(chars);
            text = myString;
        }
        // Re-encoding into a UTF-8 memory stream lets StreamReader split lines on any of the
        // standard line endings.
        var byteArray = Encoding.UTF8.GetBytes(text);
        var stream = new MemoryStream(byteArray);
        StreamReader sr = null;
        try
        {
            sr = new StreamReader(stream, Encoding.UTF8);
            List<string> vstrLine = new List<string>();
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                vstrLine.Add(line);
            }
            sr.Close();
            sr.Dispose();
            // Clearing first makes a reload replace the table rather than merge into it.
            m_allStrings.Clear();
            // The first three lines are skipped as header rows. Column 1 is the key, trimmed, and
            // column 2 the value, kept untrimmed. Rows with an empty key or value are ignored, and
            // for a repeated key the first value stays and the repeat is logged.
            for (int i = 3; i < vstrLine.Count; i++)
            {
                string[] strArray = CSVReader.SplitCsvLine(vstrLine[i]);
                if (strArray[1].Length > 0 && strArray[2].Length > 0)
                {
                    if (m_allStrings.ContainsKey(strArray[1].Trim()))
                    {
                        Debug.LogError("Utf8 strings duplicated key:" + strArray[1]);
                    }
                    else
                        m_allStrings[strArray[1].Trim()] = strArray[2];
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(string.Format("{0} load Local failed", ASSET_PATH_NAME));
            Debug.LogError(ex.Message);
            sr.Close();
            sr.Dispose();
        }
    }


    public static System.Collections.IEnumerator Initialise()
    {
        // An asset left from an earlier call is reused; a null from TryLoadExternalAsset ends the
        // coroutine after logging.
        if (_asset == null)
        {
            _asset = Singleton<AssetLoader>.Instance().TryLoadExternalAsset(ASSET_PATH_NAME);
        }

        if (_asset == null)
        {
            Debug.LogError(string.Format("fail to load ExteranlAsset {0}", ASSET_PATH_NAME));
            yield break;
        }
        // Checks once per frame, and keeps waiting for as long as the asset reports not loaded.
        while (!_asset.IsLoaded)
        {
            yield return null;
        }
        {
            TextAsset file = _asset.Asset as TextAsset;
            if (file == null)
            {
                Debug.LogError(string.Format("textAsset is null while initialising {0}", ASSET_PATH_NAME));
            }
            else
            {
                string text = file.text;
                var bEncode = text.Substring(0, text.Length/10).IndexOf("ActivityGoldCardPercentDescFormat") == -1;
                if (bEncode)
                {
                    char[] chars = file.text.ToCharArray();
                    for (var j = 0; j < chars.Length; j++)
                    {
                        if (chars[j] == 255 || chars[j] == 0)
                            continue;
                        chars[j] = (char)(chars[j] ^ 255);
                    }
                    var myString = new string(chars);
                    text = myString;
                }
                var byteArray = Encoding.UTF8.GetBytes(text);
                var stream = new MemoryStream(byteArray);
                StreamReader sr = null;
                try
                {
                    sr = new StreamReader(stream, Encoding.UTF8);

                    List<string> vstrLine = new List<string>();
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        vstrLine.Add(line);
                    }
                    sr.Close();
					sr.Dispose();
                    m_allStrings.Clear();
                    for (int i = 3; i < vstrLine.Count; i++)
                    {
                        string[] strArray = CSVReader.SplitCsvLine(vstrLine[i]);
                        if (strArray[1].Length > 0 && strArray[2].Length > 0)
                        {
                            if (m_allStrings.ContainsKey(strArray[1].Trim()))
                            {
                                Debug.LogError("Utf8 strings duplicated key:" + strArray[1]);
                            }
                            else
                            m_allStrings[strArray[1].Trim()] = strArray[2];
                        }
                    }
                    // Initialized is set only after the dictionary is filled without an exception,
                    // and UTF8String.Initialise runs after it.
                    Initialized = true;
                    UTF8String.Initialise();
                }
                catch (System.Exception ex)
                {
                    Debug.LogError(string.Format("{0} load failed", ASSET_PATH_NAME));
                    Debug.LogError(ex.Message);
                    sr.Close();
					sr.Dispose();
                }
                finally
                {
                    // The asset is unloaded and the field reset whether parsing succeeded or
                    // threw, so the next Initialise call loads it afresh.
                    _asset.Unload();
                    _asset = null;
                }
            }
        }
    }


    public static string TransferEscapeCharater(string content)
    {
        // Replacements run only when a backslash is present. Each two-character sequence such as
        // backslash-n becomes the matching control character, so a, backslash-n, b turns into a, a
        // newline and b.
        int nSlashPos = content.IndexOf('\\');
        if (nSlashPos >= 0)
        {
            content = content.Replace("\\n", "\n");
            content = content.Replace("\\r", "\r");
            content = content.Replace("\\t", "\t");
            content = content.Replace("\\v", "\v");
        }
        return content;
    }
}

internal class m_kPanelTip
{
}
