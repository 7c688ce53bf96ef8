// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// NGUIMath: the bounds of the widgets under a transform, springy movement and keeping a rectangle
// inside another.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>
    /// Bounds of every widget under trans (trans's own included), in trans's local space.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        return CalculateRelativeWidgetBounds(trans, trans);
    }

    /// <summary>
    /// Bounds of every widget under content, in the local space of relativeTo.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
        if (widgets == null || widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);

        bool first = true;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        for (int i = 0; i < widgets.Length; ++i)
        {
            UIWidget w = widgets[i];
            Vector3 min;
            Vector3 max;
            w.GetLocalCorners(out min, out max);
            Transform wt = w.transform;
            Vector3[] corners = new Vector3[]
            {
                new Vector3(min.x, min.y, 0f),
                new Vector3(min.x, max.y, 0f),
                new Vector3(max.x, max.y, 0f),
                new Vector3(max.x, min.y, 0f),
            };
            for (int c = 0; c < corners.Length; ++c)
            {
                Vector3 p = relativeTo.InverseTransformPoint(wt.TransformPoint(corners[c]));
                if (first)
                {
                    b = new Bounds(p, Vector3.zero);
                    first = false;
                }
                else
                {
                    b.Encapsulate(p);
                }
            }
        }
        return b;
    }

    /// <summary>
    /// Moves from toward to by a step that does not depend on the frame rate: the higher the
    /// strength, the quicker.
    /// </summary>
    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        return Vector3.Lerp(from, to, 1f - Mathf.Exp(-strength * deltaTime));
    }

    /// <summary>
    /// The offset that brings the content rectangle (min..max) inside the area: content smaller
    /// than the area is moved in, larger content is moved until it leaves no gap at an edge.
    /// </summary>
    public static Vector2 ConstrainRect(Vector2 contentMin, Vector2 contentMax, Vector2 areaMin, Vector2 areaMax)
    {
        Vector2 offset = Vector2.zero;

        float contentW = contentMax.x - contentMin.x;
        float areaW = areaMax.x - areaMin.x;
        if (contentW <= areaW)
        {
            if (contentMin.x < areaMin.x) offset.x = areaMin.x - contentMin.x;
            else if (contentMax.x > areaMax.x) offset.x = areaMax.x - contentMax.x;
        }
        else
        {
            if (contentMin.x > areaMin.x) offset.x = areaMin.x - contentMin.x;
            else if (contentMax.x < areaMax.x) offset.x = areaMax.x - contentMax.x;
        }

        float contentH = contentMax.y - contentMin.y;
        float areaH = areaMax.y - areaMin.y;
        if (contentH <= areaH)
        {
            if (contentMax.y > areaMax.y) offset.y = areaMax.y - contentMax.y;
            else if (contentMin.y < areaMin.y) offset.y = areaMin.y - contentMin.y;
        }
        else
        {
            if (contentMax.y < areaMax.y) offset.y = areaMax.y - contentMax.y;
            else if (contentMin.y > areaMin.y) offset.y = areaMin.y - contentMin.y;
        }
        return offset;
    }
}
