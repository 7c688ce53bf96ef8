/*
 * 用于UISpriteList简单排序，目前用于按卡的稀有度和等级排序
 * 
 */

public enum NORMAL_SORT_TYPE
{
    /// <summary>
    /// This entry has the implicit value 0, so default(NORMAL_SORT_TYPE) means the larger items
    /// come first.
    /// </summary>
    NST_BIG_IN_FRONT,//大的在前
    NST_SML_IN_FRONT,//小的在前
}
