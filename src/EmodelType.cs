/// <summary>
/// Model kinds by which units are drawn, in the order of EMiliType (CSVUtility.GetModelType maps a
/// troop kind to its model kind): the animated troop and war-machine models run up to MT_PaoZhu,
/// the turret.
/// </summary>
public static class EmodelType
{
    public const EMiliType MT_PaoZhu = EMiliType.MT_Turret;
}
