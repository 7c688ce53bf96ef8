using System.Reflection;
using UnityEngine;

/// <summary>
/// A prefab the game loads, as a test makes it (prefabs are engine assets and are not here): the
/// blank object Resources gives for the path, with the script the game looks for on it and a child
/// object (with the widget asked for) for each public object field of the script. The wait overlay
/// (UIBaffle), which the systems load before they send a request, is one. Drop gives the blank
/// object back.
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
        kPrefab.SetActive(false);
        T kScript = kPrefab.AddComponent<T>();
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
            kField.SetValue(kScript, bObject ? (object)kChild : kChild.AddComponent(kField.FieldType));
        }
        kPrefab.SetActive(true);
        return kPrefab;
    }

    public static void AddWaitOverlay()
    {
        Add<UIBaffle>(WaitOverlay);
    }

    public static void Drop(string strPath)
    {
        GameObject kPrefab = (GameObject)Resources.Load(strPath);
        Resources.UnloadAsset(kPrefab);
        Object.Destroy(kPrefab);
    }
}
