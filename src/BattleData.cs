using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// One battle as the server sends it (the answer SC_BATTLE_RESULT to a battle request) and as a
/// battle record is downloaded for replay: its id, kind (EBattleType) and level or activity, the
/// random seed the battle library resolves it with, whether duels happen, both sides (and a
/// friend's assisting general), and, for a record, the skills the player cast as frame and caster
/// pairs. SYSBattleSystem sets the battle library up from it.
/// </summary>
[ProtoContract]
public class BattleData
{
    [ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.Default)]
    public string id = string.Empty;

    [ProtoMember(2, IsRequired = false, Name = "battleType", DataFormat = DataFormat.TwosComplement)]
    public int battleType;

    /// <summary>
    /// The level of a campaign or challenge battle, the activity of an activity battle.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name = "battleValue", DataFormat = DataFormat.TwosComplement)]
    public int battleValue;

    [ProtoMember(4, IsRequired = false, Name = "seed", DataFormat = DataFormat.TwosComplement)]
    public int seed;

    [ProtoMember(5, IsRequired = false, Name = "pkOpen", DataFormat = DataFormat.Default)]
    public bool pkOpen;

    /// <summary>
    /// The player's side (red).
    /// </summary>
    [ProtoMember(6, IsRequired = false, Name = "attack", DataFormat = DataFormat.Default)]
    public BattleSide attack;

    /// <summary>
    /// The opponent (blue); empty for a campaign level, whose warriors come from the level table.
    /// </summary>
    [ProtoMember(7, IsRequired = false, Name = "defence", DataFormat = DataFormat.Default)]
    public BattleSide defence;

    /// <summary>
    /// A friend's general fighting on the player's side.
    /// </summary>
    [ProtoMember(8, IsRequired = false, Name = "assist", DataFormat = DataFormat.Default)]
    public BattleSide assist;

    /// <summary>
    /// Frame and caster global id of each skill the player cast, in pairs.
    /// </summary>
    [ProtoMember(9, IsRequired = false, Name = "skillcasts", DataFormat = DataFormat.TwosComplement)]
    public List<int> skillcasts = new List<int>();
}

/// <summary>
/// One side of a battle: its player, level and combat power, its warriors and the equipment
/// (traps) it laid on the field.
/// </summary>
[ProtoContract]
public class BattleSide
{
    [ProtoMember(1, IsRequired = false, Name = "pid", DataFormat = DataFormat.TwosComplement)]
    public uint pid;

    [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
    public string name = string.Empty;

    [ProtoMember(3, IsRequired = false, Name = "level", DataFormat = DataFormat.TwosComplement)]
    public int level;

    /// <summary>
    /// The side's combat power; 0 has it worked out from its warriors.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name = "zhanli", DataFormat = DataFormat.TwosComplement)]
    public int zhanli;

    [ProtoMember(5, IsRequired = false, Name = "warriors", DataFormat = DataFormat.Default)]
    public List<WarriorDesc> warriors = new List<WarriorDesc>();

    [ProtoMember(6, IsRequired = false, Name = "equipments", DataFormat = DataFormat.Default)]
    public List<EquipDesc> equipments = new List<EquipDesc>();
}

/// <summary>
/// The server's info on a player-versus-player battle (SC_BATTLE_INFO): the time it was fought,
/// which names the battle.
/// </summary>
[ProtoContract]
public class SCBattleInfo
{
    [ProtoMember(1, IsRequired = false, Name = "time", DataFormat = DataFormat.TwosComplement)]
    public int time;
}
