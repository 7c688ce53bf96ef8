// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UICenterOnChild sits on the grid inside a draggable panel: when a drag ends (and when it is
// enabled) it springs the panel so the child nearest the clip's centre comes to the centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;

    UIDraggablePanel mDrag;
    GameObject mCenteredObject;

    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    void OnEnable()
    {
        if (mDrag == null) mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        if (mDrag != null)
        {
            mDrag.onDragFinished -= Recenter;
            mDrag.onDragFinished += Recenter;
        }
        Recenter();
    }

    void OnDisable()
    {
        if (mDrag != null) mDrag.onDragFinished -= Recenter;
    }

    public void Recenter()
    {
        if (mDrag == null) mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        if (mDrag == null || mDrag.panel == null) return;

        UIPanel panel = mDrag.panel;
        Transform panelTrans = panel.transform;
        Vector3 center = new Vector3(panel.clipRange.x, panel.clipRange.y, 0f);

        Transform myTrans = transform;
        Transform closest = null;
        float min = float.MaxValue;
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            Vector3 local = panelTrans.InverseTransformPoint(t.position);
            float d = (local - center).sqrMagnitude;
            if (d < min)
            {
                min = d;
                closest = t;
            }
        }
        if (closest == null) return;

        mCenteredObject = closest.gameObject;
        Vector3 offset = panelTrans.InverseTransformPoint(closest.position) - center;
        if (mDrag.scale.x == 0f) offset.x = 0f;
        if (mDrag.scale.y == 0f) offset.y = 0f;
        offset.z = 0f;
        if (offset.magnitude < 0.001f) return;

        SpringPanel.Begin(panel.gameObject, panelTrans.localPosition - offset, springStrength);
    }
}
