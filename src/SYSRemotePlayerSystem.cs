/*
 * Keeps the client-side table of other players in view, padded with robot placeholder entries, and
 * caches detailed profiles fetched for single players. Network handlers for add, remove and
 * position-diff messages only queue data and set a flag. Update then drains those queues into
 * m_kPlayerInfo in the order remove, add, move. Init must run first so the table is seeded with
 * robots and the handlers are registered. Consumers poll GetDirtyFlag and re-read the dictionary
 * when the counter changes. A separate path stores detailed info per player id and turns casual
 * fight results into UI notices.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using System;

public class SYSRemotePlayerSystem : Singleton<SYSRemotePlayerSystem>
{
    /// <summary>
    /// Summary of one slot in the view table; placeholder slots made by ResetPlayerInfo and
    /// AddOneRobot keep bRobot true, while entries built from add messages in Update set it false.
    /// </summary>
    public class RemotePlayer
    {
        public uint playerid;
        public string playername;
        public int zhanLevel;
        public int coreWarriorCardId;
        public int coreWarriorSkillId;
        public int avatarid;
        /// <summary>
        /// Only x and z are filled from position diffs; y is always set to 0.
        /// </summary>
        public Vector3 position;
        public bool bRobot = true;
    }

    /// <summary>
    /// Clears the table and all queues, reseeds the robot slots, then hooks the three view messages
    /// and the casual fight event to this singleton's handlers.
    /// </summary>
    public void Init()
    {
        m_kPlayerInfo.Clear();
        m_kViewAddInfo.Clear();
        m_kViewDiffPositionInfo.Clear();
        m_kViewRemovedInfo.Clear();

        // Also moves m_nDirtyFlag from its initial -1 to 0 on the first call.
        ResetPlayerInfo();

        MessageDispatcher.Instance().RegeditMsgFunc((int)NetMsgType.NMT_ViewPlayerAdd, OnRecieveAddData);
        MessageDispatcher.Instance().RegeditMsgFunc((int)NetMsgType.NMT_ViewPlayerRemove, OnRecieveRemoveData);
        MessageDispatcher.Instance().RegeditMsgFunc((int)NetMsgType.NMT_ViewPositionDiff, OnRecieveMoveData);
        MessageDispatcher.Instance().RegeditEventFunc((int)GameEventType.GET_CASUAL_FIGHT_RESULT, OnCasualFightResult);


    }

    public void Update()
    {
		bool bHasUpdate = false;
		
        // The handlers set m_bDirtyDataFlag whenever a message arrives, even one that carries no
        // entries; without the flag this call does nothing.
        if (!m_bDirtyDataFlag)
            return;

        //update the player infos. recieve, handle, clear
        m_bDirtyDataFlag = false;

        // Snapshots of the three queues; the originals are cleared at the end of this method.
        List<uint> RemoveList = new List<uint>();
        Dictionary<uint, sanguoprotocol.RemotePlayerInfo> AddList = new Dictionary<uint, sanguoprotocol.RemotePlayerInfo>();
        Dictionary<uint, sanguoprotocol.SCViewPositionDiffData> MoveList = new Dictionary<uint, sanguoprotocol.SCViewPositionDiffData>();
        foreach (int playerid in m_kViewRemovedInfo)
        {
            RemoveList.Add((uint)playerid);
        }
        foreach (var info in m_kViewAddInfo)
        {
            AddList.Add(info.Key, info.Value);
        }
        foreach (var diff in m_kViewDiffPositionInfo)
        {
            MoveList.Add(diff.Key, diff.Value);
        }

        // Removals go first: each known id leaves the table and a robot refills the lowest free
        // key in 0..MaxActivePlayer-1. Unknown ids are ignored.
        foreach (uint playerid in RemoveList)
        {
            if (m_kPlayerInfo.ContainsKey(playerid))
            {
                m_kPlayerInfo.Remove(playerid);
                AddOneRobot();
				if(!bHasUpdate) bHasUpdate = true;
            }
        }

        // Each add builds a fresh entry whose position is the default (0,0,0). A re-add of a known
        // id replaces the entry and so drops its stored position, while a new id first evicts one
        // slot through RemoveOneRobot.
        foreach (var add_info in AddList)
        {
            RemotePlayer player = new RemotePlayer();

            player.playerid = add_info.Key;
            player.avatarid = add_info.Value.avatarid;
            player.zhanLevel = add_info.Value.zhanLevel;
            player.playername = add_info.Value.playername;
            player.coreWarriorCardId = add_info.Value.coreWarriorCardId;
            player.coreWarriorSkillId = add_info.Value.coreWarriorSkillId;
            player.bRobot = false;

            if(m_kPlayerInfo.ContainsKey(add_info.Key))
            {
                m_kPlayerInfo[add_info.Key] = player;
            }
            else
            {
                RemoveOneRobot();
                m_kPlayerInfo.Add(add_info.Key, player);
            }
			if(!bHasUpdate) bHasUpdate = true;
        }

        // Moves run after adds, so a player added and moved in the same batch ends at the diff
        // position, e.g. id 500 added then diffed to x 12, z 7 sits at (12, 0, 7). Diffs for ids
        // not in the table are dropped along with the queue.
        foreach (var move in MoveList)
        {
            if (m_kPlayerInfo.ContainsKey((uint)move.Key))
            {
                sanguoprotocol.SCViewPositionDiffData moveData = move.Value;
                RemotePlayer player = m_kPlayerInfo[move.Key];
                player.position = new Vector3(moveData.destposx, 0, moveData.destposz);
                player.zhanLevel = moveData.zhanLevel;
                m_kPlayerInfo[move.Key] = player;
				if(!bHasUpdate) bHasUpdate = true;
            }
        }

		// The counter rises only when an entry was removed, added or moved, so UI code polling
		// GetDirtyFlag rebuilds only then.
		if(bHasUpdate)
			m_nDirtyFlag ++;

        m_kViewAddInfo.Clear();
        m_kViewRemovedInfo.Clear();
        m_kViewDiffPositionInfo.Clear();
    }

    /// <summary>
    /// Empties the table and queues, then fills keys 0..MaxActivePlayer-1 with robot entries; with
    /// MaxActivePlayer 3 the table holds ids 0, 1 and 2, all robots. The counter is raised first so
    /// readers refresh.
    /// </summary>
    public void ResetPlayerInfo()
    {
        m_nDirtyFlag++;

        RemoveAllPlayers();

        for (int i = 0; i < QualityManager.Instance().MaxActivePlayer; ++i)
        {
            RemotePlayer player = new RemotePlayer();
            player.playerid = (uint)i;
            player.bRobot = true;
            if (!m_kPlayerInfo.ContainsKey((uint)i))
                m_kPlayerInfo.Add((uint)i, player);
        }
    }

    //request to get detailed player info of other players
    public void ReqRemotePlayerDetailedInfo( uint targetID )
    {
        // The id travels as an int event parameter; this method only sends the request and stores
        // nothing.
        Singleton<SYSEventSystem>.Instance().SendGameEvent( GameEventType.CS_G_REMOTE_PLAYER_DETAILED_INFO, (int)targetID );
    }

	/// <summary>
	/// Puts one robot at the lowest key in 0..MaxActivePlayer-1 that is not already present; if
	/// every such key is taken, nothing is added.
	/// </summary>
	void AddOneRobot()
	{
		RemotePlayer player = new RemotePlayer();
		for(int i=0; i<QualityManager.Instance().MaxActivePlayer; ++i)
		{
			if(!m_kPlayerInfo.ContainsKey((uint)i))
			{
				player.playerid = (uint)i;
				player.bRobot = true;
				m_kPlayerInfo.Add((uint)i, player);
				break;
			}
		}
	}
	
	/// <summary>
	/// Removes the entry at the lowest key present in 0..MaxActivePlayer-1, whether it is a robot
	/// or a real player; if none of those keys exist, nothing is removed.
	/// </summary>
	void RemoveOneRobot()
	{
		for(int i=0; i<QualityManager.Instance().MaxActivePlayer; ++i)
		{
			if(m_kPlayerInfo.ContainsKey((uint)i))
			{
				m_kPlayerInfo.Remove((uint)i);
				break;
			}
		}
	}
	
	/// <summary>
	/// Unlike ResetPlayerInfo, this leaves no robots behind and does not touch m_nDirtyFlag.
	/// </summary>
	public void RemoveAllPlayers()
	{
		m_kPlayerInfo.Clear();
		m_kViewAddInfo.Clear();
        m_kViewRemovedInfo.Clear();
        m_kViewDiffPositionInfo.Clear();
    }
	
	public int GetDirtyFlag()
	{
		return m_nDirtyFlag;
	}
	
	/// <summary>
	/// Returns the live dictionary, not a copy, so callers see later Update changes and any edits
	/// they make change this state.
	/// </summary>
	public Dictionary<uint, RemotePlayer> GetPlayersInfo()
	{
		return m_kPlayerInfo;
	}

	/// <summary>
	/// Removal message: cancels any pending add for the same id, so an add followed by a remove
	/// inside one batch leaves only the removal. Each id is queued once.
	/// </summary>
	private void OnRecieveRemoveData(int iMsgType, System.IO.MemoryStream kStream)
	{
		m_bDirtyDataFlag = true;
		
		sanguoprotocol.SCViewPlayerRemoveList info = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.SCViewPlayerRemoveList)) as sanguoprotocol.SCViewPlayerRemoveList;
        if (info != null && info.playerid != null)
        {
            foreach (int playerid in info.playerid)
            {
                uint id = (uint)playerid;

                //处理addinfo中的，remove移除的
                if (m_kViewAddInfo.ContainsKey(id))
                {
                    m_kViewAddInfo.Remove(id);
                }

				if(!m_kViewRemovedInfo.Contains(id))
                   m_kViewRemovedInfo.Add(id);
            }
        }
    }
	
	/// <summary>
	/// Add message: cancels a pending removal of the same id, so a remove followed by an add inside
	/// one batch ends as an add. Only the first pending add per id is kept; later ones in the same
	/// batch are ignored until Update drains the queue.
	/// </summary>
	private void OnRecieveAddData(int iMsgType, System.IO.MemoryStream kStream)
	{
		m_bDirtyDataFlag = true;
		
		sanguoprotocol.SCViewPlayerAddList info = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.SCViewPlayerAddList)) as sanguoprotocol.SCViewPlayerAddList;
        if (info != null && info.changedlist != null)
        {
            foreach (sanguoprotocol.RemotePlayerInfo change in info.changedlist)
            {
                //处理removeinfo中的，求先remove，add再add
                if (m_kViewRemovedInfo.Contains((uint)change.playerid))
                {
                    m_kViewRemovedInfo.Remove((uint)change.playerid);
                }

				if(!m_kViewAddInfo.ContainsKey((uint)change.playerid))
                   m_kViewAddInfo.Add((uint)change.playerid, change);
            }
        }
    }
	
	/// <summary>
	/// Position diff: only the latest diff per player stays queued, and Update applies it only to a
	/// player already in the table.
	/// </summary>
	private void OnRecieveMoveData(int iMsgType, System.IO.MemoryStream kStream)
	{
		m_bDirtyDataFlag = true;
		sanguoprotocol.SCViewPositionDiffData info = NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.SCViewPositionDiffData)) as sanguoprotocol.SCViewPositionDiffData;
        if (info != null)
        {
			if(!m_kViewDiffPositionInfo.ContainsKey((uint)info.playerid))
				m_kViewDiffPositionInfo.Add((uint)info.playerid, info);
			else
				m_kViewDiffPositionInfo[(uint)info.playerid] = info; //直接聚合，避免调用频繁消耗过多cpu资源
        }
    }

    //recieve detailed info of remote player
    public void OnReceiveRemotePlayerDetailedInfo()
    {
        // Reads the latest stored reply rather than taking a parameter, and returns quietly when
        // none is held.
        sanguoprotocol.SCRemotePlayerDetailedInfo kMsg = PlayerData.Instance().GetDataObject<sanguoprotocol.SCRemotePlayerDetailedInfo>(DataTypeIndex.DTI_RemotePlayerDetailedInfo);
        if (kMsg == null)
            return;

        // The checked cast makes a negative id throw OverflowException instead of wrapping to a
        // large uint.
        uint uiPlayerId = checked((uint)kMsg.iRemotePlayerID);

        // An existing entry is refilled in place, so references already handed out by
        // GetRemotePlayerDetailedInfo see the new values.
        RemotePlayerDetailedInfo kRPDetailedInfo = null;
        m_kRemotePlayerDetailedInfo.TryGetValue(uiPlayerId, out kRPDetailedInfo);
        if(kRPDetailedInfo == null)
        {
            kRPDetailedInfo = new RemotePlayerDetailedInfo();
            kRPDetailedInfo.FillRPDetailedInfo(kMsg);
 
            m_kRemotePlayerDetailedInfo.Add(uiPlayerId, kRPDetailedInfo);
        }
        else
        {
            kRPDetailedInfo.FillRPDetailedInfo(kMsg);
            m_kRemotePlayerDetailedInfo[uiPlayerId] = kRPDetailedInfo;
        }

    }

    /// <summary>
    /// Returns null for ids with no cached detail.
    /// </summary>
    public RemotePlayerDetailedInfo GetRemotePlayerDetailedInfo( uint uiRemotePlayerId )
    {
        RemotePlayerDetailedInfo kRPDetailedInfo = null;
        m_kRemotePlayerDetailedInfo.TryGetValue(uiRemotePlayerId, out kRPDetailedInfo);
        return kRPDetailedInfo;
    }

    /// <summary>
    /// Same live dictionary as GetPlayersInfo.
    /// </summary>
    public Dictionary<uint, RemotePlayer> GetRemotePlayerInfo()
    {
        return m_kPlayerInfo;
    }

    //show extern messages for casual fight result
    private void OnCasualFightResult()
    {
        // Reads the first int and string parameters of the current game event. A result of 1
        // selects the beaten text and any other value the won text, and the target name fills the
        // format string.
        sanguoprotocol.GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        int nBattleResult = gameEvent.intparam[0];
        String strTarget = gameEvent.strparam[0];

        string strShowMessage = "";
        string strMsg = nBattleResult != 1 ?
            ConstString.casual_fight_result_won : ConstString.casual_fight_result_beaten;

        strShowMessage = string.Format(ConstString.casual_fight_result, strTarget, strMsg);
        
        SYSInfoSystem.Instance().AddUIMessageNotice(strShowMessage);
    }

    //deliver the dirty flag to tell ui to update
    private int m_nDirtyFlag = -1;
	//player map on server: use playerid as key
	private Dictionary<uint, RemotePlayer> m_kPlayerInfo = new Dictionary<uint, RemotePlayer>();
    /// <summary>
    /// Detailed profiles keyed by player id; neither RemoveAllPlayers nor ResetPlayerInfo clears
    /// them.
    /// </summary>
    private Dictionary<uint, RemotePlayerDetailedInfo> m_kRemotePlayerDetailedInfo = new Dictionary<uint, RemotePlayerDetailedInfo>();

	/// <summary>
	/// Set by the three view handlers and cleared by Update, so frames with no incoming view data
	/// are skipped.
	/// </summary>
	private bool m_bDirtyDataFlag = false;
    /// <summary>
    /// Pending view changes from the handlers, drained by Update: removal ids are unique, adds keep
    /// the first entry per id, and diffs keep the latest.
    /// </summary>
    private List<uint> m_kViewRemovedInfo = new List<uint>();
    private Dictionary<uint, sanguoprotocol.RemotePlayerInfo> m_kViewAddInfo = new Dictionary<uint, sanguoprotocol.RemotePlayerInfo>();
    private Dictionary<uint, sanguoprotocol.SCViewPositionDiffData> m_kViewDiffPositionInfo = new Dictionary<uint, sanguoprotocol.SCViewPositionDiffData>();

    /// <summary>
    /// Client copy of one detailed profile reply, refilled in place by FillRPDetailedInfo.
    /// </summary>
    public class RemotePlayerDetailedInfo
    {
        public void FillRPDetailedInfo(sanguoprotocol.SCRemotePlayerDetailedInfo kSCRemotePlayerDetailedInfo)
        {
            m_uiPlayerid = checked((uint)kSCRemotePlayerDetailedInfo.iRemotePlayerID);
            m_strPlayerName = kSCRemotePlayerDetailedInfo.strRemotePlayerName;
            m_iZhanValue = kSCRemotePlayerDetailedInfo.iZhanValue;
            m_iZhanLvl = kSCRemotePlayerDetailedInfo.iZhanLvl;
            m_iArenaLvl = kSCRemotePlayerDetailedInfo.iArenaLvl;
            m_iChallengeDisable = kSCRemotePlayerDetailedInfo.challengeDisable;
            m_iTechGong = kSCRemotePlayerDetailedInfo.iTechGong;
            m_iTechQiang = kSCRemotePlayerDetailedInfo.iTechQiang;
            m_iTechQi = kSCRemotePlayerDetailedInfo.iTechQi;

            // With no troop data, the count and the cards keep their previous values.
            if (kSCRemotePlayerDetailedInfo.kTroopInfo != null)
            {
                // When a reply has fewer cards than an earlier one, slots past this count keep the
                // older cards, so readers stop at m_nWarriorsOnBattle.
                m_nWarriorsOnBattle = kSCRemotePlayerDetailedInfo.kTroopInfo.Count;

                int i = 0;
                foreach (sanguoprotocol.OneCard kWarrior in kSCRemotePlayerDetailedInfo.kTroopInfo)
                {
                    if (m_kWarriorCards[i] == null)
                    {
                        m_kWarriorCards[i] = new Card();
                    }

                    m_kWarriorCards[i] = SYSCardSystem.ParseOneCardFromProto(kWarrior);

                    ++i;
                }
            }
        }

        public uint m_uiPlayerid;
        public string m_strPlayerName;
        public int m_iZhanValue;
        public int m_iZhanLvl;
        public int m_iArenaLvl;
        public int m_iChallengeDisable;
        public int m_iTechGong;
        public int m_iTechQiang;
        public int m_iTechQi;

        private const int m_nMaxWarriors = 5;
        public int m_nWarriorsOnBattle;
        /// <summary>
        /// Fixed at five slots.
        /// </summary>
        public Card[] m_kWarriorCards = new Card[m_nMaxWarriors];
    }
}
