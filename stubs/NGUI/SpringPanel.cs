// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// SpringPanel moves its panel's transform toward target (local position) a little each frame,
// quicker with a higher strength, shifting the panel's clip back so the content scrolls under it.
// On arrival it stops (disables itself) and calls onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        Vector3 after = NGUIMath.SpringLerp(before, target, strength, Time.deltaTime);
        bool arrived = (after - target).magnitude < 0.01f;
        if (arrived) after = target;

        Vector3 offset = after - before;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.MoveContent(offset);
        else t.localPosition = after;

        if (arrived)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }

    /// <summary>
    /// Springs go's panel to pos (local position); the spring is added to go when it has none.
    /// </summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
