using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The prefabs some of the tests need, standing in for the engine assets that are not here: the
/// blank object Resources gives for a missing prefab gets the panel's component, and every widget
/// and object field of it that the prefab would have filled gets a child of its own (a GameObject,
/// or one with the field's component). The prefab is kept under an inactive object, as an asset
/// outside the scene is, so only its instances wake and run.
/// </summary>
public static class PanelAssets
{
    static GameObject ms_kShelf;

    public static T Give<T>(string strPath) where T : MonoBehaviour
    {
        return Give<T>(strPath, null);
    }

    /// <summary>
    /// The prefab at strPath with a T on it; kSetup fills what the plain children don't (its items
    /// and their widgets). A prefab already given is kept as it is.
    /// </summary>
    public static T Give<T>(string strPath, Action<T> kSetup) where T : MonoBehaviour
    {
        // loaded as the game's loaders load it (the same cached asset)
        GameObject kPrefab = (GameObject)Resources.Load(strPath);
        T kPanel = kPrefab.GetComponent<T>();
        if (kPanel != null)
        {
            return kPanel;
        }
        kPrefab.transform.parent = Shelf().transform;
        kPanel = kPrefab.AddComponent<T>();
        Fill(kPanel);
        if (kSetup != null)
        {
            kSetup(kPanel);
        }
        return kPanel;
    }

    /// <summary>
    /// Gives each object and widget field of kComponent that has none an object of its own under
    /// it (arrays element by element).
    /// </summary>
    public static void Fill(Component kComponent)
    {
        for (Type kType = kComponent.GetType(); kType != null && kType != typeof(MonoBehaviour); kType = kType.BaseType)
        {
            foreach (FieldInfo kField in kType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (kField.FieldType.IsArray)
                {
                    Array kArray = kField.GetValue(kComponent) as Array;
                    Type kElement = kField.FieldType.GetElementType();
                    if (kArray == null || !IsPart(kElement))
                    {
                        continue;
                    }
                    for (int i = 0; i < kArray.Length; i++)
                    {
                        if (IsMissing(kArray.GetValue(i)))
                        {
                            kArray.SetValue(Part(kComponent.gameObject, kField.Name + i, kElement), i);
                        }
                    }
                }
                else if (IsPart(kField.FieldType) && IsMissing(kField.GetValue(kComponent)))
                {
                    kField.SetValue(kComponent, Part(kComponent.gameObject, kField.Name, kField.FieldType));
                }
            }
        }
    }

    /// <summary>
    /// A child of kParent named strName, with a T on it.
    /// </summary>
    public static T Child<T>(GameObject kParent, string strName) where T : Component
    {
        return (T)Part(kParent, strName, typeof(T));
    }

    static bool IsPart(Type kType)
    {
        return kType == typeof(GameObject) || (typeof(Component).IsAssignableFrom(kType) && !kType.IsAbstract && kType != typeof(Transform));
    }

    static bool IsMissing(object kValue)
    {
        if (kValue == null)
        {
            return true;
        }
        // A widget made with new in a field initialiser is on no object until the prefab fills it.
        Component kComponent = kValue as Component;
        return kComponent != null && (object)kComponent.gameObject == null;
    }

    static object Part(GameObject kParent, string strName, Type kType)
    {
        GameObject kChild = new GameObject(strName);
        kChild.transform.parent = kParent.transform;
        if (kType == typeof(GameObject))
        {
            return kChild;
        }
        return kChild.AddComponent(kType);
    }

    static GameObject Shelf()
    {
        if (ms_kShelf == null)
        {
            ms_kShelf = new GameObject("PanelAssets");
            ms_kShelf.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(ms_kShelf);
        }
        return ms_kShelf;
    }
}

/// <summary>
/// The info system's message boxes (SYSInfoSystem.AddUIMessageNotice): one shows at a time, the
/// others wait their turn.
/// </summary>
public static class MessageBoxes
{
    public static void Give()
    {
        PanelAssets.Give<UIMessageBox>("UI/UI_MessageBox_Prefab");
    }

    /// <summary>
    /// The texts of the boxes open now, then of those waiting.
    /// </summary>
    public static List<string> Texts()
    {
        List<string> kTexts = new List<string>();
        foreach (UIMessageBox kBox in UnityEngine.Object.FindObjectsOfType(typeof(UIMessageBox)))
        {
            kTexts.Add(kBox.m_mainMessage.text);
        }
        kTexts.AddRange(SYSInfoSystem.Instance().m_kMessageBoxStringList);
        return kTexts;
    }

    /// <summary>
    /// Closes the open boxes (as their button does) and drops the waiting ones.
    /// </summary>
    public static void CloseAll()
    {
        SYSInfoSystem.Instance().m_kMessageBoxStringList.Clear();
        foreach (UIMessageBox kBox in UnityEngine.Object.FindObjectsOfType(typeof(UIMessageBox)))
        {
            kBox.SendMessage("OnReturn");
        }
    }
}
