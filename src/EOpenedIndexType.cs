/// <summary>
/// Campaign kinds whose highest opened level PlayerData.GetMaxOpenedIndex gives: the normal
/// levels (where cards are won) and the elite levels.
/// </summary>
public enum EOpenedIndexType
{
    OIT_CARD = 0,
}
