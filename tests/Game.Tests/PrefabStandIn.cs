using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A prefab the game loads, as a test makes it (prefabs are engine assets and are not here): the
/// blank object Resources gives for the path, with the script the game looks for on it and a child
/// object (with the widget or page asked for) for each public object field of the script. The
/// wait overlay (UIBaffle), which the systems load before they send a request, is one. A prefab's
/// scripts do not run, only its instances': it is kept under an inactive holder. Drop gives the
/// blank object back.
/// </summary>
public static class PrefabStandIn
{
    public const string WaitOverlay = "UI/UI_BAFFLE_Prefab";

    public static GameObject Add<T>(string strPath) where T : MonoBehaviour
    {
        GameObject kPrefab = (GameObject)Resources.Load(strPath);
        if (kPrefab.GetComponent<T>() != null)
        {
            return kPrefab;
        }
        GameObject kHolder = new GameObject("Prefab " + strPath);
        kHolder.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(kHolder);
        kPrefab.transform.parent = kHolder.transform;
        T kScript = kPrefab.AddComponent<T>();
        Fill(kScript, new List<MonoBehaviour>(), 0);
        return kPrefab;
    }

    /// <summary>
    /// An object of the scene with the script and its parts, as a panel's template item is (a
    /// store item, say, which the panel clones).
    /// </summary>
    public static T Make<T>(string strName) where T : MonoBehaviour
    {
        GameObject kObj = new GameObject(strName);
        kObj.SetActive(false);
        T kScript = kObj.AddComponent<T>();
        Fill(kScript, new List<MonoBehaviour>(), 0);
        kObj.SetActive(true);
        return kScript;
    }

    /// <summary>
    /// A child object for each public object field of the script; the game's own scripts among
    /// them get theirs too, and a field that names a script above them is that script (a page's
    /// link back to its screen).
    /// </summary>
    static void Fill(MonoBehaviour kScript, List<MonoBehaviour> kAbove, int nDepth)
    {
        kAbove.Add(kScript);
        foreach (FieldInfo kField in kScript.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type kType = kField.FieldType;
            bool bObject = kType == typeof(GameObject);
            bool bWidget = typeof(Component).IsAssignableFrom(kType) && !kType.IsAbstract;
            if (!bObject && !bWidget)
            {
                continue;
            }
            MonoBehaviour kLink = null;
            foreach (MonoBehaviour kUp in kAbove)
            {
                if (kType.IsAssignableFrom(kUp.GetType()))
                {
                    kLink = kUp;
                }
            }
            if (kLink != null)
            {
                kField.SetValue(kScript, kLink);
                continue;
            }
            GameObject kChild = new GameObject(kField.Name);
            kChild.transform.parent = kScript.transform;
            if (bObject)
            {
                kField.SetValue(kScript, kChild);
                continue;
            }
            Component kPart = kChild.AddComponent(kType);
            kField.SetValue(kScript, kPart);
            if (kPart is MonoBehaviour && kType.Assembly == typeof(UIBaffle).Assembly && nDepth < 2)
            {
                Fill((MonoBehaviour)kPart, new List<MonoBehaviour>(kAbove), nDepth + 1);
            }
        }
    }

    public static void AddWaitOverlay()
    {
        Add<UIBaffle>(WaitOverlay);
    }

    public static void Drop(string strPath)
    {
        GameObject kPrefab = (GameObject)Resources.Load(strPath);
        Resources.UnloadAsset(kPrefab);
        if (kPrefab.transform.parent != null)
        {
            UnityEngine.Object.Destroy(kPrefab.transform.parent.gameObject);
        }
        UnityEngine.Object.Destroy(kPrefab);
    }
}
