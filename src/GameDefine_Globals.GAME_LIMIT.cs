/// <summary>
/// Global game definitions: GAME_LIMIT names system limits (CSVSystemLimit indexes) that get an
/// extra line in the "not open yet" text.
/// </summary>
public class GameDefine_Globals
{
    public enum GAME_LIMIT
    {
        GAME_LIMIT_CARDSTONE = (int)ELimitIndex.LI_Stone,
    }
}
