using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// What a warrior of a battle's side brings to the battle library besides its troop record
/// (BattleData's sides): its force, intelligence, troops and morale, its skill and passives
/// (those of its general soul apart), nation, level, gender, ability, attack range and speed,
/// equipment and soul kind; SYSBattleSystem hands them to AddWarriorDescAPI.
/// </summary>
public partial class WarriorDesc
{
    [ProtoMember(10, IsRequired = false, Name = "jianghun_passiveskills", DataFormat = DataFormat.TwosComplement)]
    public List<int> jianghun_passiveskills = new List<int>();
    [ProtoMember(11, IsRequired = false, Name = "nSkillID", DataFormat = DataFormat.TwosComplement)]
    public int nSkillID;
    [ProtoMember(12, IsRequired = false, Name = "fForce", DataFormat = DataFormat.FixedSize)]
    public float fForce;
    [ProtoMember(13, IsRequired = false, Name = "fIntelligence", DataFormat = DataFormat.FixedSize)]
    public float fIntelligence;
    [ProtoMember(14, IsRequired = false, Name = "fTroops", DataFormat = DataFormat.FixedSize)]
    public float fTroops;
    [ProtoMember(15, IsRequired = false, Name = "fMorale", DataFormat = DataFormat.FixedSize)]
    public float fMorale;
    [ProtoMember(16, IsRequired = false, Name = "nNation", DataFormat = DataFormat.TwosComplement)]
    public int nNation;
    [ProtoMember(17, IsRequired = false, Name = "nLevel", DataFormat = DataFormat.TwosComplement)]
    public int nLevel;
    [ProtoMember(18, IsRequired = false, Name = "nGender", DataFormat = DataFormat.TwosComplement)]
    public int nGender;
    [ProtoMember(19, IsRequired = false, Name = "nAbility", DataFormat = DataFormat.TwosComplement)]
    public int nAbility;
    [ProtoMember(20, IsRequired = false, Name = "fAttackRange", DataFormat = DataFormat.FixedSize)]
    public float fAttackRange;
    [ProtoMember(21, IsRequired = false, Name = "fSpeed", DataFormat = DataFormat.FixedSize)]
    public float fSpeed;
    [ProtoMember(22, IsRequired = false, Name = "nEquipID", DataFormat = DataFormat.TwosComplement)]
    public int nEquipID;
    [ProtoMember(23, IsRequired = false, Name = "nJianghunType", DataFormat = DataFormat.TwosComplement)]
    public int nJianghunType;
    [ProtoMember(24, IsRequired = false, Name = "passiveskills", DataFormat = DataFormat.TwosComplement)]
    public List<int> passiveskills = new List<int>();
}
