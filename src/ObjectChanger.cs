/*
 * Applies timed scene edits listed in CSVChangeObject when a scene loads. On first use the items
 * are grouped by scene id. Then, for the loaded scene, each item whose begin-to-end window
 * contains the server time loads a prefab. That prefab is either left as a new object or put in
 * place of a named object, which is then destroyed. OnSceneLoaded is the entry point; Start does
 * nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ObjectChanger : MonoBehaviour
{
    /// <summary>
    /// Maps each scene id to that scene's items; it stays null until the first OnSceneLoaded.
    /// </summary>
    Dictionary<int, List<CSVChangeObject.Item>> m_kItemMap;
	// Use this for initialization
	void Start ()
    {
	}

    void initItemMap()
    {
        if (m_kItemMap != null)
            return;
        m_kItemMap = new Dictionary<int, List<CSVChangeObject.Item>>();
        foreach (var it in CSVChangeObject.Instance().m_kItems)
        {
            if (!m_kItemMap.ContainsKey(it.Value.sceneID))
            {
                m_kItemMap.Add(it.Value.sceneID, new List<CSVChangeObject.Item>());
            }
            m_kItemMap[it.Value.sceneID].Add(it.Value);
        }
    }

    public void OnSceneLoaded(int nLevel)
    {
        if (m_kItemMap == null)
            initItemMap();
        if (!m_kItemMap.ContainsKey(nLevel))
            return;
        foreach (var it in m_kItemMap[nLevel])
        {
            DateTime kBeginTime = new DateTime(it.beginYear, it.beginMonth, it.beginDay, it.beginHour, it.beginMinute, it.beginSecond);
            DateTime kEndTime = new DateTime(it.endYear, it.endMonth, it.endDay, it.endHour, it.endMinute, it.endSecond);
            
            // Both ends of the window count as inside, since only strictly earlier or strictly
            // later times are skipped.
            if (Singleton<UT_TimeSystem>.Instance().GetServerDateTime().Ticks < kBeginTime.Ticks)
                continue;
            if (Singleton<UT_TimeSystem>.Instance().GetServerDateTime().Ticks > kEndTime.Ticks)
                continue;
            GameObject kNew = ResourceMgr.LoadResources(it.prefabName);
            if (kNew == null)
            {
                continue;
            }
            // A new object gets a transform only when transformType is 2; loadType values other
            // than 1 and 2 leave the loaded prefab untouched.
            if (it.loadType == 2)     //新建
            {
                if (it.transformType == 2)
                {
                    StringHelper.SetTransform(kNew.transform, it.transform);
                }
            }
            else if (it.loadType == 1)//替换
            {
                GameObject kOld = GameObject.Find(it.gameObjectName);
                if (kOld == null)
                {
                    continue;
                }
                // When the old object has a parent, the replacement takes it before local values
                // are copied, so the copied position, rotation and scale refer to the same frame.
                if (kOld.transform.parent != null)
                {
                    kNew.transform.parent = kOld.transform.parent;
                }
                if (it.transformType == 1)
                {
                    kNew.transform.localPosition = kOld.transform.localPosition;
                    kNew.transform.localRotation = kOld.transform.localRotation;
                    kNew.transform.localScale = kOld.transform.localScale;
                }
                else if (it.transformType == 2)
                {
                    StringHelper.SetTransform(kNew.transform, it.transform);
                }
                GameObject.Destroy(kOld);
            }
        }
        
    }
}
