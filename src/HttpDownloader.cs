/*
 * Runs HTTP requests as Unity coroutines over the WWW class, trying each request up to TRY_TIMES
 * times. GetBattleData fetches a battle record, deserializes it and reports the outcome to a Lua
 * script. RequestForm and Request post data and hand the response text to a Lua callback. Download
 * and LoadOrDownload keep their request in the shared _www field, so the caller yields on one of
 * them, then reads the result through IsDone, Progress and the GetDataAs methods, and calls
 * Dispose last. Starting another download on the same instance disposes the previous result.
 */
using System;
using System.Collections;
using System.IO;
using LuaInterface;
using sanguoprotocol;
using UnityEngine;

class HttpDownloader : IDisposable
{
    /// <summary>
    /// Number of attempts per request; a retry happens only when the yielded WWW still reports not
    /// done.
    /// </summary>
    private const int TRY_TIMES = 2;

    private WWW _www;

    /// <summary>
    /// True only when a download has finished with a null error; the GetDataAs methods return
    /// nothing until then.
    /// </summary>
    public bool IsDone { get { return _www != null && _www.error == null && _www.isDone; } }
    public float Progress { get { return _www == null ? 0 : _www.progress; } }

    /// <summary>
    /// Posts the battle id with the record-fetch method name, deserializes the reply as BattleData
    /// and starts playback through the battle system; the Lua SetFightingStatus gets true on
    /// success and false when deserialization yields null.
    /// </summary>
    public IEnumerator GetBattleData(string battleid)
    {
        // The Lua script must register first because SetFightingStatus is how the result is
        // reported; if registration fails, no request is sent.
        ScriptAdapter self = ScriptMgr.Instance().RegisterFile("Lua/", "SYSTopCompetitor.lua");
        if (self == null)
        {
            Debug.LogError("Fail to bootstrap!");

            yield break;
        }

        float time = Time.time;

        WWWForm form = new WWWForm();
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETBRECORD)); 
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Battleid), battleid); 
        
        WWW www = new WWW(SdkInterface.Instance().Data.GBattleRecordUrl, form);
        yield return www;

        // If the request is still running more than one second after the start time, the fighting
        // flag and defeated-enemy name are cleared and the coroutine ends without calling Lua.
        while (!www.isDone)
        {
            if (Time.time - time > 1f)
            {
                SYSGuildAndGlobleInterface.Instance().m_bFighting = false;
                SYSGuildAndGlobleInterface.Instance().m_sDefeatEnemy = string.Empty;

                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        MemoryStream kSteam = new MemoryStream(www.bytes);
        BattleData battledata = NetReciever.m_kSerializer.Deserialize(kSteam, null, typeof(BattleData)) as BattleData;
        if (battledata == null)
        {
            self.CallMethod("SetFightingStatus", new object[] { false });
            yield break;
        }

        SYSBattleSystem.Instance().WatchRecord(battledata);
        self.CallMethod("SetFightingStatus", new object[] { true });
    }

    /// <summary>
    /// Adds every key and value of the Lua table as text form fields via ToString, loads the
    /// UI_BAFFLE prefab while waiting, and on completion destroys it and calls the Lua function
    /// with self and the response text.
    /// </summary>
    public IEnumerator RequestForm(string url, LuaTable formDic, LuaTable self, LuaFunction function)
    {
        float time = Time.time;
        WWWForm form = new WWWForm();
        foreach (System.Collections.DictionaryEntry member in formDic)
        {
            form.AddField(member.Key.ToString(), member.Value.ToString());
        }
        GameObject kGo = ResourceMgr.LoadUIResources("UI/UI_BAFFLE_Prefab");

        WWW www = null;
        for (int i = 0; i < TRY_TIMES; i++)
        {
            // Each retry disposes the previous WWW before building a new one from the same form.
            if (www != null)
            {
                www.Dispose();
            }
            www = new WWW(url, form);
            yield return www;
            if (www.isDone)
            {
                break;
            }
        }
        // If no attempt finished, the loaded UI object stays in place and the callback is not
        // called.
        if (www.isDone)
        {
            UnityEngine.Object.Destroy(kGo);
            function.Call(self, www.text);
        }
    }

    /// <summary>
    /// Same flow as RequestForm but the body is the UTF-8 bytes of postString; an error is logged,
    /// yet the callback still runs with the response text whenever the request is done.
    /// </summary>
    public IEnumerator Request(string url, string postString, LuaTable self, LuaFunction function)
    {
        Debug.Log("Http request entry :" + url);
        float time = Time.time;
        byte[] postData = System.Text.Encoding.UTF8.GetBytes(postString);
        GameObject kGo = ResourceMgr.LoadUIResources("UI/UI_BAFFLE_Prefab");

        WWW www = null;
        for (int i = 0; i < TRY_TIMES; i++)
        {
            if (www != null)
            {
                www.Dispose();
            }
            www = new WWW(url, postData);
            yield return www;
            if (www.isDone)
            {
                break;
            }
        }
        if (www.error != null)
        {
            Debug.LogError("Http request error 2:" + url + "|" + www.error);
        }
        if (www.isDone)
        {
            UnityEngine.Object.Destroy(kGo);
            function.Call(self, www.text);
        }
    }

    /// <summary>
    /// With useTimestamp, a ?V= query from _GetWwwDownloadTimestamp is appended to the url. Errors,
    /// and a done request whose progress is below 1, are only logged; a request that never reports
    /// done is disposed and _www set to null, so IsDone stays false.
    /// </summary>
    public IEnumerator Download(string url, bool useTimestamp = true)
    {
        if (Game.Instance().PrintLogInBegining)
        {
            Debug.Log(string.Format("start download {0}: {1}", url, Platform.GetSystemTime()));
        }

        for (int i = 0; i < TRY_TIMES; i++)
        {
            if (_www != null)
            {
                _www.Dispose();
            }

            if (useTimestamp)
                url += _GetWwwDownloadTimestamp();


            _www = new WWW(url);
            yield return _www;

			
            if (!String.IsNullOrEmpty(_www.error))
			{
                Debug.LogWarning(string.Format("error: {0} while downloading {1}", _www.error, url));
			}
			
            if (_www.isDone && _www.progress != 1)
            {
                Debug.Log(string.Format("isDone is true, but progress is {0} while downloading {1}", _www.progress, url));
            }
			
            if (_www.isDone)
			{
                break;
			}
        }


        if (!_www.isDone)
        {
			Debug.LogError("从 " + _www.url + " 下载失败！");
			_www.Dispose();
            _www = null;
        }

        if (Game.Instance().PrintLogInBegining)
        {
            Debug.Log(string.Format("{0} end download {1}:{2}", Platform.GetSystemTime(), url, _www == null ? null : _www.error));
        }
    }

    /// <summary>
    /// Posting variant of Download: the timestamp query is always appended, postData is sent as the
    /// body, and failure handling matches the other overload.
    /// </summary>
    public IEnumerator Download(string url, byte[] postData)
    {
        if (Game.Instance().PrintLogInBegining)
        {
            Debug.Log(string.Format("start download {0}: {1}", url, Platform.GetSystemTime()));
        }

        for (int i = 0; i < TRY_TIMES; i++)
        {
            if (_www != null)
            {
                _www.Dispose();
            }
            _www = new WWW(url + _GetWwwDownloadTimestamp(), postData);
            yield return _www;
            if (_www.isDone)
            {
                break;
            }
        }
        if (!_www.isDone)
        {
            Debug.LogError("从 " + _www.url + " 下载失败！");
            _www.Dispose();
            _www = null;
        }

        if (Game.Instance().PrintLogInBegining)
        {
            Debug.Log(string.Format("{0} end download {1}:{2}", Platform.GetSystemTime(), url, _www == null ? null : _www.error));
        }
    }
    /// <summary>
    /// Returns ?V= followed by the seconds since the Unix epoch in UTC, rounded to a whole number
    /// by Convert.ToInt32.
    /// </summary>
    private string _GetWwwDownloadTimestamp()
    {
        TimeSpan ts = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
        int networkTime = Convert.ToInt32(ts.TotalSeconds);
        return "?V=" + networkTime;
    }
    /// <summary>
    /// Uses Unity's versioned cache, so a url already stored with this version loads locally
    /// instead of downloading. Unlike Download, a request that is not done is neither disposed nor
    /// cleared, and non-empty errors are logged per attempt.
    /// </summary>
    public IEnumerator LoadOrDownload(string url, int version)
    {
        if (Game.Instance().PrintLogInBegining)
        {
            Debug.Log(string.Format("start download {0}: {1}", url, Platform.GetSystemTime()));
        }

        for (int i = 0; i < TRY_TIMES; i++)
        {
            if (_www != null)
            {
                _www.Dispose();
            }
            _www = WWW.LoadFromCacheOrDownload(url, version);
            yield return _www;
            if (_www != null && _www.error != null && _www.error.Length > 0)
            {
                Debug.LogWarning(string.Format("{0}: {1}", url, _www.error));
            }
            if (_www.isDone)
            {
                break;
            }
        }

        if (Game.Instance().PrintLogInBegining)
        {
            Debug.Log(string.Format("{0} end download {1}:{2}", Platform.GetSystemTime(), url, _www.error));
        }
    }

    public AssetBundle GetDataAsAssetBundle()
    {
        if (!IsDone)
        {
            return null;
        }
        return _www.assetBundle;
    }

    public byte[] GetDataAsBytes()
    {
        if (!IsDone)
        {
            return null;
        }
        return _www.bytes;
    }

    /// <summary>
    /// Returns an empty string rather than null when not done, unlike the byte and bundle getters.
    /// </summary>
    public string GetDataAsText()
    {
        if (!IsDone)
        {
            return string.Empty;
        }
        return _www.text;
    }

    /// <summary>
    /// Releases only the WWW held in _www by Download or LoadOrDownload; the requests in
    /// GetBattleData, Request and RequestForm are local to those coroutines.
    /// </summary>
    public void Dispose()
    {
        if (_www != null)
        {
            _www.Dispose();
        }
    }
}
