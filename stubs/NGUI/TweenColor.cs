// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// TweenColor changes the colour of its object's widget (or, without one, of its renderer's
// material) from `from` to `to`.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color color
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.color;
            Renderer r = GetComponent<Renderer>();
            if (r != null && r.material != null) return r.material.color;
            return Color.black;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null)
            {
                w.color = value;
                return;
            }
            Renderer r = GetComponent<Renderer>();
            if (r != null && r.material != null) r.material.color = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        color = Color.Lerp(from, to, factor);
    }

    /// <summary>
    /// Changes go from its current colour to color over duration seconds.
    /// </summary>
    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
        comp.from = comp.color;
        comp.to = color;
        if (duration <= 0f) comp.FinishAtOnce();
        return comp;
    }
}
