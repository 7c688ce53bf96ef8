/*
 * Shows the local player and the remote players of a city scene as characters, and sets the
 * scene's music and shadow settings. Each frame, Update compares the remote player system's dirty
 * flag with the last value seen. On a change, UpdatePlayerInfo splits the players into three
 * lists: those to add, those to remove and those to update. UpdatePlayerUI then starts two
 * coroutines that create and destroy view objects one at a time. The shared flags m_bAdding,
 * m_bRemoving and m_bTurnToAdd make the two coroutines take turns with a 0.1 second pause between
 * steps.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;

public class City:MonoBehaviour
{
    public Game m_kGame;

    CityPlayer m_kMyself;
	
	public float m_fShadowAngle = 40.0f;
	public float m_fShadowXScale = 1.0f;
	public float m_fShadowZScale = 1.0f;

    /// <summary>
    /// Holds the remote player list as of the last sync, keyed by player id. UpdatePlayerInfo diffs
    /// the system's current list against this one.
    /// </summary>
    Dictionary<uint, SYSRemotePlayerSystem.RemotePlayer> m_kPlayers = new Dictionary<uint, SYSRemotePlayerSystem.RemotePlayer>();
    List<SYSRemotePlayerSystem.RemotePlayer> m_kRemovedPlayers = new List<SYSRemotePlayerSystem.RemotePlayer>();
    List<SYSRemotePlayerSystem.RemotePlayer> m_kAddPlayers = new List<SYSRemotePlayerSystem.RemotePlayer>();
    List<SYSRemotePlayerSystem.RemotePlayer> m_kUpdatePlayers = new List<SYSRemotePlayerSystem.RemotePlayer>();
    /// <summary>
    /// Holds the spawned view component for each player id. A player can be in m_kPlayers with no
    /// entry here if its prefab failed to load or its add step has not run yet.
    /// </summary>
    Dictionary<uint, RemoteCityPlayer> m_kCityPlayers = new Dictionary<uint, RemoteCityPlayer>();
    /// <summary>
    /// Starts at -1, so the first frame that sees any other flag value runs a sync.
    /// </summary>
    int m_nDirtyFlag = -1;
	
	bool m_bAdding = false;
	bool m_bRemoving = false;
	/// <summary>
	/// Says whose turn it is when both coroutines are running. The add coroutine sets it false
	/// after each step and the remove coroutine sets it true, so their steps alternate.
	/// </summary>
	bool m_bTurnToAdd = false;
	
	void Awake()
	{
        // Runs in Awake, so the NPC lookup is filled before any Start method in the scene asks for
        // it.
        CityHelper.InitialiseNpc();
        ImposterShadow.AllocShadowMaterials();
	}

	void Start () 
	{
        // Runs first so the local player object and its camera control exist before the rest of
        // Start.
        CitySceneLoaded();
        ResourceMgr.LoadUIResources("UI/UI_PlayerNameBar_Prefab");

        string audio = string.Empty;
        if(Application.loadedLevel == 4)
        {
            audio = "Audio/City/cityBG/city02";
            AudioPlayer.Instance().PlayExternal(AUDIO_TYPE.AT_SCENE_BGM, audio, true, 1.0f);
        }
        else if (Application.loadedLevel == 2)
        {
            audio = "Audio/City/cityBG/city03";
            AudioPlayer.Instance().PlayExternal(AUDIO_TYPE.AT_SCENE_BGM, audio, true, 1.0f);
        }
        else
        {
            audio = "cityBG/city01";
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_SCENE_BGM, audio, true, 0.5f);
        }
		
		// Copies the inspector values into the static fields of both player classes, so every
		// local and remote character shares one shadow setup.
		CityPlayer.S_fShadowAngle = m_fShadowAngle;
		CityPlayer.S_fShadowXScale = m_fShadowXScale;
		CityPlayer.S_fShadowZScale = m_fShadowZScale;
		
		RemoteCityPlayer.S_fShadowAngle = m_fShadowAngle;
		RemoteCityPlayer.S_fShadowXScale = m_fShadowXScale;
		RemoteCityPlayer.S_fShadowZScale = m_fShadowZScale;

        Game.Instance().GetShadowPool().m_eMtlType = ShadowPool.ShadowMaterial.SM_TEXTURE;

        MessageHelper.Broadcast(MessageName.MN_LevelLoadedPercent, 1.0f);
	}

    void OnDestroy()
    {
		CityHelper.DeinitialiseNpc();
		ImposterShadow.ReleaseShadowMaterials();
	}

    void Update()
    {
        // The sync runs only when the flag changes, not every frame. The new flag is stored after
        // both steps have queued their work.
        if (Singleton<SYSRemotePlayerSystem>.Instance().GetDirtyFlag() != m_nDirtyFlag)
        {
            UpdatePlayerInfo();
            UpdatePlayerUI();
            m_nDirtyFlag = Singleton<SYSRemotePlayerSystem>.Instance().GetDirtyFlag();
        }
    }
	
	public CityPlayer GetPlayer()
	{
		return m_kMyself;
	}



    void AddViewPlayer(SYSRemotePlayerSystem.RemotePlayer kRemote)
    {
        if( kRemote == null )
        {
            return;     
        }

        // An id that already has a view object is skipped, because Dictionary.Add would throw on
        // the repeated key.
        uint playerId = kRemote.playerid;    
        if (m_kCityPlayers.ContainsKey(playerId))
        {
            return;
        }

        int nCharId = 0;
        if (kRemote.bRobot)
        {
            nCharId = UnityEngine.Random.Range(0, 6); //char id range from 0-5
        }
        else
        {
            nCharId = kRemote.avatarid;
        }

        // If the row or the prefab is missing, nothing is registered. A later removal then finds
        // no entry and drops this player quietly.
        CSVCharList.Item charItem = CSVCharList.Instance().GetItem(nCharId);
        if (charItem != null)
        {
            String prefabName = charItem.strAvatarPrefab;
            GameObject npcGo = ResourceMgr.LoadResources(prefabName);

            if (npcGo == null)
            {
                return;
            }

            RemoteCityPlayer npcCityPlayer = npcGo.AddComponent<RemoteCityPlayer>();
            m_kCityPlayers.Add(playerId, npcCityPlayer);

            if (kRemote.bRobot)
            {
                m_kCityPlayers[playerId].SetPlayerInfo(nCharId);
            }
            else
            {
                // Real players get their level and name. Robots are set up from the chosen char id
                // alone.
                m_kCityPlayers[playerId].SetPlayerInfo(kRemote.zhanLevel, kRemote.playername);
            } 
        }
    }

    void RemoveViewPlayer(SYSRemotePlayerSystem.RemotePlayer kRemote)
    {
        if (kRemote == null)
        {
            return;
        }

        uint playerId = kRemote.playerid;
        if( !m_kCityPlayers.ContainsKey( playerId ) )
        {
            return;
        }

        RemoteCityPlayer npc;
        if (m_kCityPlayers.TryGetValue(playerId, out npc))
        {
            // Destroys the whole loaded object, not only the added component, before the id is
            // dropped.
            GameObject.Destroy(npc.gameObject);
        }

        m_kCityPlayers.Remove(playerId);
    }

    void UpdateViewPlayer(SYSRemotePlayerSystem.RemotePlayer kRemote)
    {
        // Robots are never moved or renamed after they are spawned.
        if (kRemote == null || kRemote.bRobot)
        {
            return;
        }

        uint playerId = kRemote.playerid;
        if (!m_kPlayers.ContainsKey(playerId) || !m_kCityPlayers.ContainsKey(playerId))
        {
            return;
        }

        // Reads from m_kPlayers, not from kRemote, so it always uses the entry from the latest
        // sync.
        m_kCityPlayers[playerId].SetDestination(m_kPlayers[playerId].position, 0);
        m_kCityPlayers[playerId].SetPlayerInfo(m_kPlayers[playerId].zhanLevel, m_kPlayers[playerId].playername);
    }

    /// <summary>
    /// Works out set differences by id. For example, if the last sync held ids {1,2} and the system
    /// now holds {2,3}, then id 1 is removed, id 3 is added and id 2 is updated. After that,
    /// m_kPlayers becomes a copy of the system's current list.
    /// </summary>
    void UpdatePlayerInfo()
    {
        m_kRemovedPlayers.Clear();
        foreach (KeyValuePair<uint, SYSRemotePlayerSystem.RemotePlayer> kvp in m_kPlayers)
        {
            if (!Singleton<SYSRemotePlayerSystem>.Instance().GetPlayersInfo().ContainsKey(kvp.Key))
            {
                m_kRemovedPlayers.Add(kvp.Value);
            }
        }

        m_kAddPlayers.Clear();
        foreach (KeyValuePair<uint, SYSRemotePlayerSystem.RemotePlayer> kvp in Singleton<SYSRemotePlayerSystem>.Instance().GetPlayersInfo())
        {
            if (!m_kPlayers.ContainsKey(kvp.Key))
            {
                m_kAddPlayers.Add(kvp.Value);
            }
        }

        m_kUpdatePlayers.Clear();
        m_kPlayers.Clear();
        foreach (KeyValuePair<uint, SYSRemotePlayerSystem.RemotePlayer> kvp in Singleton<SYSRemotePlayerSystem>.Instance().GetPlayersInfo())
        {
            m_kPlayers.Add(kvp.Key, kvp.Value);
            // The check compares RemotePlayer objects, not ids. Every player that is new in this
            // sync is skipped here.
            if( !m_kAddPlayers.Contains( kvp.Value ) )
            {
                m_kUpdatePlayers.Add(kvp.Value);
            }
        }

    }

    void UpdatePlayerUI()
    {
        // Each call starts new coroutines. A coroutine that is already running keeps its own copy
        // of the lists, and a new one waits on m_bAdding or m_bRemoving until the running one
        // finishes.
        StartCoroutine(CoroutinueAddCityPlayer());

        StartCoroutine(CoroutinueRemoveCityPlayer());

        foreach (SYSRemotePlayerSystem.RemotePlayer kRemote in m_kUpdatePlayers)
        {
            UpdateViewPlayer(kRemote);
        }
    }

    /////////////////////////////////////////////////////////////////////----About NPC Add Or Delete
	IEnumerator CoroutinueAddCityPlayer()
	{
		// Copies the shared list right away, because the next sync clears and refills
		// m_kAddPlayers while this coroutine is still waiting.
		List<SYSRemotePlayerSystem.RemotePlayer> kPendingAdd = new List<SYSRemotePlayerSystem.RemotePlayer>(m_kAddPlayers);
		while(m_bAdding)
		{
			yield return null;
		}
		m_bAdding = true;
		
		if(kPendingAdd.Count == 0)
		{
			m_bAdding = false;
			yield break;
		}
		
		List<SYSRemotePlayerSystem.RemotePlayer> kAddPlayers = new List<SYSRemotePlayerSystem.RemotePlayer>();
		foreach (SYSRemotePlayerSystem.RemotePlayer kRemote in kPendingAdd)
		{
			kAddPlayers.Add(kRemote);
		}

		if(kAddPlayers.Count > 0)
		{
			do 
			{
				//avoid remote invoke
				while(!m_bTurnToAdd && m_bRemoving)
				{
					yield return new WaitForSeconds(0.1f);
				}
				m_bTurnToAdd = false;
				
				//filter the add list
				for(int k = 0; k < kAddPlayers.Count; k++)
				{
					// Drops players who left after this batch was queued, so nobody is spawned for
					// a player who is already gone.
					if(!m_kPlayers.ContainsKey(kAddPlayers[k].playerid))
					{
						kAddPlayers.Remove(kAddPlayers[k]);
						k--;
					}
				}
				
				if(kAddPlayers.Count > 0)
				{
					// Spawns only one player per step, spreading prefab loading over several
					// frames at 0.1 seconds apart.
					AddViewPlayer(kAddPlayers[0]);
					kAddPlayers.Remove(kAddPlayers[0]);
				}
				
				yield return new WaitForSeconds(0.1f);
			} while(kAddPlayers.Count > 0);
		}
		
		// Resets the turn and releases the lock, so a waiting add coroutine can start.
		m_bTurnToAdd = false;
		m_bAdding = false;
	}
	
	IEnumerator CoroutinueRemoveCityPlayer()
	{
		List<SYSRemotePlayerSystem.RemotePlayer> kPendingRemove = new List<SYSRemotePlayerSystem.RemotePlayer>(m_kRemovedPlayers);
		while(m_bRemoving)
		{
			yield return null;
		}
		m_bRemoving = true;
		
		if(kPendingRemove.Count == 0)
		{
			m_bRemoving = false;
			yield break;
		}
		
		List<SYSRemotePlayerSystem.RemotePlayer> kRemovedPlayers = new List<SYSRemotePlayerSystem.RemotePlayer>();
		foreach (SYSRemotePlayerSystem.RemotePlayer kRemote in kPendingRemove)
		{
			kRemovedPlayers.Add(kRemote);
		}
		
		if(kRemovedPlayers.Count > 0)
		{
			do 
			{
				// Mirrors the add coroutine's wait. It holds off only while an add is running and
				// it is the add coroutine's turn.
				while(m_bTurnToAdd && m_bAdding)
				{
					yield return new WaitForSeconds(0.1f);
				}
				m_bTurnToAdd = true;
				
				//remove the unshown removed player
				for(int k = 0; k < kRemovedPlayers.Count; k++)
				{
					// Drops entries that never got a view object, because their spawn failed or
					// had not run, so RemoveViewPlayer is only called for shown players.
					if(!m_kCityPlayers.ContainsKey(kRemovedPlayers[k].playerid))
					{
						kRemovedPlayers.Remove(kRemovedPlayers[k]);
						k--;
					}
				}
				
				if(kRemovedPlayers.Count > 0)
				{
					RemoveViewPlayer(kRemovedPlayers[0]);
					kRemovedPlayers.Remove(kRemovedPlayers[0]);
				}
				
				yield return new WaitForSeconds(0.1f);
			} while (kRemovedPlayers.Count > 0);
		}
		
		// Hands the turn back to adding before the removal lock is released.
		m_bTurnToAdd = true;
		m_bRemoving = false;
	}

    /////////////////////////////////////////////////////////////////////////

    void CitySceneLoaded()
    {
        Debug.Log("city scene loaded");

        // Looks up the avatar prefab from the local player's avatar id, then adds CityPlayer and
        // CameraCtrl to the loaded object.
        String prefabName = CSVCharList.Instance().GetItem(PlayerData.Instance().GetCharAvatarID()).strAvatarPrefab;
        GameObject go = ResourceMgr.LoadResources(prefabName);
        m_kMyself = go.AddComponent<CityPlayer>();
        go.AddComponent<CameraCtrl>();

        Singleton<GameGlobalData>.Instance().SetPlayerLocation(ELocationType.LT_CityScene, (int)Game.Instance().GetCurScene());
        
        if( SYSInfoSystem.Instance().bFirstLogin 
			&& SYSInfoSystem.Instance().GetZhanliLevel() != 0 )
        {
            // Invoke finds the method by its name string, so renaming ShowActivityUI would break
            // this call. The flag is cleared at once, so only the first qualifying city load
            // schedules it.
            Invoke("ShowActivityUI", 3.5f );
            SYSInfoSystem.Instance().SetFirstLogin(false);
        }
    }

    void ShowActivityUI()
    {
    }
}
