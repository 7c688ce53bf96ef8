/*
 * Loads INI-style text assets from the external asset cache and stores their entries as ordered
 * key/value lists grouped by section. Load only queues an AssetResource. Update must then be
 * called repeatedly; it parses each queued asset once loading has finished and removes it from the
 * queue. Entries are written through Set and read through Get or GetIntValue.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using UnityEngine;

public class UT_IniConfigSystem : Singleton<UT_IniConfigSystem>
{
    public class IniConfigData
    {
        public string m_strKey = string.Empty;
        public string m_strValue = string.Empty;
    };
    
    public class IniConfigList
    {
        public List<IniConfigData> m_kList = new List<IniConfigData>();
    };
	
	/// <summary>
	/// Keyed by section name; each list keeps entries in insertion order and may hold the same key
	/// more than once.
	/// </summary>
	public Dictionary<string, IniConfigList> m_kItems = new Dictionary<string, IniConfigList>();

    public List<AssetResource> m_kLoadList = new List<AssetResource>();

    public UT_IniConfigSystem() { }
	public UT_IniConfigSystem(string file) { Load(file); }
	
	public bool Set(string section, string key, string val)
	{
		// An empty section or key is rejected, so lines that appear before any [section] header
		// arrive here with an empty section and are dropped.
		if(key == string.Empty || section == string.Empty)
		{
			return false;
		}
		
        IniConfigList list;
		bool bAdd = false;
        if (!m_kItems.TryGetValue(section, out list))
		{
            list = new IniConfigList();
			bAdd = true;
		}
		
        IniConfigData item = new IniConfigData();
        item.m_strKey = key;
        item.m_strValue = val;
		
        // Appends without looking for an existing key. A second Set of the same key adds an entry
        // that Get never returns, because Get stops at the first match.
        list.m_kList.Add(item);
        if (bAdd)
        {
            m_kItems.Add(section, list);
        }
        Debug.Log(string.Format("Ini Config Set Info section[{0}] key[{1}] val[{2}]", section, key, val));
        
		return true;
	}

    public int GetIntValue(string section, string key, int defaultValue)
    {
        string str;
        // Reads through the singleton instance rather than this object. int.Parse throws a
        // FormatException for a value such as 1.5.
        if (Singleton<UT_IniConfigSystem>.Instance().Get(section, key, out str))
        {
            return int.Parse(str);
        }
        return defaultValue;
    }
	
	public bool Get(string section, string key, out string val)
	{
		val = string.Empty;
		
		if(key == string.Empty || section == string.Empty)
		{
			return false;
		}
		
        IniConfigList kList;
        if (!m_kItems.TryGetValue(section, out kList))
		{
			return false;
		}
		
        for (int i = 0; i < kList.m_kList.Count; i++)
		{
            if (kList.m_kList[i].m_strKey == key)
			{
                val = kList.m_kList[i].m_strValue;
				return true;
			}
		}
        return false;
	}
	
	/// <summary>
	/// 加载Ini文件
	/// </summary>
	/// <param name="file"></param>
	public void Load(string file)
	{
        string strFilePath = file;
        strFilePath = Singleton<UabManager>.Instance().GetCachedUabsPath(file);
        AssetResource TextAssetRes = Singleton<AssetLoader>.Instance().TryLoadExternalAsset(strFilePath);
        if (TextAssetRes == null)
        {
            return;
        }
        m_kLoadList.Add(TextAssetRes);
    }

    public void Update()
    {
        if (m_kLoadList.Count <= 0)
        {
            return;
        }
        for (var i = 0; i < m_kLoadList.Count; i++)
        {
            var TextAssetRes = m_kLoadList[i];
            // Assets that are still loading, have failed, or loaded with a null asset stay queued
            // and are checked again on the next call.
            if (TextAssetRes.IsLoading || !TextAssetRes.IsLoaded)
            {
                continue;
            }
            
            if (TextAssetRes.Asset == null)
            {
                continue;
            }
            Debug.Log("Load IniConfig Begin" + TextAssetRes.PathName);
            try
            {
                TextAsset textAsset = TextAssetRes.Asset as TextAsset;
                // ASCII encoding turns any non-ASCII character into '?'.
                Byte[] bytes = Encoding.ASCII.GetBytes(textAsset.text);
                MemoryStream memoryStream = new MemoryStream(bytes);
                StreamReader streamReader = new StreamReader(memoryStream, Encoding.ASCII);

                string strLine = string.Empty;
                string strSection = string.Empty;
                while ((strLine = streamReader.ReadLine()) != null)
                {
                    string strKey = string.Empty;
                    string strValue = string.Empty;

                    //[section]
                    MatchCollection matches = Regex.Matches(strLine, @"(?<=^\[)\w+(?=\]$)", RegexOptions.IgnoreCase);
                    // A header must be a whole line of word characters in brackets, such as
                    // [Video]; "[my section]" or a line with trailing spaces is not treated as a
                    // header.
                    if (matches.Count == 1)
                    {
                        Match match = matches[0];
                        strSection = match.Value;
                        continue;
                    }
                    //key = value
                    matches = Regex.Matches(strLine, @"(?<Key>^\w+)=(?<Value>\S+)", RegexOptions.IgnoreCase);
                    // The key must be word characters at the start of the line followed directly
                    // by '=', and the value is the first run of non-space characters. So width=800
                    // matches, width = 800 does not, and a=b c stores only b.
                    if (matches.Count == 1)
                    {
                        Match match = matches[0];
                        int groupsCount = match.Groups.Count;
                        if (groupsCount < 3)
                        {
                            continue;
                        }
                        strKey = match.Groups["Key"].Value;
                        strValue = match.Groups["Value"].Value;

                        Set(strSection, strKey, strValue);
                    }
                }
                streamReader.Close();
                Debug.Log("Load IniConfig End" + TextAssetRes.PathName);
            }
            catch (IOException ex)
            {
                Debug.LogWarning(ex);
            }
            // The asset is removed even after an IOException is caught, so a failed parse is not
            // retried.
            m_kLoadList.Remove(TextAssetRes);
        }
    }
}
