using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The prefabs the tests need, standing in for the engine assets that are not here: the blank
/// object Resources gives for a missing prefab gets the panel's component, and every widget and
/// object field of it that the prefab would have filled gets a child of its own (a GameObject, or
/// one with the field's component). The prefab is kept under an inactive object, as an asset
/// outside the scene is, so only its instances wake and run. A prefab given here stays; one given
/// through GivenAssets goes with the test.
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
        GameObject kPrefab = Prefab(strPath);
        T kPanel = kPrefab.GetComponent<T>();
        if (kPanel != null)
        {
            return kPanel;
        }
        kPanel = kPrefab.AddComponent<T>();
        Fill(kPanel);
        if (kSetup != null)
        {
            kSetup(kPanel);
        }
        return kPanel;
    }

    /// <summary>
    /// The prefab at strPath, as the game's loaders load it (the same cached asset), put away
    /// outside the scene.
    /// </summary>
    public static GameObject Prefab(string strPath)
    {
        GameObject kPrefab = (GameObject)Resources.Load(strPath);
        if (kPrefab.transform.parent == null)
        {
            kPrefab.transform.parent = Shelf().transform;
        }
        return kPrefab;
    }

    /// <summary>
    /// Gives the blank object back: the next load of strPath is a new blank one.
    /// </summary>
    public static void Drop(string strPath)
    {
        GameObject kPrefab = (GameObject)Resources.Load(strPath);
        Resources.UnloadAsset(kPrefab);
        UnityEngine.Object.DestroyImmediate(kPrefab);
    }

    /// <summary>
    /// The texts of the info system's message boxes (SYSInfoSystem.AddUIMessageNotice) open now,
    /// then of those waiting their turn.
    /// </summary>
    public static List<string> Messages()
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
    /// No message box open or waiting.
    /// </summary>
    public static void CloseMessages()
    {
        SYSInfoSystem.Instance().m_kMessageBoxStringList.Clear();
        foreach (UIMessageBox kBox in UnityEngine.Object.FindObjectsOfType(typeof(UIMessageBox)))
        {
            UnityEngine.Object.DestroyImmediate(kBox.gameObject);
        }
        Singleton<UIManager>.Instance().OnCloseMessageUI();
        SYSInfoSystem.Instance().SetShowUIManage(false);
    }

    /// <summary>
    /// Gives each object and widget field of kComponent that has none an object of its own under
    /// it (arrays element by element; an array the prefab leaves empty is an empty one).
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
                    if (kArray == null)
                    {
                        // a serialized array is never null: an empty one, as the engine gives
                        kField.SetValue(kComponent, Array.CreateInstance(kElement, 0));
                        continue;
                    }
                    if (!IsPart(kElement))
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
/// The prefabs one test gives (PanelAssets), taken away with what the test left of them when it
/// is disposed: message boxes closed and forgotten, the ticker and pop-ups the game made from them
/// gone, the blank objects given back, so that the next test finds the game as the start left it.
/// </summary>
public class GivenAssets : IDisposable
{
    List<string> m_kGiven = new List<string>();
    List<GameObject> m_kLeftOver = new List<GameObject>();
    bool m_bMessageBoxes = false;

    public T Give<T>(string strPath) where T : MonoBehaviour
    {
        return Give<T>(strPath, null);
    }

    public T Give<T>(string strPath, Action<T> kSetup) where T : MonoBehaviour
    {
        Prefab(strPath);
        return PanelAssets.Give<T>(strPath, kSetup);
    }

    public GameObject Prefab(string strPath)
    {
        if (!m_kGiven.Contains(strPath))
        {
            m_kGiven.Add(strPath);
        }
        return PanelAssets.Prefab(strPath);
    }

    /// <summary>
    /// Something the game made from a given prefab and keeps (a ticker, a pop-up), taken away
    /// with the prefabs.
    /// </summary>
    public void LeftOver(GameObject kObject)
    {
        if (kObject != null && !m_kLeftOver.Contains(kObject))
        {
            m_kLeftOver.Add(kObject);
        }
    }

    /// <summary>
    /// The info system's message boxes: one shows at a time, the others wait their turn.
    /// </summary>
    public void GiveMessageBoxes()
    {
        Give<UIMessageBox>("UI/UI_MessageBox_Prefab");
        m_bMessageBoxes = true;
    }

    /// <summary>
    /// The news ticker at the top of the screen (UIManager.ShowNoticeUI), which UIManager makes
    /// once: a ticker made before it had its prefab is a blank object, and goes, so that the next
    /// notice makes it again from the prefab.
    /// </summary>
    public void GiveTicker()
    {
        Give<UINotice>("UI/UI_NOTICE_Prefab");
        GameObject kBlank = GameObject.Find("UI_NOTICE_Prefab(Clone)");
        if (kBlank != null && kBlank.GetComponent<UINotice>() == null)
        {
            UnityEngine.Object.DestroyImmediate(kBlank);
        }
    }

    /// <summary>
    /// The ticker while it shows something (it hides itself when it has nothing left).
    /// </summary>
    public UINotice Ticker()
    {
        UINotice kTicker = (UINotice)UnityEngine.Object.FindObjectOfType(typeof(UINotice));
        if (kTicker != null)
        {
            LeftOver(kTicker.gameObject);
        }
        return kTicker;
    }

    public void Dispose()
    {
        if (m_bMessageBoxes)
        {
            PanelAssets.CloseMessages();
        }
        foreach (GameObject kObject in m_kLeftOver)
        {
            if (kObject != null)
            {
                UnityEngine.Object.DestroyImmediate(kObject);
            }
        }
        foreach (string strPath in m_kGiven)
        {
            PanelAssets.Drop(strPath);
        }
    }
}

/// <summary>
/// GameRun.Login returns once the city is entered; the player's data of the start may still be
/// on its way then. This waits for all of it: the friend list comes last, and the card system
/// reads its cards on the frame after they came.
/// </summary>
public static class StartData
{
    public static void Login(GameRun kRun)
    {
        kRun.Login();
        Xunit.Assert.True(kRun.RunUntil(delegate()
        {
            return PlayerData.Instance().GetDataObject(DataTypeIndex.DTI_FriendAsset) != null
                && Singleton<SYSCardSystem>.Instance().FindOneCard(1) != null
                && SYSInfoSystem.Instance().GetMoney() > 0;
        }), "the player's data of the start did not all come");
    }
}
