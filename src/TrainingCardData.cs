using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// One card's training as the server sends it (in TrainingCardInfo): the card's guid, which of
/// its two training soldier types is in use (iIndex: 1 or 2, 0 for none), the level reached in
/// each of the two (iWarriorLevel), and the training book fitted in each book slot (iBookID,
/// CSVTrainingBookInfo ids, 0 for an empty slot).
/// </summary>
[ProtoContract]
public class TrainingCardData
{
    [ProtoMember(1, IsRequired = false, Name = "iGUID", DataFormat = DataFormat.TwosComplement)]
    public int iGUID = 0;
    [ProtoMember(2, IsRequired = false, Name = "iIndex", DataFormat = DataFormat.TwosComplement)]
    public int iIndex = 0;
    [ProtoMember(3, IsRequired = false, Name = "iWarriorLevel", DataFormat = DataFormat.TwosComplement)]
    public List<int> iWarriorLevel = new List<int>();
    [ProtoMember(4, IsRequired = false, Name = "iBookID", DataFormat = DataFormat.TwosComplement)]
    public List<int> iBookID = new List<int>();
}
