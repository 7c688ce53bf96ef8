using ProtoBuf;

/// <summary>
/// A war equipment of a battle troop as the client sends it back when saving the troop
/// (CSSetBattleTroop): equipment effect id and position.
/// </summary>
[ProtoContract]
public class TroopEquip
{
    [ProtoMember(1, IsRequired = false, Name = "nCsvId", DataFormat = DataFormat.TwosComplement)]
    public int nCsvId;
    [ProtoMember(2, IsRequired = false, Name = "fPosX", DataFormat = DataFormat.FixedSize)]
    public float fPosX;
    [ProtoMember(3, IsRequired = false, Name = "fPosY", DataFormat = DataFormat.FixedSize)]
    public float fPosY;
}
