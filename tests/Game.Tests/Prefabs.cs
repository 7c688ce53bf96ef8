using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the engine assets would hold for a panel to run here (prefabs are engine assets and are
/// not in the tree): the panel's script on an object, each object, widget and script it references
/// (its public and serialized fields) made as a child, as the prefab wires them. Assets are kept
/// under an inactive holder, as an asset's scripts don't run; their instances do.
/// </summary>
public static class Prefabs
{
    static GameObject ms_kHolder = null;

    static Transform Holder()
    {
        if (ms_kHolder == null)
        {
            ms_kHolder = new GameObject("TestPrefabs");
            ms_kHolder.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(ms_kHolder);
        }
        return ms_kHolder.transform;
    }

    /// <summary>
    /// The prefab Resources.Load gives for strPath, with its script. An inactive prefab's
    /// instances stay inactive: the game calls their methods, their own frames don't run. The
    /// fields named in arrLeftEmpty stay empty, as the prefab leaves them (set only where the
    /// panel is used inside another).
    /// </summary>
    public static GameObject Asset(string strPath, Type kScript, bool bActive, params string[] arrLeftEmpty)
    {
        GameObject kPrefab = (GameObject)Resources.Load(strPath);
        if (kPrefab.GetComponent(kScript) != null)
        {
            return kPrefab;
        }
        kPrefab.transform.parent = Holder();
        Component kComponent = kPrefab.AddComponent(kScript);
        Wire(kComponent, kPrefab.transform, 2);
        foreach (string strField in arrLeftEmpty)
        {
            kScript.GetField(strField).SetValue(kComponent, null);
        }
        kPrefab.SetActive(bActive);
        return kPrefab;
    }

    /// <summary>
    /// A panel as its prefab would put it in the scene: wired, then active (Awake, OnEnable; Start
    /// on the next frame).
    /// </summary>
    public static T Open<T>() where T : Component
    {
        return Open<T>(null);
    }

    /// <summary>
    /// kSetup fills what the plain children don't (the length of an array the prefab sizes).
    /// </summary>
    public static T Open<T>(Action<T> kSetup) where T : Component
    {
        GameObject kPanel = new GameObject(typeof(T).Name);
        kPanel.transform.parent = Holder();
        T kScript = kPanel.AddComponent<T>();
        Wire(kScript, kPanel.transform, 2);
        if (kSetup != null)
        {
            kSetup(kScript);
        }
        kPanel.transform.parent = null;
        return kScript;
    }

    /// <summary>
    /// nCount children of kOwner, each with a T: the entries of an array field.
    /// </summary>
    public static T[] Children<T>(Component kOwner, int nCount) where T : Component
    {
        T[] arrChildren = new T[nCount];
        for (int i = 0; i < nCount; i++)
        {
            arrChildren[i] = (T)Child(kOwner.transform, typeof(T).Name + i, typeof(T), 0);
        }
        return arrChildren;
    }

    // A referenced object of a panel: the panels animate them.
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
                Component kOldComponent = kOld as Component;
                if (kOldComponent != null && (object)kOldComponent.gameObject == null)
                {
                    // made with new in the script (a prefab wires its own widget there)
                    kOld = null;
                }
                if (kOld != null)
                {
                    Array kArray = kOld as Array;
                    if (kArray == null)
                    {
                        continue;
                    }
                    Type kElement = kType.GetElementType();
                    for (int i = 0; i < kArray.Length; i++)
                    {
                        if (kArray.GetValue(i) != null)
                        {
                            continue;
                        }
                        if (kElement == typeof(GameObject))
                        {
                            kArray.SetValue(ChildObject(kParent, kField.Name + i), i);
                        }
                        else if (typeof(Component).IsAssignableFrom(kElement) && !kElement.IsAbstract)
                        {
                            kArray.SetValue(Child(kParent, kField.Name + i, kElement, nDepth), i);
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
