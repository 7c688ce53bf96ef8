// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// NGUITools: adding a copy of a prefab under a parent, and finding components and cameras up and
// around the object tree.
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// Instantiates prefab (an empty object when prefab is null) under parent at the parent's
    /// origin with unit scale, on the parent's layer.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// The first T on go or on one of its parents.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        Transform t = go.transform;
        while (t != null)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
            t = t.parent;
        }
        return null;
    }

    /// <summary>
    /// The camera that draws layer: a UI camera first, then any camera of the scene.
    /// </summary>
    public static Camera FindCameraForLayer(int layer)
    {
        UICamera uc = UICamera.FindCameraForLayer(layer);
        if (uc != null) return uc.cachedCamera;

        int mask = 1 << layer;
        Camera[] cameras = (Camera[])Object.FindObjectsOfType(typeof(Camera));
        for (int i = 0; i < cameras.Length; ++i)
        {
            if ((cameras[i].cullingMask & mask) != 0) return cameras[i];
        }
        return null;
    }
}
