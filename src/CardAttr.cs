using ProtoBuf;

/// <summary>
/// A card's three abilities (force, intelligence, troops) for one kind of bonus; a card record
/// the server sends (SingleCard) carries a list of them, the card's own values first.
/// </summary>
[ProtoContract]
public class CardAttr
{
    [ProtoMember(1, IsRequired = false, Name = "iWuli", DataFormat = DataFormat.TwosComplement)]
    public int iWuli = 0;
    [ProtoMember(2, IsRequired = false, Name = "iZhili", DataFormat = DataFormat.TwosComplement)]
    public int iZhili = 0;
    [ProtoMember(3, IsRequired = false, Name = "iBingli", DataFormat = DataFormat.TwosComplement)]
    public int iBingli = 0;
}
