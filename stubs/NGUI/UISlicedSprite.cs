// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UISlicedSprite is a UISprite drawn nine-sliced: it starts as type Sliced.
public class UISlicedSprite : UISprite
{
    public UISlicedSprite()
    {
        type = Type.Sliced;
    }
}
