/*
 * Holds UI prefab and icon paths for the guild-war and cup-country screens as string constants,
 * and nothing here runs any logic.
 */
namespace ResourcePaths
{
    public class UIPath
    {
        //国战战斗界面
        public const string GUILD_BATTLE_UI_PATH = "";
        //行军标记图标和掩护图标
        public const string GUILD_UI_PATH_NAME = "UI/UI_GuildWar_PlayerName_Bar_Prefab";
        public const string GUILD_STATE_ICON_FIGHT = "UI/GuildWar/icon_startfight_tex";
        public const string GUILD_STATE_ICON_MOVE = "UI/GuildWar/icon_walking_tex";
        public const string GUILD_STATE_ICON_DEFANE = "UI/GuildWar/icon_zhushou_tex";
        public const string GUILD_STATE_ICON_FIGHT_CITY = "UI/GuildWar/icon_zhanling_tex";
        /// <summary>
        /// The notice icons 01 to 03 line up with fight city, move and DEFANE, mirroring the order
        /// of the state icons above.
        /// </summary>
        public const string GUILD_STATE_START_FIGHT_CITY = "UI/GuildWar/icon_notice01_tex";
        public const string GUILD_STATE_START_MOVE = "UI/GuildWar/icon_notice02_tex";
        public const string GUILD_STATE_START_DEFANE = "UI/GuildWar/icon_notice03_tex";

        //国战UI路径
        public const string CUP_COUNTRY_UI = "UI/UI_CupCountry_Prefab";
        public const string CUP_COUNTRY_READY_UI = "UI/UI_CupCountry_Ready";
        public const string CUP_COUNTRY_END_UI = "UI/UI_CupCountry_End";
        public const string CUP_COUNTRY_BATTLE_FINISH_UI = "UI/UI_CupCountry_BattleFinish_Prefab";
        public const string CUP_COUNTRY_PAYTIP = "UI/UI_CupCountry_Tip";
        //国战死亡界面
        public const string CUP_COUNTRY_DEAD = "UI/UI_CupCountry_DieOut_Perfab";
    }
}
