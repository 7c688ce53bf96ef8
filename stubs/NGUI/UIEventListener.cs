// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UIEventListener is the one listener of an object (Get adds it once and gives it back after):
// the events that reach the object as messages (UICamera.Notify or SendMessage("OnClick"), ...)
// run its delegates. A press held for longPressTime seconds runs onLongPress(true) once and its
// release onLongPress(false).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    /// <summary>
    /// Seconds a press is held before it counts as a long press.
    /// </summary>
    public static float longPressTime = 0.5f;

    public object parameter;

    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public BoolDelegate onLongPress;
    public VectorDelegate onDrag;

    bool mPressed = false;
    bool mLongPressed = false;
    float mPressTime = 0f;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    void OnDoubleClick()
    {
        if (onDoubleClick != null) onDoubleClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            mPressed = true;
            mLongPressed = false;
            mPressTime = 0f;
        }
        else
        {
            mPressed = false;
            if (mLongPressed)
            {
                mLongPressed = false;
                if (onLongPress != null) onLongPress(gameObject, false);
            }
        }
        if (onPress != null) onPress(gameObject, isPressed);
    }

    void OnSelect(bool selected)
    {
        if (onSelect != null) onSelect(gameObject, selected);
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null) onDrag(gameObject, delta);
    }

    void Update()
    {
        if (!mPressed || mLongPressed) return;
        mPressTime += Time.deltaTime;
        if (mPressTime >= longPressTime)
        {
            mLongPressed = true;
            if (onLongPress != null) onLongPress(gameObject, true);
        }
    }

    void OnDisable()
    {
        mPressed = false;
        mLongPressed = false;
    }

    /// <summary>
    /// The listener of go, added on first use.
    /// </summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
