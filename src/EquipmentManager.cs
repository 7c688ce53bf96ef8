/*
 * Places battlefield equipment from per-id EquipInfo records held by SYSBattleSystem and plays its
 * effects through the battlefield FXPool. Start builds an Equip for each record in the scene list,
 * and AddEquip builds one later for a single id. Each Equip's Start loads its model and optional
 * range circles. TriggerEquip hides those objects and queues scene effects, while TriggerWarrior
 * queues effects on the listed warriors; both then call ShowFx. EnterOver and OnDestroy destroy
 * the loaded objects, but only OnDestroy empties the map.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentManager : MonoBehaviour
{
    /// <summary>
    /// Holds one item's settings and the GameObjects it loads; Start must run before Trigger or
    /// Over can affect any object, since until then the object fields are null.
    /// </summary>
    private class Equip
    {
        int      mID;
        /// <summary>
        /// Lifetime passed to FXPool for the lasted effects, where 0 means the effect ends when its
        /// object goes inactive and other values count down one per battle frame message.
        /// </summary>
        int      mLifeRound;
        Vector3  mPosition;
        float    mTriggerRange;
        float    mEffectRange;
        bool     mVisible;
        int      mCircleType;
        GameObject mModelGo;
        GameObject mTriggerCircle;
        GameObject mEffectCircle;

        string   mModelName         = string.Empty;
        string   mTriggerTrapFxName = string.Empty;
        string   mTriggerTroopFxName= string.Empty;
        string   mLastedTrapFxName  = string.Empty;
        string   mLastedTroopFxName = string.Empty;

        /// <summary>
        /// Circle scale per unit of range, with z a tenth of x and y; a range of 10 gives a scale
        /// of (1.59, 1.59, 0.159).
        /// </summary>
        private Vector3 scaleNormal = new Vector3(0.159f, 0.159f, 0.0159f);

        public Equip(int id, 
                     int lifeRound,
                     float triggerRange, 
                     float effectRange, 
                     Vector3 position, 
                     bool visible, 
                     int circleType, 
                     string model,
                     string triggerTrapFx,
                     string triggerTroopFx,
                     string lastedTrapFx,
                     string lastedTroopFx)
        {
            mID = id;
            mTriggerRange = triggerRange;
            mEffectRange = effectRange;
            // Values above 1 are scaled by LogicDllInterface.GetFramesPerSecond(), so if it
            // returns 30 then 5 becomes 150; 0 and 1 are kept as they are, so 1 stays 1.
            if (lifeRound > 1)
                mLifeRound = lifeRound * LogicDllInterface.GetFramesPerSecond();
            else
                mLifeRound = lifeRound;
            mPosition = position;
            mVisible= visible;
            mCircleType = circleType;
            mModelName = model;
            mTriggerTrapFxName = triggerTrapFx;
            mTriggerTroopFxName= triggerTroopFx;
            mLastedTrapFxName = lastedTrapFx;
            mLastedTroopFxName = lastedTroopFx;
        }

        public void Start()
        {
            if (!string.IsNullOrEmpty(mModelName))
            {
                // The model is loaded only when a name is given; it is placed at mPosition and
                // shown or hidden according to mVisible.
                mModelGo = ResourceMgr.LoadResources(mModelName);
                mModelGo.transform.localPosition = mPosition;
                mModelGo.SetActive(mVisible);
            }

            // Circles are created only for visible items.
            if (mVisible)
            {
                // circleType works as two flags: an odd value shows the trigger circle, and a
                // nonzero circleType / 2 shows the effect circle. So 0 shows none, 1 the trigger
                // circle, 2 the effect circle and 3 both.
                bool bTriggerCircle = mCircleType % 2 == 0 ? false : true;
                bool bEffectCircle  = mCircleType / 2 == 0 ? false : true;

                if (bTriggerCircle)
                {
                    mTriggerCircle = ResourceMgr.LoadResources("Battlefield/trapCirclePrefab");
                    // Both circles use the same prefab, raised 0.2 above the item and differing
                    // only in scale.
                    mTriggerCircle.transform.position = mPosition + new Vector3(0, 0.2f, 0);
                    mTriggerCircle.transform.localScale = scaleNormal * mTriggerRange;
                }
                
                if (bEffectCircle)
                {
                    mEffectCircle = ResourceMgr.LoadResources("Battlefield/trapCirclePrefab");
                    mEffectCircle.transform.position = mPosition + new Vector3(0, 0.2f, 0);
                    mEffectCircle.transform.localScale = scaleNormal * mEffectRange;
                }
            }
        }

        public void Trigger(float posx,float posy)
        {
            // posx and posy go into x and z while y is kept; this point becomes the FXPool key for
            // the scene effects queued below.
            mPosition.x = posx;
            mPosition.z = posy;

            if (mModelGo != null && mModelGo.activeSelf == true)
                mModelGo.SetActive(false);

            if (mTriggerCircle != null)  
                mTriggerCircle.SetActive(false);

            if (mEffectCircle != null)
                mEffectCircle.SetActive(false);

            // The trigger effect is queued with lifetime 0, so it ends when its object
            // deactivates; the lasted effect uses mLifeRound.
            if (!string.IsNullOrEmpty(mTriggerTrapFxName))
            {
                Game.Instance().GetBattlefield().GetFxPool().AddSceneFx(mPosition, mTriggerTrapFxName, false, false, 0);
            }

            if (!string.IsNullOrEmpty(mLastedTrapFxName))
            {
                Game.Instance().GetBattlefield().GetFxPool().AddSceneFx(mPosition, mLastedTrapFxName, false, false, mLifeRound);
            }

            // ShowFx activates every queued entry in the pool that is not yet active, not only the
            // ones added here.
            Game.Instance().GetBattlefield().GetFxPool().ShowFx();
        }

        /// <summary>
        /// For an empty list nothing is queued, but ShowFx still runs.
        /// </summary>
        public void Trigger(List<int> tarWarrior)
        {
            for (int j = 0; j < tarWarrior.Count; j++ )
            {
                if (!string.IsNullOrEmpty(mTriggerTroopFxName))
                {
                    Game.Instance().GetBattlefield().GetFxPool().AddWarriorFx(tarWarrior[j], mTriggerTroopFxName, false, false, 0);
                }

                if (!string.IsNullOrEmpty(mLastedTroopFxName))
                {
                    // The lasted troop effect passes bUpdatePos true, so FXPool.Update keeps
                    // moving it to the warrior's commander.
                    Game.Instance().GetBattlefield().GetFxPool().AddWarriorFx(tarWarrior[j], mLastedTroopFxName, false, true,  mLifeRound);
                }
            }

            Game.Instance().GetBattlefield().GetFxPool().ShowFx();
        }

        /// <summary>
        /// Effects already queued in FXPool are not removed here and end on their own lifetimes;
        /// because each field is nulled, a second call does nothing.
        /// </summary>
        public void Over()
        {
            if (mModelGo != null)
            {
                mModelGo.SetActive(false);
                GameObject.Destroy(mModelGo);
                mModelGo = null;
            }

            if (mTriggerCircle != null)
            {
                GameObject.Destroy(mTriggerCircle);
                mTriggerCircle = null;
            }

            if (mEffectCircle != null)
            {
                GameObject.Destroy(mEffectCircle);
                mEffectCircle = null;
            }
        }

        public void SetPos(float posx, float posy)
        {
        }
    }

    private Dictionary<int, Equip> m_Equips = new Dictionary<int, Equip>();

	// Use this for initialization
	void Start () 
    {
        // Entries whose info is null are skipped and never enter the map.
        Dictionary<int, EquipInfo> sceneEquips = Singleton<SYSBattleSystem>.Instance().GetEquips();
        foreach (var item in sceneEquips)
        {
            int equipid = item.Key;
            EquipInfo info  = item.Value;
            if (info == null)
                continue;

            Equip equip = new Equip(equipid,
                                    info.lifeRound,
                                    info.triggerRange,
                                    info.effectRange,
                                    info.position,
                                    info.visible,
                                    info.circleType,
                                    info.model,
                                    info.modelTriggerFx,
                                    info.troopTriggerFx,
                                    info.modelLastedFx,
                                    info.troopLastedFx);

            equip.Start();

            m_Equips.Add(equipid, equip);
        }
	}

    public void AddEquip(int id)
    {
        // A duplicate id only logs an error; the existing entry is kept.
        if (m_Equips.ContainsKey(id))
        {
            Debug.LogError("Dup Equip:" + id);
            return;
        }

        // An id with no info is ignored without a log.
        EquipInfo info = Singleton<SYSBattleSystem>.Instance().GetEquipInfo(id);
        if (info != null)
        {
            Equip equip = new Equip(id,
                        info.lifeRound,
                        info.triggerRange,
                        info.effectRange,
                        info.position,
                        info.visible,
                        info.circleType,
                        info.model,
                        info.modelTriggerFx,
                        info.troopTriggerFx,
                        info.modelLastedFx,
                        info.troopLastedFx);

            equip.Start();

            m_Equips.Add(id, equip);
        }
    }

    /// <summary>
    /// Over is called on each entry before the map is cleared, so the loaded objects do not outlive
    /// the manager.
    /// </summary>
    void OnDestroy()
    {
        foreach (var item in m_Equips)
        {
            item.Value.Over();
        }
        
        m_Equips.Clear();
    }

    public void TriggerEquip(int id, float posx, float posy)
    {
        // Unknown ids are ignored.
        if (m_Equips.ContainsKey(id))
        {
            m_Equips[id].Trigger(posx,posy);
        }
    }

    public void TriggerWarrior(int id, List<int> tarWarriors)
    {
        if (m_Equips.ContainsKey(id))
        {
            m_Equips[id].Trigger(tarWarriors);
        }
    }

    /// <summary>
    /// The entry stays in the map after Over, so a later TriggerEquip still queues effects, and
    /// AddEquip with this id is still rejected as a duplicate.
    /// </summary>
    public void EnterOver(int id)
    {
        if (m_Equips.ContainsKey(id))
        {
            m_Equips[id].Over();
        }
    }
}
