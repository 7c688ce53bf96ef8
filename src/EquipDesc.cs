using ProtoBuf;

/// <summary>
/// A war equipment placed with a saved battle troop (TroopData): its id and position. The server
/// sends the equipment's effect id and a mirrored position, which SYSBuduiSystem turns round.
/// </summary>
[ProtoContract]
public class EquipDesc
{
    [ProtoMember(1, IsRequired = false, Name = "csvid", DataFormat = DataFormat.TwosComplement)]
    public int csvid;
    [ProtoMember(2, IsRequired = false, Name = "posx", DataFormat = DataFormat.FixedSize)]
    public float posx;
    [ProtoMember(3, IsRequired = false, Name = "posy", DataFormat = DataFormat.FixedSize)]
    public float posy;
}
