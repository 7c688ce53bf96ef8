// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UIFilledSprite is a UISprite shown partly filled (fillAmount): it starts as type Filled.
public class UIFilledSprite : UISprite
{
    public UIFilledSprite()
    {
        type = Type.Filled;
    }
}
