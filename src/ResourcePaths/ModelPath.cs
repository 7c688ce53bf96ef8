/*
 * Lists model and prefab resource names as string constants, grouped by feature, with no logic.
 * Folder constants end in a slash and most names after them are bare. A few, such as
 * CUP_COUNTRY_ROBBER, include the Guozhan/ folder themselves.
 */
namespace ResourcePaths
{
    public class ModelPath
    {
        //国战模型
        public const string GUILD_BATTLE_MODEL_PATH = "Model/Ghz/";
        /// <summary>
        /// These are bare names under GUILD_BATTLE_MODEL_PATH. GUILD_QIBING has the same value as
        /// CUPCOUNTRY_GOTOSELFCITY_NAME further down, but the two are separate constants, so
        /// editing one leaves the other unchanged.
        /// </summary>
        public const string GUILD_GUIDELINE = "guide_line";
        public const string GUILD_QIBING = "qibing_1_prefab";

        //国战战斗模型，全部非复制品，为战斗使用
        public const string CUPCOUNTRY_BATTLE_MODEL_PATH = "Guozhan/";
        /// <summary>
        /// The unit names here match the stems of the IMPOSTER constants below: "qiangbing" +
        /// "_lod1" is IMPOSTER_QIANGBING_LOD1.
        /// </summary>
        public const string CUPCOUNTRY_BATTLE_QIANGBING_NAME = "qiangbing";
        public const string CUPCOUNTRY_BATTLE_QIBING_NAME = "qibing";
        public const string CUPCOUNTRY_BATTLE_GONGBING_NAME = "gongbing";
        public const string CUPCOUNTRY_BATTLE_TOUSHICHE_NAME = "toushiche_prefab";
        public const string CUPCOUNTRY_BATTLE_CHONGCHE_NAME = "chongche_prefab";
        public const string CUPCOUNTRY_BATTLE_YUNTI_NAME = "yunti_prefab";
        public const string CUPCOUNTRY_BATTLE_CHENGQIANG_NAME = "chengqiang";
        public const string CUPCOUNTRY_BATTLE_QIANGBING_CLIMB = "qiangbing_climb_prefab";

        //国战界面行军游动模型
        public const string CUPCOUNTRY_MOVETEAM_NAME = "qiangbing_1_Prefab";
        //国战战斗模型，全部非复制品
        public const string CUPCOUNTRY_GOTOSELFCITY_NAME = "qibing_1_prefab";

        //国战复制品，lod0战斗模型
        public const string IMPOSTER_QIANGBING_LOD0 = "qiangbing_lod0";
        /// <summary>
        /// Each of the three unit stems has levels lod0 to lod2, and every name is formed as stem
        /// plus _lodN.
        /// </summary>
        public const string IMPOSTER_QIANGBING_LOD1 = "qiangbing_lod1";
        public const string IMPOSTER_QIANGBING_LOD2 = "qiangbing_lod2";
        public const string IMPOSTER_QIBING_LOD0 = "qibing_lod0";
        public const string IMPOSTER_QIBING_LOD1 = "qibing_lod1";
        public const string IMPOSTER_QIBING_LOD2 = "qibing_lod2";
        public const string IMPOSTER_GONGBING_LOD0 = "gongbing_lod0";
        public const string IMPOSTER_GONGBING_LOD1 = "gongbing_lod1";
        public const string IMPOSTER_GONGBING_LOD2 = "gongbing_lod2";

        //------------------------------------------------------------------
        //国战抢夺，并不占城旗子标识
        public const string CUP_COUNTRY_ROBBER = "Guozhan/GZ_Shanzei_prefab";
        /// <summary>
        /// These two fury names are bare, unlike CUP_COUNTRY_ROBBER just above, which already
        /// includes the Guozhan/ folder.
        /// </summary>
        public const string CUP_COUNTRY_FURY_GONG = "gong_fury_prefab";
        public const string CUP_COUNTRY_FURY_TOUSHI = "toushi_fury_prefab";
        //国战弓兵，大能技能触发地面指向
        public const string CUP_COUNTRY_FOCUSEVENT_ARROW = "Guozhan/cupcountry_focusEvent_arrow_prefab";
        //-----------------------------------------------------------
        //主公归附城墙标记
        public const string ZZGF_MODEL_QI = "zzgf_qi";

        //------------------------------------------------------------
        //玩家对象池资源路径
        public const string ARROW_POOL = "ArrowPoolPrefab";
        public const string ANI_ARROW_POOL = "AniArrowPoolPrefab";
        //飞行箭资源
        public const string DEFAULT_ARROW_RES = "JIAN";
        /// <summary>
        /// The three arrow resources follow unrelated naming schemes, so none of them can be
        /// derived from another.
        /// </summary>
        public const string FIRE_ARROW_MAT_RES = "Arrow_Fire";
        public const string GZ_ARROW_RES = "t_arrow_01";
    }
}
