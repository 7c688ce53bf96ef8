/*
 * Turns server broadcast events into display strings and queues them for a UI backstage that
 * persists across scenes. Init subscribes to dispatcher event 13 and loads the backstage prefab.
 * For each event, the first int selects a parse function registered by ID, which formats the text
 * from the remaining ints and the strings. Queued texts are read newest first: PopOneBroadcastText
 * peeks at the last entry and FinishOneText removes it, while Update forwards to the backstage's
 * OutUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

public class SYSBroadcastSystem : Singleton<SYSBroadcastSystem>
{
    const int MAX_COUNT = 60;
    public UIBroadcastBackstage m_kBackstage = null;

    List<string> kInfoList = new List<string>();

    public delegate bool BroadcastParseFunc(int nBroadcastID, List<string> strParam, List<int> intParam, out string strOutput);
    Dictionary<int, BroadcastParseFunc> m_kParseFuncMap = new Dictionary<int, BroadcastParseFunc>();
    
    public SYSBroadcastSystem()
    {
    }
     
    public void Init()
    {
        // The handler takes no arguments and reads its payload from PlayerData's current game
        // event.
        MessageDispatcher.Instance().RegeditEventFunc(13, OnRecieveBroadcast);

        //  load backstage 
        GameObject pkBroadcast = ResourceMgr.LoadUIResources("UI/UI_BROADCAST_BACKSTAGE_Prefab");
        m_kBackstage = pkBroadcast.GetComponent<UIBroadcastBackstage>();
        if(m_kBackstage != null)
        {
            // Kept across scene loads so the broadcast display survives level changes.
            GameObject.DontDestroyOnLoad(pkBroadcast);
        }
        else
        {
            Debug.LogError("load backstage error");
        }
    }

    void OnRecieveBroadcast()
    {
        GameEvent pEvent = PlayerData.Instance().GetGameEvent();
        if (pEvent.intparam.Count == 0)
        {
            Debug.LogError("GameEvent param not enough. server error");
            return;
        }

        // The first int is the broadcast ID and is stripped, so parse functions see only their own
        // ints: intparam [7101, 3, 500] gives ID 7101 and [3, 500].
        int nBroadcastID = pEvent.intparam[0];
        List<int> intParamList = new List<int>();
        for (int i=1; i<pEvent.intparam.Count; ++i)
        {
            intParamList.Add(pEvent.intparam[i]);
        }

        BroadcastParseFunc pkFunc;
        if (!m_kParseFuncMap.TryGetValue(nBroadcastID, out pkFunc))
        {
            Debug.LogError("Broadcast Id " + nBroadcastID+" parse function is not exsit");
            return;
        }
         
        string strOutput = string.Empty;
        // Text is queued only when the parse function returns true.
        if (pkFunc(nBroadcastID, pEvent.strparam, intParamList, out strOutput))
        {
            insertOneBroadcastText(strOutput);
        }
    }

    //  register parse function 
    public void RegisterParseFunc(int nBroadcastID, BroadcastParseFunc kFunc)
    {
        BroadcastParseFunc pkFunc;
        // A second registration for the same ID is rejected, so the first function stays in place.
        if (m_kParseFuncMap.TryGetValue(nBroadcastID, out pkFunc))
        {
            Debug.LogError("Broadcast Id " + nBroadcastID + " parse function is exsit");
            return;
        }
        m_kParseFuncMap.Add(nBroadcastID, kFunc);
    }

    //  parse function 
    public void RegisterRobotParse()
    {
        RegisterParseFunc(7101, ParseRobot);
    }

    bool ParseRobot(int nBroadcastID, List<string> strParam, List<int> intParam, out string strOutput)
    {
        // Needs at least two ints and one string; the first int is resolved to a server name.
        strOutput = string.Format(ConstString.UI_Robot_NoticeBlood, SYSServerSystem.Instance().GetServerNameByID(intParam[0]), strParam[0], intParam[1]);
        return true;
    }
     
    // insert 
    void insertOneBroadcastText(string strText)
    {
        kInfoList.Add(strText);
    }

    // pop 
    public bool PopOneBroadcastText(ref string strText)
    {
        strText = string.Empty;
        if(kInfoList.Count == 0)
        {
            return false;
        }

        // Peeks without removing; the entry stays until FinishOneText, so repeated calls return
        // the same text.
        int nLastIndex = kInfoList.Count - 1;
        strText = kInfoList[nLastIndex];
        return true;
    }

    public int GetBroadcastListCount()
    {
        if(kInfoList != null)
        {
            return kInfoList.Count;
        }
        return 0;
    }

    public void Update()
    {
        if(m_kBackstage != null)
        {
            m_kBackstage.OutUpdate();
        }
    }

    public void FinishOneText()
    {
        // Drops the newest entry, which is the one PopOneBroadcastText returns; the list must not
        // be empty.
        int nLastIndex = kInfoList.Count - 1;
        kInfoList.RemoveAt(nLastIndex);
    }
}
