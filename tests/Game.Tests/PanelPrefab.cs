using System.Reflection;
using UnityEngine;

/// <summary>
/// A panel's prefab as a test makes it (prefabs are engine assets and are not here): the blank
/// object Resources gives for the path, with the panel's script on it and, for each public object
/// field of the script, a child object (with the widget the field asks for), so that the game's
/// own code can load the panel, fill it and press its buttons. Drop gives the blank object back.
/// </summary>
public static class PanelPrefab
{
    public static GameObject Make<T>(string strPath) where T : MonoBehaviour
    {
        GameObject kPrefab = (GameObject)Resources.Load(strPath);
        if (kPrefab.GetComponent<T>() != null)
        {
            return kPrefab;
        }
        Fill<T>(kPrefab);
        return kPrefab;
    }

    /// <summary>
    /// A part of a panel that is no prefab of its own (a button on a screen), in the scene.
    /// </summary>
    public static T Build<T>() where T : MonoBehaviour
    {
        return Fill<T>(new GameObject(typeof(T).Name));
    }

    static T Fill<T>(GameObject kPrefab) where T : MonoBehaviour
    {
        // Built inactive, so nothing of it runs before it is whole.
        kPrefab.SetActive(false);
        T kPanel = kPrefab.AddComponent<T>();
        foreach (FieldInfo kField in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            bool bObject = kField.FieldType == typeof(GameObject);
            bool bWidget = typeof(Component).IsAssignableFrom(kField.FieldType) && !kField.FieldType.IsAbstract;
            if (!bObject && !bWidget)
            {
                continue;
            }
            GameObject kChild = new GameObject(kField.Name);
            kChild.transform.parent = kPrefab.transform;
            kField.SetValue(kPanel, bObject ? (object)kChild : kChild.AddComponent(kField.FieldType));
        }
        kPrefab.SetActive(true);
        return kPanel;
    }

    public static void Drop(string strPath)
    {
        GameObject kPrefab = (GameObject)Resources.Load(strPath);
        Resources.UnloadAsset(kPrefab);
        Object.Destroy(kPrefab);
    }
}

/// <summary>
/// The notices the game tells the player while it lives (SYSInfoSystem queues them and shows
/// them one at a time in the message box, whose prefab it makes): told now or waiting their turn.
/// Disposing closes the boxes, forgets the notices still waiting and drops the prefab.
/// </summary>
public class ShownNotices : System.IDisposable
{
    const string MessageBox = "UI/UI_MessageBox_Prefab";

    public ShownNotices()
    {
        PanelPrefab.Make<UIMessageBox>(MessageBox);
    }

    public bool Told(string strText)
    {
        if (SYSInfoSystem.Instance().m_kMessageBoxStringList.Contains(strText))
        {
            return true;
        }
        foreach (UIMessageBox kBox in Object.FindObjectsOfType<UIMessageBox>())
        {
            if (kBox.m_mainMessage.text == strText)
            {
                return true;
            }
        }
        return false;
    }

    public void Dispose()
    {
        SYSInfoSystem.Instance().m_kMessageBoxStringList.Clear();
        foreach (UIMessageBox kBox in Object.FindObjectsOfType<UIMessageBox>())
        {
            Object.Destroy(kBox.gameObject);
        }
        SYSInfoSystem.Instance().SetShowUIManage(false);
        PanelPrefab.Drop(MessageBox);
    }
}
