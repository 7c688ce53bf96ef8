/// <summary>
/// Soldier kinds as the troop and formation screens number them (the order of EMiliType).
/// </summary>
public enum SDGlobalDefine
{
    MT_QIANGBING = 0,
    MT_GONGBING = 1,
    MT_QIBING = 2,
}
