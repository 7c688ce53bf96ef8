using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// A list of resource packages (UAB) with their versions: the server's copy is downloaded from the
/// channel's asset bundle address, the local copy is kept as a file. One line a package:
/// name,version,size,md5,srcmd5,priority,downloaded; the packages cached ahead of use follow a
/// line "#cache".
/// </summary>
public class UabInfoList
{
    public static bool UAB_ENABLED = true;

    const string CACHE_SECTION = "#cache";

    UabInfoListType m_eType = UabInfoListType.Critical;

    /// <summary>
    /// The device's file of this list, once read from it.
    /// </summary>
    string m_strLocalPath = null;

    public Dictionary<string, UabVersionInfo> UABs { get; private set; }

    public Dictionary<string, UabVersionInfo> UABCaches { get; private set; }

    public bool IsLoading { get; private set; }

    public bool IsLoaded { get; private set; }

    public UabInfoList()
    {
        UABs = new Dictionary<string, UabVersionInfo>();
        UABCaches = new Dictionary<string, UabVersionInfo>();
    }

    /// <summary>
    /// Starts downloading the server's list of that file name.
    /// </summary>
    public UabInfoList(string strFileName) : this()
    {
        int nIndex = System.Array.IndexOf(UabManager.UAB_LIST_FILENAMES, strFileName);
        if (nIndex >= 0)
        {
            m_eType = (UabInfoListType)nIndex;
        }
        IsLoading = true;
        Game.Instance().StartCoroutine(_Download(Singleton<SdkInterface>.Instance().Data.AssetBundlesUrl + strFileName));
    }

    public void Init(UabInfoListType eType)
    {
        m_eType = eType;
    }

    IEnumerator _Download(string strUrl)
    {
        WWW www = new WWW(strUrl);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Parse(www.text);
            IsLoaded = true;
        }
        else
        {
            Debug.LogWarning(string.Format("UAB list {0}: {1}", strUrl, www.error));
        }
        IsLoading = false;
    }

    public void LoadFromLocal(string strPath)
    {
        m_strLocalPath = strPath;
        if (!File.Exists(strPath))
        {
            return;
        }
        Parse(File.ReadAllText(strPath));
        IsLoaded = true;
    }

    public void Save(string strPath)
    {
        StringBuilder kText = new StringBuilder();
        foreach (KeyValuePair<string, UabVersionInfo> kPair in UABs)
        {
            kText.AppendLine(Format(kPair.Key, kPair.Value));
        }
        kText.AppendLine(CACHE_SECTION);
        foreach (KeyValuePair<string, UabVersionInfo> kPair in UABCaches)
        {
            kText.AppendLine(Format(kPair.Key, kPair.Value));
        }
        Directory.CreateDirectory(Path.GetDirectoryName(strPath));
        File.WriteAllText(strPath, kText.ToString());
    }

    /// <summary>
    /// A package fetched ahead is written to the device's list at once, so that a run that stops
    /// half way still knows on the next start what it already has (UabManager.GetDeferredCacheSize).
    /// </summary>
    public void AddCacheUAB(KeyValuePair<string, UabVersionInfo> kUab)
    {
        UABCaches[kUab.Key] = kUab.Value;
        if (m_strLocalPath != null)
        {
            Save(m_strLocalPath);
        }
    }

    void Parse(string strText)
    {
        Dictionary<string, UabVersionInfo> kTarget = UABs;
        foreach (string strRawLine in strText.Split('\n'))
        {
            string strLine = strRawLine.Trim();
            if (strLine.Length == 0)
            {
                continue;
            }
            if (strLine == CACHE_SECTION)
            {
                kTarget = UABCaches;
                continue;
            }
            string[] arrFields = strLine.Split(',');
            UabVersionInfo kInfo = new UabVersionInfo();
            kInfo.Version = arrFields.Length > 1 ? int.Parse(arrFields[1]) : 0;
            kInfo.Size = arrFields.Length > 2 ? long.Parse(arrFields[2]) : 0;
            kInfo.MD5 = arrFields.Length > 3 ? arrFields[3] : string.Empty;
            kInfo.SrcMD5 = arrFields.Length > 4 ? arrFields[4] : string.Empty;
            kInfo.Priority = arrFields.Length > 5 && arrFields[5].Length > 0 ? int.Parse(arrFields[5]) : DefaultPriority(arrFields[0]);
            kInfo.IsDownLoad = arrFields.Length > 6 ? int.Parse(arrFields[6]) : 1;
            kTarget[arrFields[0]] = kInfo;
        }
    }

    /// <summary>
    /// A package without a priority of its own takes its folder's (UabManager.UAB_SUB_DIRECTIES).
    /// </summary>
    int DefaultPriority(string strName)
    {
        foreach (UabManager.UabSubDirectoryInfo kDir in UabManager.UAB_SUB_DIRECTIES[(int)m_eType])
        {
            if (strName.StartsWith(kDir._path))
            {
                return kDir._priority;
            }
        }
        return 0;
    }

    static string Format(string strName, UabVersionInfo kInfo)
    {
        return string.Join(",", new string[] { strName, kInfo.Version.ToString(), kInfo.Size.ToString(), kInfo.MD5, kInfo.SrcMD5,
            kInfo.Priority.ToString(), kInfo.IsDownLoad.ToString() });
    }
}
