// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UILabel keeps its text, font, line width and effect. The label's localScale is its font size;
// relativeSize (width of the widest line, number of lines) and processedText (the text wrapped to
// lineWidth) follow from what was set, measured as UIFont measures.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
    }

    // serialized as in NGUI: a copy (Instantiate, NGUITools.AddChild) keeps what the prefab holds
    [SerializeField] UIFont mFont;
    [SerializeField] string mText = string.Empty;
    [SerializeField] int mMaxLineWidth = 0;
    [SerializeField] int mMaxLineCount = 0;
    [SerializeField] bool mMultiline = true;
    [SerializeField] bool mEncoding = true;
    [SerializeField] UIFont.SymbolStyle mSymbols = UIFont.SymbolStyle.Uncolored;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;

    string mProcessedText;
    Vector2 mSize = Vector2.zero;
    Vector3 mLastScale = Vector3.zero;

    public UIFont font
    {
        get { return mFont; }
        set
        {
            if (mFont != value)
            {
                mFont = value;
                mChanged = true;
            }
        }
    }

    public string text
    {
        get { return mText; }
        set
        {
            if (value == null) value = string.Empty;
            if (mText != value)
            {
                mText = value;
                mChanged = true;
            }
        }
    }

    /// <summary>
    /// Width in pixels after which lines wrap; 0 never wraps.
    /// </summary>
    public int lineWidth
    {
        get { return mMaxLineWidth; }
        set
        {
            if (mMaxLineWidth != value)
            {
                mMaxLineWidth = value;
                mChanged = true;
            }
        }
    }

    /// <summary>
    /// Lines kept at most; 0 keeps all.
    /// </summary>
    public int maxLineCount
    {
        get { return mMaxLineCount; }
        set
        {
            if (mMaxLineCount != value)
            {
                mMaxLineCount = value;
                mChanged = true;
            }
        }
    }

    public bool multiLine
    {
        get { return mMultiline; }
        set
        {
            if (mMultiline != value)
            {
                mMultiline = value;
                mChanged = true;
            }
        }
    }

    /// <summary>
    /// Whether [rrggbb] and [-] colour codes are read as colours rather than printed.
    /// </summary>
    public bool supportEncoding
    {
        get { return mEncoding; }
        set
        {
            if (mEncoding != value)
            {
                mEncoding = value;
                mChanged = true;
            }
        }
    }

    public UIFont.SymbolStyle symbolStyle
    {
        get { return mSymbols; }
        set { mSymbols = value; }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public override Material material
    {
        get
        {
            if (mMat != null) return mMat;
            return mFont != null ? mFont.material : null;
        }
        set { base.material = value; }
    }

    /// <summary>
    /// The text as printed: wrapped to lineWidth, single-line labels kept to their first line.
    /// </summary>
    public string processedText
    {
        get
        {
            Process();
            return mProcessedText;
        }
    }

    public override Vector2 relativeSize
    {
        get
        {
            Process();
            return mSize;
        }
    }

    void Process()
    {
        Vector3 scale = transform.localScale;
        if (!mChanged && mProcessedText != null && scale == mLastScale) return;
        mChanged = false;
        mLastScale = scale;

        float maxWidth = 0f;
        if (mMaxLineWidth > 0)
        {
            float fontSize = Mathf.Abs(scale.x) > 0.0001f ? Mathf.Abs(scale.x) : 1f;
            maxWidth = mMaxLineWidth / fontSize;
        }

        int lines = mMultiline ? mMaxLineCount : 1;
        mProcessedText = UIFont.Wrap(mText, maxWidth, lines, mEncoding);
        mSize = UIFont.Measure(mProcessedText, mEncoding);
        if (mSize.y < 1f) mSize.y = 1f;
    }

    /// <summary>
    /// Takes the font's size as scale so one unit is one pixel of text.
    /// </summary>
    public override void MakePixelPerfect()
    {
        if (mFont != null && mFont.size > 0)
        {
            Vector3 scale = transform.localScale;
            scale.x = mFont.size;
            scale.y = mFont.size;
            transform.localScale = scale;
        }
        base.MakePixelPerfect();
    }
}
