using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// One saved battle troop (a top-team group) as the server sends it: its index, the troop as it
/// fights (warriors and equipment) and its summary (the commanders' card ids).
/// </summary>
[ProtoContract]
public class TroopData
{
    [ProtoContract]
    public class BattleTroop
    {
        [ProtoMember(1, IsRequired = false, Name = "warriors", DataFormat = DataFormat.Default)]
        public List<WarriorDesc> warriors = new List<WarriorDesc>();
        [ProtoMember(2, IsRequired = false, Name = "equipments", DataFormat = DataFormat.Default)]
        public List<EquipDesc> equipments = new List<EquipDesc>();
    }

    [ProtoContract]
    public class AbstractTroop
    {
        [ProtoMember(1, IsRequired = false, Name = "csvid", DataFormat = DataFormat.TwosComplement)]
        public List<int> csvid = new List<int>();
    }

    [ProtoMember(1, IsRequired = false, Name = "iTroopIndex", DataFormat = DataFormat.TwosComplement)]
    public int iTroopIndex;
    [ProtoMember(2, IsRequired = false, Name = "battleTroop", DataFormat = DataFormat.Default)]
    public BattleTroop battleTroop;
    [ProtoMember(3, IsRequired = false, Name = "abstractTroop", DataFormat = DataFormat.Default)]
    public AbstractTroop abstractTroop;
}
