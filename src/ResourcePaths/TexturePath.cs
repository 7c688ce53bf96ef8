/*
 * Keeps texture and UI image paths for the cup-country screens as constants and read-only static
 * fields, with no logic. Because the static readonly fields are read at run time rather than
 * inlined, other assemblies see a changed value without being recompiled.
 */
namespace ResourcePaths
{
    public class TexturePath
    {
        //国战头像
        public static readonly string CUP_COUNTRY_FACTION_ICON = "UI/WorldWar/faction/faction";

        //国战七谢图标 常规和着重
        public static readonly string[] CUP_COUNTRY_QIXIEICON = new string[]
        {
            "UI/WorldWar/icon_car01_tex",
            "UI/WorldWar/icon_car02_tex",
            "UI/WorldWar/icon_car03_tex"
        };

        /// <summary>
        /// This array runs parallel to CUP_COUNTRY_QIXIEICON: index i here is the light version of
        /// index i there, so index 1 is car02 in both. Each array has three entries, indices 0 to
        /// 2. The readonly keyword stops the field from being reassigned but does not stop its
        /// elements from being replaced.
        /// </summary>
        public static readonly string[] CUP_COUNTRY_QIXIELIGHTICON = new string[]
        {
            "UI/WorldWar/icon_car01light_tex",
            "UI/WorldWar/icon_car02light_tex",
            "UI/WorldWar/icon_car03light_tex"
        };

        //军营血条背景
        public const string CUPCOUNTRY_SOLDIER_RED = "soldiers_red_3";
        /// <summary>
        /// These two are bare sprite names, unlike the UI/ paths below, which carry their folder.
        /// </summary>
        public const string CUPCOUNTRY_SOLDIER_BLUE = "soldiers_blue_1";
        public const string CUPCOUNTRY_FLAG = "Guozhan/flag/CupCountryFlag";
        public const string CUPCOUNTRY_CITYITEM_FEDERATION = "UI/WorldWar/CityItem/bg_troops_01_tex";
        public const string CUPCOUNTRY_CITYITEM_ENEMY = "UI/WorldWar/CityItem/bg_troops_02_tex";
        public const string CUPCOUNTRY_CITYITEM_BAR_FEDERATION = "ProgressBarFg_troops";
        public const string CUPCOUNTRY_CITYITEM_BAR_ENEMY = "ProgressBarFg_troops02";
        public const string CUPCOUNTRY_OTHERDEAD = "UI/Event/Event07_Tex";
        public const string CUPCOUNTRY_YOUDEAD = "UI/Event/Event08_Tex";
        //复制玩家影像
        public const string PLAYER_IMPOSTERSHADOW_PATH = "Players/";
    }
}
