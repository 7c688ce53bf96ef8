/*
 * Holds resource paths for sound effects, voice notices and store UI audio as public constants and
 * one static array, with no logic of its own. Each path is relative and carries no file extension,
 * and other code reads the members directly by name.
 */
namespace ResourcePaths
{
    /// <summary>
    /// The JianghunAudio array lists clips in male/female pairs: an even index 2k holds the male
    /// clip and 2k+1 the matching female one, so index 4 is "warrior/zhijiangmale" and index 5 is
    /// its female partner.
    /// </summary>
    public class AudioPath
    {
        //国战武将音效脚本
        public static string[] JianghunAudio = new string[]
        {
            "warrior/jiangjunmale",
            "warrior/jiangjunfemale",
            "warrior/yongjiangmale",
            "warrior/yongjiangfemale",
            "warrior/zhijiangmale",
            "warrior/zhijiangfemale",
            "warrior/ceshimale",
            "warrior/ceshifemale",
        };

        //国战底纹audio相关
        public const string CUPCOUNTRY_SOLDIER_RUN = "Cupcountry/effect/TroopsMove";
        public const string CUPCOUNTRY_EQUIP_RUN = "Cupcountry/effect/MachineMove";

        public const string CUPCOUNTRY_SOLDIER_DIE = "Cupcountry/effect/Kill";
        public const string CUPCOUNTRY_SOLDIER_FIGHT = "Cupcountry/effect/GQFighting";

        public const string CUPCOUNTRY_BOW = "Cupcountry/effect/Archery";
        public const string CUPCOUNTRY_CHONGCHE_HIT = "Cupcountry/effect/SiegeVehiclesInField";
        public const string CUPCOUNTRY_TOUSHI_HIT = "Cupcountry/effect/CatapultInField";

        public const string CUPCOUNTRY_TOUSHI_FURY = "Cupcountry/effect/StoneSkill";
        public const string CUPCOUNTRY_REINFORCE = "Cupcountry/effect/Reinforcements";
        public const string CUPCOUNTRY_ARROW_RAIN = "Cupcountry/effect/ArrowSkill";
        public const string CUPCOUNTRY_ANGER = "Cupcountry/effect/Anger";
        public const string CUPCOUNTRY_LADDER_READY = "Cupcountry/effect/AerialLadderInField";
        public const string CUPCOUNTRY_SETTLE = "Cupcountry/effect/Settlement";

        //城墙破碎
        public const string CUPCOUNTRY_BROKEN_1 = "Cupcountry/effect/Broken01";
        /// <summary>
        /// The three wall-break clips differ only in their two-digit suffix, which runs 01 to 03.
        /// </summary>
        public const string CUPCOUNTRY_BROKEN_2 = "Cupcountry/effect/Broken02";
        public const string CUPCOUNTRY_BROKEN_3 = "Cupcountry/effect/Broken03";

        //破山车开启
        public const string CUPCOUNTRY_TOUSHI_PREPARE = "CupCountry/effect/CatapultInField01";

        //敌方消灭
        public const string CUPCOUNTRY_ENEMY_DIE_BASE = "CupCountry/voice/notice/killenemy";
        /// <summary>
        /// Each numbered kill notice equals CUPCOUNTRY_ENEMY_DIE_BASE with one digit appended, so
        /// CUPCOUNTRY_ENEMY_DIE_BASE + "2" is the same string as CUPCOUNTRY_ENEMY_DIE_2; the digits
        /// run from 1 to 3.
        /// </summary>
        public const string CUPCOUNTRY_ENEMY_DIE_1 = "CupCountry/voice/notice/killenemy1";
        public const string CUPCOUNTRY_ENEMY_DIE_2 = "CupCountry/voice/notice/killenemy2";
        public const string CUPCOUNTRY_ENEMY_DIE_3 = "CupCountry/voice/notice/killenemy3";

        //友方消灭
        public const string CUPCOUNTRY_ALLY_DIE_BASE = "CupCountry/voice/notice/allyDie";
        /// <summary>
        /// The ally notices follow the same scheme: CUPCOUNTRY_ALLY_DIE_BASE + "1" through + "3"
        /// give the three numbered constants below.
        /// </summary>
        public const string CUPCOUNTRY_ALLY_DIE_1 = "CupCountry/voice/notice/allyDie1";
        public const string CUPCOUNTRY_ALLY_DIE_2 = "CupCountry/voice/notice/allyDie2";
        public const string CUPCOUNTRY_ALLY_DIE_3 = "CupCountry/voice/notice/allyDie3";

        //武魂珍品音效
        public const string TRAININGBOOKSTORE_BGM = "UIAudio/Training/StoreBGM";
        /// <summary>
        /// These clips sit under UIAudio/Training rather than a battle folder, and every file name
        /// here starts with Store.
        /// </summary>
        public const string TRAININGBOOKSTORE_LOCK = "UIAudio/Training/StoreLock";
        public const string TRAININGBOOKSTORE_VANISH = "UIAudio/Training/StoreVanish";
        public const string TRAININGBOOKSTORE_SHOWUP = "UIAudio/Training/StoreShowUp";
        public const string TRAININGBOOKSTORE_REFRESH = "UIAudio/Training/StoreRefresh";
    }
}
