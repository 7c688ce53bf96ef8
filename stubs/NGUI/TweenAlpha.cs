// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// TweenAlpha fades the alpha of its object's widget (or, without one, of every widget below it)
// from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float mAlpha = 1f;
    bool mHasAlpha = false;

    public float alpha
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            if (!mHasAlpha)
            {
                UIWidget child = GetComponentInChildren<UIWidget>();
                if (child != null) return child.alpha;
            }
            return mAlpha;
        }
        set
        {
            mAlpha = value;
            mHasAlpha = true;
            UIWidget w = GetComponent<UIWidget>();
            if (w != null)
            {
                w.alpha = value;
                return;
            }
            UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
            for (int i = 0; i < widgets.Length; ++i) widgets[i].alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        alpha = Mathf.Lerp(from, to, factor);
    }

    /// <summary>
    /// Fades go from its current alpha to alpha over duration seconds.
    /// </summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        if (duration <= 0f) comp.FinishAtOnce();
        return comp;
    }
}
