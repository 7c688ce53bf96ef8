/// <summary>
/// Button kinds of UIManager.GetButtonTex.
/// </summary>
public class TYPE_BUTTON
{
    public const int DOWN_BUTTON = 2;
}
