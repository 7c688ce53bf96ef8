using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the battle scene's engine assets hold for the battle to play here: the scene's main
/// camera, and the battle's UI prefabs with their script and the widgets it references (children
/// made for each reference the prefab would wire). The prefabs stay inactive as assets do.
/// </summary>
public static class BattleScene
{
    static bool ms_bPrepared = false;

    public static void Prepare()
    {
        if (ms_bPrepared)
        {
            return;
        }
        ms_bPrepared = true;
        MessageDispatcher.Instance().m_kSceneChanged += delegate(ELevel eLevel)
        {
            if (eLevel == ELevel.LVL_BattleField_0 || eLevel == ELevel.LVL_BattleField_1)
            {
                GameObject kCamera = new GameObject("Main Camera");
                kCamera.tag = "MainCamera";
                kCamera.AddComponent<Camera>();
                kCamera.AddComponent<Animation>();
            }
        };
        Prefab("UI/UI_BATTLEFIELD_Prefab", typeof(UIBattlefield));
        Prefab("UI/UI_HP_BAR_Prefab", typeof(UIHPBarMgr));
        Prefab("UI/UI_SKILL_CAST_Prefab", typeof(UISkillCast));
        Prefab("UI/UI_DEATH_Prefab", typeof(UIDeath));
        Prefab("UI/UI_BATTLE_RESULT_Prefab", typeof(UIBattleResult));
    }

    static void Prefab(string strPath, Type kScript)
    {
        GameObject kPrefab = (GameObject)Resources.Load(strPath);
        if (kPrefab.GetComponent(kScript) != null)
        {
            return;
        }
        // Inactive: neither the asset's script nor its instances' run by themselves (their
        // inner layout is not made here); the battle calls them.
        kPrefab.SetActive(false);
        Component kComponent = kPrefab.AddComponent(kScript);
        Wire(kComponent, kPrefab.transform, 2);
    }

    // A referenced object of a UI prefab: the panels animate them.
    static GameObject ChildObject(Transform kParent, string strName)
    {
        GameObject kChild = new GameObject(strName);
        kChild.transform.parent = kParent;
        kChild.AddComponent<Animation>();
        return kChild;
    }

    static Component Child(Transform kParent, string strName, Type kType, int nDepth)
    {
        GameObject kChild = new GameObject(strName);
        kChild.transform.parent = kParent;
        Component kValue = kType == typeof(Transform) ? kChild.transform : kChild.AddComponent(kType);
        if (nDepth > 0 && kValue is MonoBehaviour)
        {
            Wire(kValue, kChild.transform, nDepth - 1);
        }
        return kValue;
    }

    static void Wire(Component kComponent, Transform kParent, int nDepth)
    {
        for (Type t = kComponent.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
        {
            foreach (FieldInfo kField in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!kField.IsPublic && kField.GetCustomAttribute(typeof(SerializeField)) == null)
                {
                    continue;
                }
                Type kType = kField.FieldType;
                object kOld = kField.GetValue(kComponent);
                if (kOld != null)
                {
                    Array kArray = kOld as Array;
                    if (kArray != null && kType.GetElementType() == typeof(GameObject))
                    {
                        for (int i = 0; i < kArray.Length; i++)
                        {
                            if (kArray.GetValue(i) == null)
                            {
                                kArray.SetValue(ChildObject(kParent, kField.Name + i), i);
                            }
                        }
                    }
                    else if (kArray != null && typeof(Component).IsAssignableFrom(kType.GetElementType()))
                    {
                        for (int i = 0; i < kArray.Length; i++)
                        {
                            if (kArray.GetValue(i) == null)
                            {
                                kArray.SetValue(Child(kParent, kField.Name + i, kType.GetElementType(), nDepth), i);
                            }
                        }
                    }
                    continue;
                }
                if (kType == typeof(GameObject))
                {
                    kField.SetValue(kComponent, ChildObject(kParent, kField.Name));
                }
                else if (typeof(Component).IsAssignableFrom(kType) && !kType.IsAbstract)
                {
                    kField.SetValue(kComponent, Child(kParent, kField.Name, kType, nDepth));
                }
                else if (kType.IsGenericType && kType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    kField.SetValue(kComponent, Activator.CreateInstance(kType));
                }
                else if (kType.IsArray)
                {
                    kField.SetValue(kComponent, Array.CreateInstance(kType.GetElementType(), 0));
                }
            }
        }
    }
}
