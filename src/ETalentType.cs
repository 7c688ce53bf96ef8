/// <summary>
/// How an awakening talent slot is chosen; ETT_Free is a slot not chosen yet.
/// </summary>
public enum ETalentType
{
    ETT_Free = 0,
}
