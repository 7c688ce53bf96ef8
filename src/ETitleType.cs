/// <summary>
/// Kinds of the title bar (UITitle.SetTitleType): 0 shows only the return button.
/// </summary>
public enum ETitleType
{
    ETT_Fanhui = 0,
}
