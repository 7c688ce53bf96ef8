// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UITexture shows one texture through its material; it keeps both and m_bLoaded, the flag the
// game's loaders set once a texture has been put in.
using UnityEngine;

public class UITexture : UIWidget
{
    /// <summary>
    /// Set by the game's texture loaders when the texture has arrived.
    /// </summary>
    public bool m_bLoaded = false;

    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

    /// <summary>
    /// Scales the widget to the texture's pixel size.
    /// </summary>
    public override void MakePixelPerfect()
    {
        Texture tex = mainTexture;
        if (tex != null)
        {
            Vector3 scale = transform.localScale;
            scale.x = Mathf.RoundToInt(tex.width * uvRect.width);
            scale.y = Mathf.RoundToInt(tex.height * uvRect.height);
            transform.localScale = scale;
        }
        base.MakePixelPerfect();
    }
}
