// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UICamera sits on a camera that shows UI and hands input events to the objects it hits by
// sending them the event's message (OnPress, OnClick, OnDrag, OnSelect, ...). Notify is that one
// path: the host and tests raise an event on an object through it (or through
// go.SendMessage("OnClick") directly). genericEventHandler receives a copy of every event;
// fallThrough receives the events that hit nothing.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>
    /// The pointer an event comes from: where it is and how far it moved since the last event.
    /// </summary>
    public class MouseOrTouch
    {
        public Vector2 pos = Vector2.zero;
        public Vector2 delta = Vector2.zero;
        public Vector2 totalDelta = Vector2.zero;
        public GameObject current;
        public GameObject pressed;
    }

    static List<UICamera> mList = new List<UICamera>();
    static GameObject mSelected;

    /// <summary>
    /// Gets every event that hit no object.
    /// </summary>
    public static GameObject fallThrough;

    /// <summary>
    /// Gets a copy of every event sent.
    /// </summary>
    public static GameObject genericEventHandler;

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static UICamera currentCamera;
    public static GameObject hoveredObject;
    public static RaycastHit lastHit;

    /// <summary>
    /// Layers whose colliders take events.
    /// </summary>
    public LayerMask eventReceiverMask = -1;

    /// <summary>
    /// How far rays reach; below zero the camera's far plane.
    /// </summary>
    public float rangeDistance = -1f;

    public static List<UICamera> list
    {
        get { return mList; }
    }

    /// <summary>
    /// The object with the input focus; changing it sends OnSelect(false) to the old one and
    /// OnSelect(true) to the new one.
    /// </summary>
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            if (old != null) Notify(old, "OnSelect", false);
            if (value != null) Notify(value, "OnSelect", true);
        }
    }

    public Camera cachedCamera
    {
        get { return GetComponent<Camera>(); }
    }

    void Awake()
    {
        if (!mList.Contains(this)) mList.Add(this);
    }

    void OnEnable()
    {
        if (!mList.Contains(this)) mList.Add(this);
        if (currentCamera == null) currentCamera = this;
    }

    void OnDisable()
    {
        mList.Remove(this);
        if (currentCamera == this) currentCamera = mList.Count > 0 ? mList[0] : null;
    }

    void OnDestroy()
    {
        mList.Remove(this);
        if (currentCamera == this) currentCamera = mList.Count > 0 ? mList[0] : null;
    }

    /// <summary>
    /// Sends the event funcName (with obj as its argument, or none when obj is null) to go and a
    /// copy to genericEventHandler. A null go hands the event to fallThrough. An OnDrag's Vector2
    /// is kept as currentTouch.delta.
    /// </summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null) go = fallThrough;

        currentTouch.current = go;
        if (funcName == "OnDrag" && obj is Vector2)
        {
            currentTouch.delta = (Vector2)obj;
            currentTouch.totalDelta += currentTouch.delta;
        }
        else if (funcName == "OnPress" && obj is bool)
        {
            bool pressed = (bool)obj;
            currentTouch.pressed = pressed ? go : null;
            if (pressed)
            {
                currentTouch.delta = Vector2.zero;
                currentTouch.totalDelta = Vector2.zero;
            }
        }

        if (go != null && go.activeInHierarchy)
        {
            Send(go, funcName, obj);
        }
        if (genericEventHandler != null && genericEventHandler != go && genericEventHandler.activeInHierarchy)
        {
            Send(genericEventHandler, funcName, obj);
        }
    }

    static void Send(GameObject go, string funcName, object obj)
    {
        if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Casts a ray from the screen position inPos through each enabled UI camera, nearest first,
    /// against the colliders on its event layers. On a hit, hit holds it and the camera becomes
    /// currentCamera.
    /// </summary>
    public static bool Raycast(Vector3 inPos, ref RaycastHit hit)
    {
        for (int i = 0; i < mList.Count; ++i)
        {
            UICamera uc = mList[i];
            if (uc == null || !uc.enabled || !uc.gameObject.activeInHierarchy) continue;
            Camera cam = uc.cachedCamera;
            if (cam == null) continue;

            Rect rect = cam.pixelRect;
            if (inPos.x < rect.xMin || inPos.x > rect.xMax || inPos.y < rect.yMin || inPos.y > rect.yMax) continue;

            Ray ray = cam.ScreenPointToRay(inPos);
            float dist = uc.rangeDistance > 0f ? uc.rangeDistance : cam.farClipPlane - cam.nearClipPlane;
            RaycastHit h;
            if (Physics.Raycast(ray, out h, dist, uc.eventReceiverMask))
            {
                hit = h;
                lastHit = h;
                currentCamera = uc;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The UI camera whose event layers hold layer, or null.
    /// </summary>
    public static UICamera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        for (int i = 0; i < mList.Count; ++i)
        {
            UICamera uc = mList[i];
            Camera cam = uc != null ? uc.cachedCamera : null;
            if (cam != null && (cam.cullingMask & mask) != 0) return uc;
        }
        return null;
    }
}
