/// <summary>
/// Special attack kinds of the soldier kinds (UTF8String.GetSpAtkName).
/// </summary>
public enum EZhanfaType
{
    ZFT_TeShu_Gong = 1,
    ZFT_TeShu_Fang = 2,
    ZFT_TeShu_Gong_Fang = 3,
}
