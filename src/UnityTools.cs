using UnityEngine;

public class UnityTools
{
    /// <summary>
    /// A new empty object under parent, at the parent's origin with no rotation and unit scale, on
    /// the parent's layer.
    /// </summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        if (parent != null)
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
    /// The world bounds of every renderer under go (go's own included); a point at go's position
    /// when it has none.
    /// </summary>
    public static Bounds CalcWorldBound(GameObject go)
    {
        Renderer[] kRenderers = go.GetComponentsInChildren<Renderer>();
        if (kRenderers == null || kRenderers.Length == 0)
        {
            return new Bounds(go.transform.position, Vector3.zero);
        }
        Bounds kBounds = kRenderers[0].bounds;
        for (int i = 1; i < kRenderers.Length; ++i)
        {
            kBounds.Encapsulate(kRenderers[i].bounds);
        }
        return kBounds;
    }

    /// <summary>
    /// Stops (bPause) or resumes the named clip on every Animation under root.
    /// </summary>
    public static void PauseAnimation(GameObject root, string strAnim, bool bPause)
    {
        Animation[] kAnims = root.GetComponentsInChildren<Animation>();
        for (int i = 0; i < kAnims.Length; ++i)
        {
            AnimationState kState = kAnims[i][strAnim];
            if (kState != null)
            {
                kState.speed = bPause ? 0f : 1f;
            }
        }
    }
}
