// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UIWidget is the base of everything drawn: it keeps colour, alpha, depth, pivot, material and
// texture. As in the NGUI of the game's time, a widget's size is its transform's localScale and
// relativeSize gives the extent of its content in those units. Nothing is drawn here.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    // serialized as in NGUI: a copy (Instantiate, NGUITools.AddChild) keeps what the prefab holds
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected Material mMat;
    [SerializeField] protected Texture mTex;
    protected bool mChanged = true;

    public Color color
    {
        get { return mColor; }
        set
        {
            if (mColor != value)
            {
                mColor = value;
                mChanged = true;
            }
        }
    }

    public float alpha
    {
        get { return mColor.a; }
        set
        {
            Color c = mColor;
            c.a = value;
            color = c;
        }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot != value)
            {
                mPivot = value;
                mChanged = true;
            }
        }
    }

    public int depth
    {
        get { return mDepth; }
        set
        {
            if (mDepth != value)
            {
                mDepth = value;
                mChanged = true;
            }
        }
    }

    public virtual Material material
    {
        get { return mMat; }
        set
        {
            if (mMat != value)
            {
                mMat = value;
                mChanged = true;
            }
        }
    }

    /// <summary>
    /// The material's texture when there is a material, else the texture given directly.
    /// </summary>
    public virtual Texture mainTexture
    {
        get
        {
            Material mat = material;
            if (mat != null && mat.mainTexture != null) return mat.mainTexture;
            return mTex;
        }
        set
        {
            Material mat = material;
            if (mat != null) mat.mainTexture = value;
            mTex = value;
            mChanged = true;
        }
    }

    /// <summary>
    /// Size of the content in units of the transform's scale; one by one for a plain widget.
    /// </summary>
    public virtual Vector2 relativeSize
    {
        get { return Vector2.one; }
    }

    /// <summary>
    /// Where the pivot sits in the widget: x 0 at the left edge to 1 at the right, y 0 at the top
    /// edge to 1 at the bottom.
    /// </summary>
    public Vector2 pivotOffset
    {
        get
        {
            Vector2 v = Vector2.zero;
            if (mPivot == Pivot.Top || mPivot == Pivot.Center || mPivot == Pivot.Bottom) v.x = 0.5f;
            else if (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight) v.x = 1f;
            if (mPivot == Pivot.Left || mPivot == Pivot.Center || mPivot == Pivot.Right) v.y = 0.5f;
            else if (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight) v.y = 1f;
            return v;
        }
    }

    /// <summary>
    /// Flags the widget to be measured again (a label works out its lines anew).
    /// </summary>
    public void MarkAsChanged()
    {
        mChanged = true;
    }

    /// <summary>
    /// The widget's bottom-left (min) and top-right (max) corners in its own space (before the
    /// transform's scale), from the pivot and the relative size.
    /// </summary>
    public void GetLocalCorners(out Vector3 min, out Vector3 max)
    {
        Vector2 size = relativeSize;
        Vector2 offset = pivotOffset;
        min = new Vector3(-offset.x * size.x, (offset.y - 1f) * size.y, 0f);
        max = new Vector3((1f - offset.x) * size.x, offset.y * size.y, 0f);
    }

    /// <summary>
    /// Snaps the position to whole units; widgets with a known pixel size also take it as scale.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Transform t = transform;
        Vector3 pos = t.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        pos.z = Mathf.Round(pos.z);
        t.localPosition = pos;

        Vector3 scale = t.localScale;
        scale.z = 1f;
        t.localScale = scale;
        mChanged = true;
    }
}
