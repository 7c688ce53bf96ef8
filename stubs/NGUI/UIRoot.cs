// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UIRoot sits at the top of a UI: it scales the tree so one unit is one pixel of the active
// height, gives the factor from screen pixels to UI units (pixelSizeAdjustment), and turns a
// world point seen by a camera into a position in UI units around the screen centre.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    /// <summary>
    /// True: the UI follows the screen height within minimumHeight..maximumHeight; false: the UI
    /// is always manualHeight high.
    /// </summary>
    public bool automatic = true;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    public int activeHeight
    {
        get
        {
            if (!automatic) return Mathf.Max(2, manualHeight);
            int height = Mathf.Max(2, Screen.height);
            if (height < minimumHeight) return minimumHeight;
            if (height > maximumHeight) return maximumHeight;
            return height;
        }
    }

    public float pixelSizeAdjustment
    {
        get { return GetPixelSizeAdjustment(Screen.height); }
    }

    public float GetPixelSizeAdjustment(int height)
    {
        if (height <= 0) return 1f;
        return (float)activeHeight / height;
    }

    /// <summary>
    /// pixelSizeAdjustment of the root above go, or 1 where there is none.
    /// </summary>
    public static float GetPixelSizeAdjustment(GameObject go)
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(go);
        return root != null ? root.pixelSizeAdjustment : 1f;
    }

    /// <summary>
    /// Where worldPos, seen through cam, falls in UI units from the screen centre.
    /// </summary>
    public Vector3 TransformToUIPos(Camera cam, Vector3 worldPos)
    {
        if (cam == null) return Vector3.zero;
        Vector3 screen = cam.WorldToScreenPoint(worldPos);
        float adjust = pixelSizeAdjustment;
        return new Vector3((screen.x - Screen.width * 0.5f) * adjust, (screen.y - Screen.height * 0.5f) * adjust, 0f);
    }

    void Update()
    {
        float size = 2f / activeHeight;
        Transform t = transform;
        Vector3 ls = t.localScale;
        if (Mathf.Abs(ls.x - size) > 0.000001f || Mathf.Abs(ls.y - size) > 0.000001f || Mathf.Abs(ls.z - size) > 0.000001f)
        {
            t.localScale = new Vector3(size, size, size);
        }
    }
}
