// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UIAnchor keeps its object at a side or corner of the screen as seen by the UI camera, moved by
// relativeOffset (a fraction of the screen size).
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Camera uiCamera = null;
    public Side side = Side.Center;
    public Vector2 relativeOffset = Vector2.zero;

    void Start()
    {
        if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    void Update()
    {
        if (uiCamera == null) return;

        Rect rect = uiCamera.pixelRect;
        float x = rect.x + rect.width * 0.5f;
        float y = rect.y + rect.height * 0.5f;

        if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) x = rect.x;
        else if (side == Side.TopRight || side == Side.Right || side == Side.BottomRight) x = rect.x + rect.width;

        if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) y = rect.y + rect.height;
        else if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) y = rect.y;

        x += relativeOffset.x * rect.width;
        y += relativeOffset.y * rect.height;

        Transform t = transform;
        Vector3 screen = uiCamera.WorldToScreenPoint(t.position);
        Vector3 world = uiCamera.ScreenToWorldPoint(new Vector3(x, y, screen.z));
        if (t.position != world) t.position = world;
    }
}
