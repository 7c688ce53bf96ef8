// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UIAtlas holds the material of a sprite sheet and the named sprites cut from it (their pixel
// rectangles), which UISprite looks up by name.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public class Sprite
    {
        public string name = string.Empty;
        public Rect outer = new Rect(0f, 0f, 1f, 1f);
    }

    public Material spriteMaterial;
    public List<Sprite> spriteList = new List<Sprite>();

    public Texture texture
    {
        get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; }
    }

    public Sprite GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        for (int i = 0; i < spriteList.Count; ++i)
        {
            Sprite s = spriteList[i];
            if (s != null && s.name == name) return s;
        }
        return null;
    }
}
