/// <summary>
/// Kinds of NPCs (the NPC table's iType).
/// </summary>
public enum ENPCProperty
{
    NT_Level = 1,
}
