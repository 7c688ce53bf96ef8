using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The prefabs the tests need, standing in for the engine assets that are not here: the blank
/// object Resources gives for a missing prefab gets the panel's script, and every object, widget
/// and script field of it that the prefab would have filled gets a child of its own (a
/// GameObject, or one with the field's component). The prefab is kept under an inactive object,
/// as an asset outside the scene is, so only its instances wake and run. A prefab given here
/// stays until Drop; one given through GivenAssets goes with the test.
/// </summary>
public static class PanelAssets
{
    /// <summary>
    /// The wait overlay (UIBaffle), which the systems load before they send a request.
    /// </summary>
    public const string WaitOverlay = "UI/UI_BAFFLE_Prefab";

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
    /// A prefab whose instances stay inactive: the game calls their methods, their own frames
    /// don't run.
    /// </summary>
    public static T GiveInactive<T>(string strPath) where T : MonoBehaviour
    {
        return Give<T>(strPath, delegate(T kPanel) { kPanel.gameObject.SetActive(false); });
    }

    public static void GiveWaitOverlay()
    {
        Give<UIBaffle>(WaitOverlay);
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

    public static T Open<T>() where T : MonoBehaviour
    {
        return Open<T>(null);
    }

    /// <summary>
    /// A panel, or a part of one that is no prefab of its own (a button, a store item), as its
    /// prefab would put it in the scene: filled while inactive, then active (Awake, OnEnable;
    /// Start on the next frame). kSetup fills what the plain children don't (the length of an
    /// array the prefab sizes).
    /// </summary>
    public static T Open<T>(Action<T> kSetup) where T : MonoBehaviour
    {
        GameObject kObject = new GameObject(typeof(T).Name);
        kObject.SetActive(false);
        T kPanel = kObject.AddComponent<T>();
        Fill(kPanel);
        if (kSetup != null)
        {
            kSetup(kPanel);
        }
        kObject.SetActive(true);
        return kPanel;
    }

    /// <summary>
    /// The texts of the info system's message boxes (SYSInfoSystem.AddUIMessageNotice) shown since
    /// the last CloseMessages (a simple one closes itself after two seconds), then of those
    /// waiting their turn.
    /// </summary>
    public static List<string> Messages()
    {
        List<string> kTexts = new List<string>();
        foreach (UIMessageBox kBox in MessageBoxRecorder.ms_kShown)
        {
            kTexts.Add(kBox.m_mainMessage.text);
        }
        kTexts.AddRange(SYSInfoSystem.Instance().m_kMessageBoxStringList);
        return kTexts;
    }

    /// <summary>
    /// No message box open or waiting, and none shown so far.
    /// </summary>
    public static void CloseMessages()
    {
        SYSInfoSystem.Instance().m_kMessageBoxStringList.Clear();
        foreach (UIMessageBox kBox in UnityEngine.Object.FindObjectsOfType(typeof(UIMessageBox)))
        {
            UnityEngine.Object.DestroyImmediate(kBox.gameObject);
        }
        MessageBoxRecorder.ms_kShown.Clear();
        Singleton<UIManager>.Instance().OnCloseMessageUI();
        SYSInfoSystem.Instance().SetShowUIManage(false);
    }

    public static void Fill(Component kComponent)
    {
        Fill(kComponent, new List<Component>(), 2);
    }

    /// <summary>
    /// Gives each object, widget and script field of kComponent (public or serialized) that has
    /// none an object of its own under it, as the prefab wires them: arrays element by element (an
    /// array or list the prefab leaves empty is an empty one), a script's own fields too, nDepth
    /// levels down; a field that names a script above it is that script (a page's link back to
    /// its screen).
    /// </summary>
    static void Fill(Component kComponent, List<Component> kAbove, int nDepth)
    {
        kAbove.Add(kComponent);
        for (Type kType = kComponent.GetType(); kType != null && kType != typeof(MonoBehaviour) && kType != typeof(Component); kType = kType.BaseType)
        {
            foreach (FieldInfo kField in kType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!kField.IsPublic && kField.GetCustomAttribute(typeof(SerializeField)) == null)
                {
                    continue;
                }
                Type kFieldType = kField.FieldType;
                if (kFieldType.IsArray)
                {
                    Array kArray = kField.GetValue(kComponent) as Array;
                    // the array's own element type: a UISprite[] may hold UIFilledSprites
                    Type kElement = kArray != null ? kArray.GetType().GetElementType() : kFieldType.GetElementType();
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
                            kArray.SetValue(Part(kComponent.transform, kField.Name + i, kElement, kAbove, nDepth), i);
                        }
                    }
                }
                else if (kFieldType.IsGenericType && kFieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    if (kField.GetValue(kComponent) == null)
                    {
                        kField.SetValue(kComponent, Activator.CreateInstance(kFieldType));
                    }
                }
                else if (IsPart(kFieldType) && IsMissing(kField.GetValue(kComponent)))
                {
                    Component kLink = null;
                    foreach (Component kUp in kAbove)
                    {
                        if (kUp is MonoBehaviour && kFieldType.IsAssignableFrom(kUp.GetType()))
                        {
                            kLink = kUp;
                        }
                    }
                    kField.SetValue(kComponent, kLink != null ? kLink : Part(kComponent.transform, kField.Name, kFieldType, kAbove, nDepth));
                }
            }
        }
    }

    /// <summary>
    /// A child of kParent named strName, with a T on it.
    /// </summary>
    public static T Child<T>(GameObject kParent, string strName) where T : Component
    {
        return (T)Part(kParent.transform, strName, typeof(T), null, 0);
    }

    /// <summary>
    /// nCount children of kOwner, each with a T: the entries of an array field.
    /// </summary>
    public static T[] Children<T>(Component kOwner, int nCount) where T : Component
    {
        T[] arrChildren = new T[nCount];
        for (int i = 0; i < nCount; i++)
        {
            arrChildren[i] = Child<T>(kOwner.gameObject, typeof(T).Name + i);
        }
        return arrChildren;
    }

    static bool IsPart(Type kType)
    {
        return kType == typeof(GameObject) || (typeof(Component).IsAssignableFrom(kType) && !kType.IsAbstract);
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

    static object Part(Transform kParent, string strName, Type kType, List<Component> kAbove, int nDepth)
    {
        GameObject kChild = new GameObject(strName);
        kChild.transform.parent = kParent;
        if (kType == typeof(GameObject))
        {
            // the panels animate the objects they refer to
            kChild.AddComponent<Animation>();
            return kChild;
        }
        Component kPart = kChild.AddComponent(kType);
        if (nDepth > 0 && kPart is MonoBehaviour)
        {
            Fill(kPart, new List<Component>(kAbove), nDepth - 1);
        }
        return kPart;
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
        GameObject kPrefab = Give<UIMessageBox>("UI/UI_MessageBox_Prefab").gameObject;
        if (kPrefab.GetComponent<MessageBoxRecorder>() == null)
        {
            kPrefab.AddComponent<MessageBoxRecorder>();
        }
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
/// Put on the message box's prefab by the tests: each box made from it is noted as it is made,
/// so that its text can be read after it has closed.
/// </summary>
public class MessageBoxRecorder : MonoBehaviour
{
    public static List<UIMessageBox> ms_kShown = new List<UIMessageBox>();

    void Awake()
    {
        ms_kShown.Add(GetComponent<UIMessageBox>());
    }
}
