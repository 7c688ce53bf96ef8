/// <summary>
/// Requests and answers of the yellow-turban battle activity (the second int of its events).
/// </summary>
public enum EActivityYellowBattleMsgType
{
    YBMT_Baseinfo = 1,
    YBMT_Notice = 2,
    YBMT_Playerinfo = 3,
    YBMT_Fatigue = 4,
    YBMT_Level = 5,
    YBMT_Fight = 6,
    YBMT_Buy = 7,
    YBMT_Drop = 8,
}
