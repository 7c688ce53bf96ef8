/// <summary>
/// Troop kinds of the nation-war battle, numbered as the battle library and the server number them
/// (CCBattleCreature.miliType, CC_AddTroop): the three troop kinds as in EMiliType, then the siege
/// engine that serves each kind (troop kind + 3), then the wall.
/// </summary>
public enum CCMiliType
{
    CC_DllMT_QiangBing = 0,
    CC_DllMT_GongBing = 1,
    CC_DllMT_QiBing = 2,
    /// <summary>Ladder cart, the spearmen's engine: spearmen climb the wall by it.</summary>
    CC_DLLMT_Yunti = 3,
    /// <summary>Catapult, the archers' engine.</summary>
    CC_DLLMT_Toushi = 4,
    /// <summary>Battering ram, the cavalry's engine; the last of the machines.</summary>
    CC_DLLMT_Chongche = 5,
    CC_DllMT_Wall = 6,

    /// <summary>Same value as CC_DllMT_QiangBing: the spearmen, the troop kind that climbs.</summary>
    CC_DLLMT_QiangBing = CC_DllMT_QiangBing,
    /// <summary>First of the kinds that keep their own placement (the machines and the wall).</summary>
    MT_Shooter = CC_DLLMT_Yunti,
    /// <summary>The troop kind that goes over the wall (spearmen), which gets the climb-up state.</summary>
    MT_Wall = CC_DllMT_QiangBing,
}
