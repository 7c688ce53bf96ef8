// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UIPanel groups the widgets below it and keeps its clip rectangle: clipRange is (centre x,
// centre y, width, height) in the panel's own space; a zero size means no clipping. Dragging and
// springing a panel move its transform and shift clipRange back by the same amount, so the clip
// stays where it is on screen while the content scrolls.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange = Vector4.zero;
    public Vector2 clipSoftness = new Vector2(40f, 40f);

    public bool isClipped
    {
        get { return clipRange.z > 0f && clipRange.w > 0f; }
    }

    /// <summary>
    /// Moves the content by offset while the clip stays in place.
    /// </summary>
    public void MoveContent(Vector3 offset)
    {
        Transform t = transform;
        t.localPosition = t.localPosition + offset;
        Vector4 cr = clipRange;
        cr.x -= offset.x;
        cr.y -= offset.y;
        clipRange = cr;
    }

    /// <summary>
    /// Whether a point given in the panel's space lies inside the clip (always, without clipping).
    /// </summary>
    public bool IsVisible(Vector3 localPos)
    {
        if (!isClipped) return true;
        float hx = clipRange.z * 0.5f;
        float hy = clipRange.w * 0.5f;
        return localPos.x >= clipRange.x - hx && localPos.x <= clipRange.x + hx
            && localPos.y >= clipRange.y - hy && localPos.y <= clipRange.y + hy;
    }
}
