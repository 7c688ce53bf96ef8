using ProtoBuf;

/// <summary>
/// A warrior of a saved battle troop as the server sends it (TroopData): its card table id and
/// soldier kind, levels, tactic, skill priority, start position on the formation and whether its
/// general soul (jianghun) is active. Such a record is made empty and filled field by field (or
/// read from the server).
/// </summary>
[ProtoContract]
public partial class WarriorDesc
{
    public WarriorDesc()
    {
    }

    [ProtoMember(1, IsRequired = false, Name = "csvid", DataFormat = DataFormat.TwosComplement)]
    public int csvid;
    [ProtoMember(2, IsRequired = false, Name = "nMiliType", DataFormat = DataFormat.TwosComplement)]
    public int nMiliType;
    [ProtoMember(3, IsRequired = false, Name = "nAdvLevel", DataFormat = DataFormat.TwosComplement)]
    public int nAdvLevel;
    [ProtoMember(4, IsRequired = false, Name = "nSoldierLevel", DataFormat = DataFormat.TwosComplement)]
    public int nSoldierLevel;
    [ProtoMember(5, IsRequired = false, Name = "nZhanfa", DataFormat = DataFormat.TwosComplement)]
    public int nZhanfa;
    [ProtoMember(6, IsRequired = false, Name = "nSkillPriority", DataFormat = DataFormat.TwosComplement)]
    public int nSkillPriority;
    [ProtoMember(7, IsRequired = false, Name = "fStartPosX", DataFormat = DataFormat.FixedSize)]
    public float fStartPosX;
    [ProtoMember(8, IsRequired = false, Name = "fStartPosY", DataFormat = DataFormat.FixedSize)]
    public float fStartPosY;
    [ProtoMember(9, IsRequired = false, Name = "is_jianghun_active", DataFormat = DataFormat.Default)]
    public bool is_jianghun_active;
}
