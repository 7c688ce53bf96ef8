using ProtoBuf;

/// <summary>
/// A warrior of a battle troop as the client sends it back when saving the troop
/// (CSSetBattleTroop): card table id, skill priority, tactic and start position.
/// </summary>
[ProtoContract]
public class TroopWarrior
{
    [ProtoMember(1, IsRequired = false, Name = "nCsvId", DataFormat = DataFormat.TwosComplement)]
    public int nCsvId;
    [ProtoMember(2, IsRequired = false, Name = "nSkillPriority", DataFormat = DataFormat.TwosComplement)]
    public int nSkillPriority;
    [ProtoMember(3, IsRequired = false, Name = "nZhanfa", DataFormat = DataFormat.TwosComplement)]
    public int nZhanfa;
    [ProtoMember(4, IsRequired = false, Name = "fStartPosX", DataFormat = DataFormat.FixedSize)]
    public float fStartPosX;
    [ProtoMember(5, IsRequired = false, Name = "fStartPosY", DataFormat = DataFormat.FixedSize)]
    public float fStartPosY;
}
