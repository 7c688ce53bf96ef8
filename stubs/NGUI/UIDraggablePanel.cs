// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UIDraggablePanel scrolls its panel's content with the pointer: Press(true) catches the content,
// Drag moves it by the pointer's movement (UICamera.currentTouch.delta, in screen pixels) along
// the axes of scale, Press(false) lets it glide on with its momentum and, with
// restrictWithinPanel, springs it back so it fills the panel's clip.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public delegate void OnDragFinished();

    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    /// <summary>
    /// Axes the content moves along: (1, 0, 0) scrolls sideways, (0, 1, 0) up and down.
    /// </summary>
    public Vector3 scale = new Vector3(1f, 0f, 0f);
    public float momentumAmount = 35f;
    public OnDragFinished onDragFinished;

    UIPanel mPanel;
    Vector3 mMomentum = Vector3.zero;
    bool mPressed = false;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    /// <summary>
    /// Bounds of the content in the panel's space.
    /// </summary>
    public Bounds bounds
    {
        get { return NGUIMath.CalculateRelativeWidgetBounds(transform); }
    }

    public bool isPressed
    {
        get { return mPressed; }
    }

    public void Press(bool pressed)
    {
        if (!enabled || !gameObject.activeInHierarchy) return;

        if (pressed)
        {
            mPressed = true;
            mMomentum = Vector3.zero;
            SpringPanel sp = GetComponent<SpringPanel>();
            if (sp != null) sp.enabled = false;
        }
        else
        {
            mPressed = false;
            if (dragEffect == DragEffect.None) mMomentum = Vector3.zero;
            if (restrictWithinPanel && dragEffect == DragEffect.MomentumAndSpring && mMomentum.magnitude < 0.01f)
            {
                RestrictWithinBounds(false);
            }
            if (onDragFinished != null) onDragFinished();
        }
    }

    public void Drag()
    {
        if (!enabled || !gameObject.activeInHierarchy || !mPressed) return;

        Vector2 delta = UICamera.currentTouch.delta;
        float adjust = UIRoot.GetPixelSizeAdjustment(gameObject);
        Vector3 offset = Vector3.Scale(new Vector3(delta.x, delta.y, 0f) * adjust, scale);
        MoveRelative(offset);

        if (dragEffect != DragEffect.None)
        {
            mMomentum = Vector3.Lerp(mMomentum, offset * (momentumAmount * 0.1f), 0.5f);
        }
    }

    /// <summary>
    /// Moves the content by relative (panel units), the clip staying in place.
    /// </summary>
    public void MoveRelative(Vector3 relative)
    {
        UIPanel p = panel;
        if (p != null) p.MoveContent(relative);
        else transform.localPosition = transform.localPosition + relative;
    }

    /// <summary>
    /// Brings the content back inside the clip, at once or by a spring. False when it already is.
    /// </summary>
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel p = panel;
        if (p == null || !p.isClipped) return false;

        Vector3 offset = ConstrainOffset(p);
        if (offset.magnitude < 0.001f) return false;

        if (instant) MoveRelative(offset);
        else SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
        return true;
    }

    /// <summary>
    /// Puts the content back at its start: its top left edge on the clip's top left.
    /// </summary>
    public void ResetPosition()
    {
        mMomentum = Vector3.zero;
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;

        UIPanel p = panel;
        if (p == null || !p.isClipped) return;

        Bounds b = bounds;
        Vector4 cr = p.clipRange;
        Vector3 offset = Vector3.zero;
        if (scale.x != 0f) offset.x = (cr.x - cr.z * 0.5f) - b.min.x;
        if (scale.y != 0f) offset.y = (cr.y + cr.w * 0.5f) - b.max.y;
        MoveRelative(offset);
    }

    Vector3 ConstrainOffset(UIPanel p)
    {
        Bounds b = bounds;
        Vector4 cr = p.clipRange;
        Vector2 areaMin = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
        Vector2 areaMax = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
        Vector2 off = NGUIMath.ConstrainRect(new Vector2(b.min.x, b.min.y), new Vector2(b.max.x, b.max.y), areaMin, areaMax);
        if (scale.x == 0f) off.x = 0f;
        if (scale.y == 0f) off.y = 0f;
        return new Vector3(off.x, off.y, 0f);
    }

    void Update()
    {
        if (mPressed || mMomentum.magnitude < 0.01f) return;

        float delta = Time.deltaTime;
        MoveRelative(mMomentum * delta);
        mMomentum = NGUIMath.SpringLerp(mMomentum, Vector3.zero, 9f, delta);

        if (mMomentum.magnitude < 0.01f)
        {
            mMomentum = Vector3.zero;
            if (restrictWithinPanel && dragEffect == DragEffect.MomentumAndSpring) RestrictWithinBounds(false);
        }
        else if (restrictWithinPanel && dragEffect != DragEffect.None)
        {
            // Gliding past the edge stops the glide and springs back.
            UIPanel p = panel;
            if (p != null && p.isClipped && ConstrainOffset(p).magnitude > 0.001f)
            {
                mMomentum = Vector3.zero;
                if (dragEffect == DragEffect.MomentumAndSpring) RestrictWithinBounds(false);
            }
        }
    }
}
