// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UISprite shows one named sprite of an atlas; it keeps the atlas, the sprite name, its type and,
// for a filled sprite, the filled amount and direction.
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
    }

    public enum FillDirection
    {
        Horizontal,
        Vertical,
        Radial90,
        Radial180,
        Radial360,
    }

    // serialized as in NGUI: a copy (Instantiate, NGUITools.AddChild) keeps what the prefab holds
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = string.Empty;
    [SerializeField] Type mType = Type.Simple;
    [SerializeField] FillDirection mFillDirection = FillDirection.Horizontal;
    [SerializeField] float mFillAmount = 1f;
    [SerializeField] bool mInvert = false;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set
        {
            if (mAtlas != value)
            {
                mAtlas = value;
                mChanged = true;
            }
        }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set
        {
            if (value == null) value = string.Empty;
            if (mSpriteName != value)
            {
                mSpriteName = value;
                mChanged = true;
            }
        }
    }

    public Type type
    {
        get { return mType; }
        set
        {
            if (mType != value)
            {
                mType = value;
                mChanged = true;
            }
        }
    }

    public FillDirection fillDirection
    {
        get { return mFillDirection; }
        set
        {
            if (mFillDirection != value)
            {
                mFillDirection = value;
                mChanged = true;
            }
        }
    }

    /// <summary>
    /// Part of the sprite shown, 0 to 1.
    /// </summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mFillAmount != v)
            {
                mFillAmount = v;
                mChanged = true;
            }
        }
    }

    /// <summary>
    /// Fills from the other end.
    /// </summary>
    public bool invert
    {
        get { return mInvert; }
        set
        {
            if (mInvert != value)
            {
                mInvert = value;
                mChanged = true;
            }
        }
    }

    public override Material material
    {
        get
        {
            if (mMat != null) return mMat;
            return mAtlas != null ? mAtlas.spriteMaterial : null;
        }
        set { base.material = value; }
    }

    /// <summary>
    /// The atlas entry for spriteName, or null when the atlas does not hold it.
    /// </summary>
    public UIAtlas.Sprite GetAtlasSprite()
    {
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }

    /// <summary>
    /// A simple sprite takes its pixel size from the atlas as scale.
    /// </summary>
    public override void MakePixelPerfect()
    {
        UIAtlas.Sprite sp = GetAtlasSprite();
        if (sp != null && type == Type.Simple)
        {
            Vector3 scale = transform.localScale;
            scale.x = Mathf.RoundToInt(sp.outer.width);
            scale.y = Mathf.RoundToInt(sp.outer.height);
            transform.localScale = scale;
        }
        base.MakePixelPerfect();
    }
}
