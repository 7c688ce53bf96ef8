/*
 * Collects effect resource names as string constants, grouped by feature, with no logic. Several
 * groups pair a folder constant that ends in a slash with bare file names. The ZZGF entries and
 * CUPCOUNTRY_FX_BEATTACKED already carry their full folder.
 */
namespace ResourcePaths
{
    public class FXPath
    {
        /// <summary>
        /// 国战特效
        /// </summary>
        public const string GUILD_BATTLE_FX_PATH = "Effect/Ghz/";

        /// <summary>
        /// GUILD_BATTLE_FX_PATH above ends in a slash and these names carry no folder, so joining
        /// the two needs no separator: "Effect/Ghz/" + GUILD_BATTLE_START_FX_RED is
        /// "Effect/Ghz/fx_cloud_01". The red and blue starts use cloud files 01 and 03, while file
        /// 02 belongs to GUILD_TO_GLOBAL_FX.
        /// </summary>
        public const string GUILD_BATTLE_START_FX_RED = "fx_cloud_01";
        public const string GUILD_BATTLE_START_FX_BLUE = "fx_cloud_03";


        public const string GUILD_TO_GLOBAL_FX = "fx_cloud_02";


        public const string GUILD_SOLDIER_SMOKE_FX = "Fx_RunSmoke_001";
        public const string GUILD_SELECT_FX1 = "Fx_xuanzhong_01";
        public const string GUILD_SELECT_FX2 = "Fx_xuanzhong_02";
        public const string GUILD_CHANGE_FX_RED = "Fx_zhanling_Red";
        public const string GUILD_CHANGE_FX_BLUE = "Fx_zhanling_Blue";

        public const string GUILD_FX_ROUND_MY = "Fx_MyRound_001";
        public const string GUILD_FX_MEET_ENEMY = "Fx_yudi_001";
        public const string GUILD_FX_FOCUS = "Fx_jijie_01";
        public const string GUILD_FX_STAY = "Fx_zhucheng_001";

        /// <summary>
        /// Fire effects come in three sizes. At each size the city variant ends in _01 and the
        /// village variant in _02, so FX_CityFire_Mid_02 is the mid-size village fire.
        /// </summary>
        public const string GUILD_FIRE_FX_CITY_BIG = "FX_CityFire_Big_01";
        public const string GUILD_FIRE_FX_VILLAGE_BIG = "FX_CityFire_Big_02";
        public const string GUILD_FIRE_FX_CITY_MID = "FX_CityFire_Mid_01";
        public const string GUILD_FIRE_FX_VILLAGE_MID = "FX_CityFire_Mid_02";
        public const string GUILD_FIRE_FX_CITY_SMALL = "FX_CityFire_Small_01";
        public const string GUILD_FIRE_FX_VILLAGE_SMALL = "FX_CityFire_Small_02";
        //-----------------------------------------------------------------------
        //战斗特效
        public const string BATTLE_FX_PATH = "Effect/Battle/";
        /// <summary>
        /// As in the guild group, these are bare file names, and BATTLE_FX_PATH above is their
        /// folder with a trailing slash.
        /// </summary>
        public const string BATTLE_FX_GUANSHE_ZI = "fx_guanshe_zi";
        public const string BATTLE_FX_JIANLUAN_ZI = "fx_jianluan_zi";
        public const string BATTLE_FX_QIANGTOU = "fx_qiangtou";
        public const string BATTLE_FX_QIANGJI_ZI = "fx_qiangji_zi";
        public const string BATTLE_FX_ZHANPO_ZI = "fx_zhanpo_zi";
        public const string BATTLE_FX_QIBING_QIANGTOU = "fx_qibing_qiangtou";
        public const string BATTLE_FX_YINGJI_ZI = "fx_yingji_zi";
        public const string BATTLE_FX_TUJI_ZI = "fx_tuji_zi";
        public const string BATTLE_FX_CHONGFENG_ZI = "fx_chongfeng_zi";
        /// <summary>
        /// The constant is named TRAP but its file stem is fx_xianjing_zi, so a search for the
        /// constant name will not find the asset file.
        /// </summary>
        public const string BATTLE_FX_TRAP_ZI = "fx_xianjing_zi";
        public const string JIANGHUN_TYPE_FX_ZHUQUE = "";
        public const string JIANGHUN_TYPE_FX_XUANWU = "";
        public const string JIANGHUN_TYPE_FX_QINGLONG = "";
        public const string JIANGHUN_TYPE_FX_BAIHU = "";

        //-----------------------------------------------------------------------
        // 主公归附特效
        public const string ZZGF_FX_DESTORY = "Effect/Zzgf/Fx_QX_Die_prefab";
        /// <summary>
        /// Unlike the other groups, each entry here holds a complete relative path that includes
        /// the Effect/Zzgf folder, so it needs no prefix.
        /// </summary>
        public const string ZZGF_TOUSHI_TRAIL = "Effect/Zzgf/Fx_toushi_Trail";
        public const string ZZGF_TOUSHI_HIT = "Effect/Zzgf/Fx_toushiche_Hit";
        //-----------------------------------------------------------------------
        //国战相关特效
        public const string CUPCOUNTRY_FX_PATH = "Effect/Guozhan/";
        /// <summary>
        /// These are bare names again, under CUPCOUNTRY_FX_PATH. The exception is
        /// CUPCOUNTRY_FX_BEATTACKED at the end of the group, which already begins with
        /// "Effect/Guozhan/", so adding that prefix to it would double the folder.
        /// </summary>
        public const string CUPCOUNTRY_FX_STONE = "Fx_Gz_TouShi_001";
        public const string CUPCOUNTRY_FX_TOUSHI_TRAIL = "Fx_TouShi_Trail_01";
        //破墙粒子特效
        public const string CUPCOUNTRY_FX_WALL_BROKEN = "Fx_Wall_broken";
        //投石车怒气轨道破山
        public const string CUPCOUNTRY_FX_TOUSHI_FURY_BROKEN = "Fx_Toushi_Broken_prefab";
        //投掷车与城墙碰撞
        public const string CUPCOUNTRY_FX_TOUSHI_HIT_WALL = "Fx_TouShi_Hit_002_01";
        //投掷车石碰撞地面
        public const string CUPCOUNTRY_FX_TOUSHI_HIT_GROUND = "Fx_TouShi_Hit_001";
        //天雨箭
        public const string CUPCOUNTRY_FX_ARROW_RAIN = "Fx_ArrowRain_Prefab";
        //移动士兵尾烟
        public const string CUPCOUNTRY_FX_MOVE_TRAIL = "Fx_QX_MoveTrail_001";
        // UI 伤害飘字
        public const string CUPCOUNTRY_FX_BEATTACKED = "Effect/Guozhan/Fx_UI_DynamicTips";
    }
}
