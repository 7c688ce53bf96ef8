/// <summary>
/// Game events the formation screen sends, as the ProtocolType numbers they go out as.
/// </summary>
public class CommandID
{
    public const int EQUIPMENT_FACTORY_RUNE_EQUIP_LEVEL_MODE = (int)ProtocolType.CS_Equipment_Jion_Activity;
    public const int ARENA_BATTLE_COMBAT_START = (int)ProtocolType.CS_ARENA_DO_BATTLE;
    public const int ARENA_BATTLE_BACK_SCENE = (int)ProtocolType.CS_ARENA_CANCEL;
}
