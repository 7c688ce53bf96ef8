/*
 * String constants naming NPC prefab resources and animation clips, grouped in two classes so
 * callers refer to each asset by a constant rather than a literal.
 */
namespace ResourcePaths
{
    /// <summary>
    /// Every value ends in "_prefab", the same form used by the weather effect resource paths.
    /// </summary>
    public class NPCName
    {
        public const string NPC_HANXIANDI  = "hanxiandi_prefab";
        public const string NPC_ZHANGRANG  = "zhangrang_prefab";
        public const string NPC_HETUI      = "hetui_prefab";
        public const string NPC_WANGWEIFENG= "wangweifeng_prefab";
        public const string NPC_WANGYUYAN  = "wangyuyan_prefab";
        public const string NPC_PORTALFX   = "PortalFx_prefab";
        public const string NPC_ROBOT      = "robot_prefab";
        public const string NPC_MAOMEI     = "maomei_prefab";
    }

    public class AnimationPath
    {
            /// <summary>
            /// GUILD_BATTLE_ANIM_PATH ends in a slash, so a clip name can be appended directly,
            /// e.g. "Animation/Ghz/" + "Cam_guild_battle_start_red". The camera clips come in red
            /// and blue pairs.
            /// </summary>
            public const string GUILD_BATTLE_ANIM_PATH  = "Animation/Ghz/";
            public const string GUILD_BATTLE_START_RED = "Cam_guild_battle_start_red";
            public const string GUILD_BATTLE_START_BLUE = "Cam_guild_battle_start_blue";
            public const string GUILD_TO_GLOBAL_VIEW_RED = "Cam_to_global_view_red";
            public const string GUILD_TO_GLOBAL_VIEW_BLUE = "Cam_to_global_view_blue";
            public const string GUILD_TO_GLOBAL_VIEW2_RED = "Cam_to_global_view2_red";
            public const string GUILD_TO_GLOBAL_VIEW2_BLUE = "Cam_to_global_view2_blue";

            /// <summary>
            /// Several constants share a clip. attack1 serves SOLDIER_ANIM_ATTACK_NAME,
            /// SOLDIER_ANIM_HAND_ATTACK_NAME and TOUSHI_ANIM_ATTACK_NAME, and attack2 serves the
            /// long-distance attack and SOLDIER_ANIM_THROW_STONE. Editing one constant does not
            /// change the others.
            /// </summary>
            public const string SOLDIER_ANIM_IDLE_NAME        = "idle2";
            public const string SOLDIER_ANIM_ATTACK_NAME      = "attack1";
            public const string SOLDIER_ANIM_HAND_ATTACK_NAME = "attack1";
            public const string SOLDIER_ANIM_LONG_DIST_ATTACK_NAME = "attack2";
            public const string SOLDIER_ANIM_THROW_STONE      = "attack2";
            public const string SOLDIER_ANIM_MOVE_NAME        = "run";
            public const string SOLDIER_ANIM_DIE_NAME         = "die";
            public const string SOLDIER_ANIM_CLIMB_UP_NAME    = "climbup";
            public const string TOUSHI_ANIM_ATTACK_NAME       = "attack1";

            /// <summary>
            /// Each HIT_n clip pairs with a DAMAGE_STATE_n idle clip whose number is one higher,
            /// e.g. HIT_1 with idle2 and HIT_3 with idle4.
            /// </summary>
            public const string CHENGQIANG_IDLE             = "idle1";
            public const string CHENGQIANG_HIT_1            = "hit1";
            public const string CHENGQIANG_DAMAGE_STATE_1   = "idle2";
            public const string CHENGQIANG_HIT_2            = "hit2";           
            public const string CHENGQIANG_DAMAGE_STATE_2   = "idle3";
            public const string CHENGQIANG_HIT_3            = "hit3";
            public const string CHENGQIANG_DAMAGE_STATE_3   = "idle4";
            public const string CHENGQIANG_DIE              = "die";

            public const string TRAININGBOOK_SHOW            = "UI_BookShow_Animation";
            public const string TRAININGBOOK_HIDE            = "UI_BookHide_Animation";
            public const string TRAININGBOOK_IDLE            = "UI_TrainingBookStore_Texture_book_idle0";
            public const string TRAININGBOOK_NUM             = "UI_Trainingbook_Num";
    }
}
