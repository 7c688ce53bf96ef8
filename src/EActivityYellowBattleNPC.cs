/// <summary>
/// The yellow-turban battle's NPCs (1 to 4, CSVYellowBattleNPCOpen ids) and its boss.
/// </summary>
public enum EActivityYellowBattleNPC
{
    EYBN_None = 0,
    EYBN_LV_BU = 1,
    EYBN_ZHAOYUN = 4,
    EYBN_DONGZHUO = 5,
    YBNPC_Zhangmancheng = 1,
    YBNPC_Shentuqi = 2,
    YBNPC_Guyishan = 3,
    YBNPC_Max = 4,
}
