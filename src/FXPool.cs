/*
 * Pools effect GameObjects by resource name and tracks requested effects attached either to
 * warriors by global id or to scene positions. Callers queue entries with AddWarriorFx or
 * AddSceneFx, and ShowFx gives each entry that is not yet active a free pooled object, or a newly
 * loaded one, then positions it and starts its audio, particles and animation. Update moves
 * follow-enabled warrior effects to their commander every frame. Each MN_BattleFrameChanged
 * message runs UpdateRound, which counts lifetimes down and returns finished objects to the pool
 * by deactivating them; an inactive pooled object counts as free.
 */
using UnityEngine;
using System.Collections.Generic;

public class FXPool : MonoBehaviour 
{
    /// <summary>
    /// One requested effect: m_Actived is set once ShowFx has placed it, so later ShowFx calls skip
    /// it. m_CurLifeRound counts down from m_LifeRound once per frame message, starting when the
    /// entry is added rather than when it is shown.
    /// </summary>
    private class FxInfo
    {
        public string m_strFxName;
        public bool m_Actived;
        public bool m_bMute;
        public bool m_UpdatePos;
        public int  m_CurLifeRound;
        public int  m_LifeRound;
        public GameObject m_Fx;
        public FxInfo(string name, bool bMute, bool bUpdatePos, int lifeRound)
        {
            m_Actived = false;
            m_strFxName = name;
            m_bMute = bMute;
            m_LifeRound = lifeRound;
            m_UpdatePos = bUpdatePos;
            m_CurLifeRound = m_LifeRound;
        }
    }

	/// <summary>
	/// Numeric suffix for loaded object names: loading "fxA" twice gives "fxA0" and then "fxA1".
	/// </summary>
	int id;
	 
    /// <summary>
    /// For each resource name, every object loaded for it; inactive ones are reused by GetFreeFx.
    /// </summary>
    private Dictionary<string, List<GameObject>> m_kFxPool = new Dictionary<string, List<GameObject>>();

    //different soldires may useing different fx
    private Dictionary<int, List<FxInfo>> m_kWarriorFxs = new Dictionary<int, List<FxInfo>>();

    //different posinition may useing different fx
    private Dictionary<Vector3, List<FxInfo>> m_kSceneFxs = new Dictionary<Vector3, List<FxInfo>>();


    /// <summary>
    /// Each loaded effect gets its own new parent object with this name; ShowFx and Update move
    /// that parent, and OnDestroy destroys it.
    /// </summary>
    private static string m_strFxRootName = "FxRoot";
    
    void Awake()
    {
        id = 0;

        // Lifetimes advance only when this message arrives.
        MessageHelper.AddListener<int>(MessageName.MN_BattleFrameChanged, OnMSGBattleFrameChanged);
    }

    /// <summary>
    /// If the object has an audio component, muting disables it and otherwise it is enabled; Play
    /// is called when not already playing in either case. Particles restart and the animation
    /// replays forwards at speed 1.
    /// </summary>
    void Active(GameObject kGo, bool bMute)
    {
        kGo.SetActive(true);

        if (kGo.audio != null)
        {
            if (bMute)
            {
                kGo.audio.enabled = false;
            }
            else
            {
                kGo.audio.enabled = true;
            }

            if (!kGo.audio.isPlaying)
            {
                kGo.audio.Play();
            }
        }
        
        ResourceMgr.StartParticleEmitters(kGo);

        ResourceMgr.ReplayAnimatioinForwards(kGo, 1.0f);
    }

    protected GameObject GetFreeFx(string name)
    {
        if (!m_kFxPool.ContainsKey(name))
        {
            m_kFxPool.Add(name, new List<GameObject>());
        }

        List<GameObject> kObjsHasActived = m_kFxPool[name];
        //find a free ones
        GameObject kFx = null;
        // The loop does not break, so the last inactive object in the list is chosen.
        for (int i = 0; i < kObjsHasActived.Count; i++)
        {
            if (!kObjsHasActived[i].activeSelf)
            {
                kFx = kObjsHasActived[i];
            }
        }

        if (kFx == null)
        {
            // If no free object exists, a new one is loaded, renamed, parented, listed and left
            // inactive for Active to switch on. A failed load returns null.
            kFx = ResourceMgr.LoadResources(name);

            if (kFx != null)
            {
                kFx.name = name + id++;

                //make the parent
                kFx.transform.parent = new GameObject(m_strFxRootName).transform;

                kObjsHasActived.Add(kFx);

                kFx.SetActive(false);
            }
        }

        return kFx;

    }

    void ReturnFx(string name,  GameObject fx)
    {
        // An object taken from GetFreeFx is already listed, so returning it lists it again;
        // GetFreeFx checks only activeSelf.
        fx.SetActive(false);

        if (!m_kFxPool.ContainsKey(name))
        {
            m_kFxPool.Add(name, new List<GameObject>());
        }
        m_kFxPool[name].Add(fx);
    }

    //called by the user
    public void AddWarriorFx(int warriorid, string fxName, bool bMute, bool bUpdatePos, int lifeRound = 0)
    {
        // Entries are only queued here and appear when ShowFx runs; a warrior can hold several
        // entries, even with the same name.
        if (!m_kWarriorFxs.ContainsKey(warriorid))
        {
            m_kWarriorFxs.Add(warriorid, new List<FxInfo>());
        }

        m_kWarriorFxs[warriorid].Add(new FxInfo(fxName, bMute, bUpdatePos, lifeRound));
    }

    /// <summary>
    /// Keys use exact Vector3 equality, so positions that differ slightly get separate lists.
    /// </summary>
    public void AddSceneFx(Vector3 pos, string fxName, bool bMute, bool bUpdatePos, int lifeRound = 0)
    {
        if (!m_kSceneFxs.ContainsKey(pos))
        {
            m_kSceneFxs.Add(pos, new List<FxInfo>());
        }

        m_kSceneFxs[pos].Add(new FxInfo(fxName, bMute, bUpdatePos, lifeRound));
    }

    public void RemoveWarriorFx(int warriorid)
    {
        if (!m_kWarriorFxs.ContainsKey(warriorid))
            return;

        // Every entry for the warrior is dropped and its object returned; the key stays with an
        // empty list.
        m_kWarriorFxs[warriorid].RemoveAll((info) => 
        { 
            if (info.m_Fx != null) ReturnFx(info.m_strFxName, info.m_Fx); return true; 
        });
    }

    /// <summary>
    /// Only the first entry with this name at this exact position is removed.
    /// </summary>
    public void RemoveSceneFx(Vector3 pos, string fxName)
    {
        if (!m_kSceneFxs.ContainsKey(pos))
            return;
        List<FxInfo> kFxList = m_kSceneFxs[pos];
        for(int i = 0, imax = kFxList.Count; i < imax; i++)
        {
            if (kFxList[i].m_strFxName == fxName)
            {
                if (kFxList[i].m_Fx != null) ReturnFx(kFxList[i].m_strFxName, kFxList[i].m_Fx);
                kFxList.RemoveAt(i);
                break;
            }
        }
    }

    public void ShowFx()
    {
        foreach (var item in m_kWarriorFxs)
        {
            // If the warrior cannot be found, its entries stay inactive, and a later ShowFx
            // retries them.
            Warrior warrior = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(item.Key);

            if (warrior == null)
                continue;

            Unit kSoldire = warrior.GetCommander();
            for (int i = 0; i < item.Value.Count; i++)
            {
                FxInfo info = item.Value[i];
                if (info.m_Actived)
                    continue;

                info.m_Actived = true;
                if (info.m_Fx == null)
                {
                    info.m_Fx = GetFreeFx(info.m_strFxName);
                }

                // The parent moves to the commander, and the effect sits 0.5 above it in the
                // parent's space.
                info.m_Fx.transform.parent.position = kSoldire.GetTransform().position;
                info.m_Fx.transform.localPosition = new Vector3(0.0f, 0.5f, 0.0f);

                Active(info.m_Fx, info.m_bMute);
            }
        }

        foreach (var item in m_kSceneFxs)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                FxInfo info = item.Value[i];
                if (info.m_Actived)
                    continue;

                info.m_Actived = true;
                if (info.m_Fx == null)
                {
                    info.m_Fx = GetFreeFx(info.m_strFxName);
                }

                // The parent is reset to the origin so that the key, as the local position, places
                // the effect at that point under the parent's default rotation and scale.
                info.m_Fx.transform.parent.position = Vector3.zero;
                info.m_Fx.transform.localPosition = item.Key;
                Active(info.m_Fx, info.m_bMute);
            }
        }
    }

    void OnDestroy()
    {
        // Warrior entries are cleared, and each pooled object is destroyed together with its
        // parent.
        m_kWarriorFxs.Clear();

        foreach (var item in m_kFxPool)
        {
            foreach (var go in item.Value)
            {
                GameObject.Destroy(go.transform.parent.gameObject);
                GameObject.Destroy(go);
            }
        }
        m_kFxPool.Clear();
    }

    /// <summary>
    /// Only warrior entries that have an object and m_UpdatePos set follow their commander; the 0.5
    /// local offset is kept.
    /// </summary>
    void Update()
    {
        foreach (var item in m_kWarriorFxs)
        {
            Warrior warrior = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(item.Key);

            if (warrior == null)
                continue;

            Unit kSoldire = warrior.GetCommander();

            for (int i = 0; i < item.Value.Count; i++)
            {
                FxInfo info = item.Value[i];
                if (info.m_Fx != null && info.m_UpdatePos)
                {
                    info.m_Fx.transform.parent.position = kSoldire.GetTransform().position;
                }
            }
        }
    }

    void UpdateRound()
    {
        foreach (var item in m_kWarriorFxs)
        {
            List<FxInfo> aliveWF = item.Value;
            // Every entry is decremented before removal is decided. An entry with lifetime 3 goes
            // 3, 2, 1, 0 and is removed on the third message. An entry with lifetime 0 is removed
            // once its object is inactive, and stays while it has no object yet.
            aliveWF.ForEach((info) => { info.m_CurLifeRound--; });
            item.Value.RemoveAll((info) => {
                bool bReturn = (info.m_CurLifeRound == 0 && info.m_LifeRound != 0) || (info.m_LifeRound == 0 && info.m_Fx != null && !info.m_Fx.activeSelf);
                if (bReturn)
                {
                    if (info.m_Fx != null)
                    ReturnFx(info.m_strFxName, info.m_Fx);
                    info.m_Fx = null;
                }
                return bReturn;
            });
        }

        // Same rule for scene entries; emptied lists stay in the dictionary.
        foreach (var item in m_kSceneFxs)
        {
            List<FxInfo> aliveWF = item.Value;
            aliveWF.ForEach((info) => { info.m_CurLifeRound--; });
            item.Value.RemoveAll((info) =>
            {
                bool bReturn = (info.m_CurLifeRound == 0 && info.m_LifeRound != 0) || (info.m_LifeRound == 0 && info.m_Fx != null && !info.m_Fx.activeSelf);
                if (bReturn)
                {
                    if (info.m_Fx != null)
                    ReturnFx(info.m_strFxName, info.m_Fx);
                    info.m_Fx = null;
                }
                return bReturn;
            });
        }
    }

    void OnMSGBattleFrameChanged(int nCurFrame)
    {
        // The frame number is ignored; each message counts as one tick.
        UpdateRound();
    }
}
