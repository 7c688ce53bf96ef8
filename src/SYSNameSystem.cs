/*
 * Builds three random-name pools (surnames, male given names and female given names) from the
 * CSVName rows, and composes a random name from them. Instance() creates the single object lazily
 * and fills the pools through Init on first use. GetRandomName adds a surname unless the SDK
 * language is Japanese or Korean, then appends a given name chosen by character type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SYSNameSystem
{
    #region Function
    private static SYSNameSystem ms_kInstance = null;
    public static SYSNameSystem Instance()
    {
        if(ms_kInstance == null)
        {
            ms_kInstance = new SYSNameSystem();
            // Init runs only here, once, when the instance is first created, so the pools are
            // filled once per process.
            ms_kInstance.Init();
        }
        return ms_kInstance;
    }

    public void Init()
    {
        Dictionary<int, CSVName.Item> kCSVName = CSVName.Instance().m_kItems;
        if (kCSVName == null)
            return;

        foreach (var keyPair in kCSVName)
        {
            CSVName.Item kItem = keyPair.Value;
            if (kItem == null)
                continue;

            // One row may feed one, two or all three pools; columns equal to the empty string are
            // skipped.
            if (kItem.strSurname != string.Empty)
                m_kSurnameList.Add(kItem.strSurname);

            if (kItem.strManName != string.Empty)
                m_kManNameList.Add(kItem.strManName);

            if (kItem.strFemaleName != string.Empty)
                m_kFemaleNameList.Add(kItem.strFemaleName);
        }
    }

    //随机获取姓名
    public string GetRandomName(int iCharType)
    {
        string strName = string.Empty;

        int iRandom = 0;

        //Set 1th name by different Language
        switch (Singleton<SdkInterface>.Instance().Data.Language)
        {
            // Japanese and Korean names get no surname; every other language starts with a random
            // surname.
            case RegionLanguage.Japanese:
            case RegionLanguage.Korean:
                break;
            default:
                // The integer Random.Range excludes its maximum, so the index falls in 0 to Count
                // minus one.
                iRandom = UnityEngine.Random.Range(0, m_kSurnameList.Count);
                strName += m_kSurnameList[iRandom];
                break;
        }

        //Set 2nd name
        if (iCharType <= 2)
        {
            iRandom = UnityEngine.Random.Range(0, m_kManNameList.Count);
            strName += m_kManNameList[iRandom];
        }
        else
        {
            iRandom = UnityEngine.Random.Range(0, m_kFemaleNameList.Count);
            strName += m_kFemaleNameList[iRandom];
        }

        return strName;
    }
    #endregion

    #region Data
    /// <summary>
    /// 随机姓名库
    /// </summary>
    public List<string> m_kSurnameList = new List<string>();
    public List<string> m_kManNameList = new List<string>();
    public List<string> m_kFemaleNameList = new List<string>();
    #endregion
}
