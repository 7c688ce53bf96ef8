/// <summary>
/// 场景帮助类
/// </summary>
public class SYSSceneHelp : Singleton<SYSSceneHelp>
{
    public SYSSceneHelp()
    {
    }

    /// <summary>
    /// 根据关卡类型获得场景类型
    /// </summary>
    /// <param name="iLevelType"></param>
    /// <returns></returns>
    public SceneType GetPlayerSceneType( int iLevelType )
    {
        // Maps each level type to a scene category by explicit lists. Any level type not named
        // here yields ST_NONE. Tutorial and exception combats fall under ST_OTHER, so they count
        // as neither city nor battlefield.
        if ( iLevelType == CSVLevel.LevelType.CombatNormal ||
            iLevelType == CSVLevel.LevelType.CombatElite)
        {
            return SceneType.ST_BATTLEFIELD;
        }
        else if(iLevelType == CSVLevel.LevelType.Work ||
                iLevelType == CSVLevel.LevelType.Office ||
                iLevelType == CSVLevel.LevelType.City)
        {
            return SceneType.ST_CITY;
        }
        else if(iLevelType == CSVLevel.LevelType.Invalid ||
                iLevelType == CSVLevel.LevelType.Tutorial ||
                iLevelType == CSVLevel.LevelType.CombatException)
        {
            return SceneType.ST_OTHER;
        }
        else if (iLevelType == CSVLevel.LevelType.GuildWarCombatNormal ||
               iLevelType == CSVLevel.LevelType.GuildWarCombatElite)
        {
            // Guild-war combat levels map to ST_Guild, while Dynasty levels map to ST_Guild_War.
            return SceneType.ST_Guild;
        }
        else if (iLevelType == CSVLevel.LevelType.Dynasty)
        {
            return SceneType.ST_Guild_War;
        }
        else if (iLevelType == CSVLevel.LevelType.WORLD_CUP)
        {
            return SceneType.ST_CUPCOUNTRY;
        }	
        
        return SceneType.ST_NONE;
    }
    /// <summary>
    /// 是否属于城市或战斗场景
    /// </summary>
    /// <param name="iLevelType"></param>
    /// <returns></returns>
    public bool IsInGameScene(int iLevelType)
    {
        // True only for ST_CITY and ST_BATTLEFIELD. Guild, guild-war and cup levels return false,
        // so GuildWarCombatElite, for example, gives ST_Guild and then false.
        SceneType curSceneType = GetPlayerSceneType(iLevelType);
        if(curSceneType == SceneType.ST_CITY||
            curSceneType == SceneType.ST_BATTLEFIELD)
        {
            return true;
        }
        return false;
    }
	//是否是在城市中
    public bool IsInCityScene(int iLevelType)
    {
		// Only the Work, Office and City level types reach ST_CITY.
		SceneType curSceneType = GetPlayerSceneType(iLevelType);
	    if(curSceneType == SceneType.ST_CITY)
        {
            return true;
        }
        return false;
    }
    //是否在战斗中
    public bool IsInBattleScene(int iLevelType)
    {
        // Only CombatNormal and CombatElite reach ST_BATTLEFIELD; guild-war combat levels do not.
        SceneType curSceneType = GetPlayerSceneType(iLevelType);
        if (curSceneType == SceneType.ST_BATTLEFIELD)
        {
            return true;
        }
        return false;
    }
}
