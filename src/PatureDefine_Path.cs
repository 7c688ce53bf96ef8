/*
 * Passive skill ids, skill priority sizes and skill type bits. EPassiveSkill holds two ranges:
 * passives from 0 to 57, with 7, 8 and 20 unassigned, and attribute entries above
 * ES_Attribute_Base at 1000. ESkillTypeBit values are single bits, so several combine with | and
 * are tested with &.
 */
using UnityEngine;

public enum EPassiveSkill
{
    /// <summary>
    /// ES_None is -1, below every real passive.
    /// </summary>
    ES_None = -1,
    ES_FanQiang = 0,
    ES_FanGong = 1,
    ES_FanQi = 2,
    ES_SheShen = 3,
    ES_JinShen = 4,
    ES_Meili = 5,
    ES_ShenSuan = 6,
    ES_JianRen = 9,
    ES_YongWu = 10,
    ES_ZhiMou = 11,
    ES_XiongShi = 12,
    ES_WuXia = 13,
    ES_ShenSu = 14,
    ES_Shenyou = 15,
    ES_Chidun = 16,
    ES_Baoji = 17,
    ES_Shipo = 18,
    ES_Haodou = 19,
    ES_Qiangji = 21,
    ES_QiangjiResist = 22,
    ES_Zhanpo = 23,
    ES_ZhanpoResist = 24,
    ES_Yingji = 25,
    ES_YingjiResist = 26,
    ES_Guanshe = 27,
    ES_GuansheResist = 28,
    ES_Jianluan = 29,
    ES_JianluanResist = 30,
    ES_Tuji = 31,
    ES_TujiResist = 32,
    ES_Chongfeng = 33,
    ES_ChongfengResist = 34,
    ES_NormalAttackResist = 35,
    ES_DamageResist = 36,
    ES_HandAreaAttrDamage = 37,
    ES_GongAttrDamage = 38,
    ES_AreaGongDamageRaise = 39,
    ES_HandBloodSuck = 40,
    ES_Yiji = 41,
    ES_MoveUnlimit = 42,
    ES_SpeedProtect = 43,
    ES_Jianghun = 44,
    ES_MoreStronger = 45,
    ES_NormalAttackRand1 = 46,
    ES_NormalDamageUp = 47,
    ES_Cover = 48,
    ES_DamageDown1 = 49,
    ES_DamageDown2 = 50,
    ES_Reflect = 51,
    ES_DebuffDown1 = 52,
    ES_SkillTimeUp1 = 53,
    ES_AttrTrans = 54,
    ES_NormalAttackAoe1 = 55,
    ES_NormalAttackFix1 = 56,
    ES_DmgReduce = 57,
    /// <summary>
    /// ES_PassiveMax is 64 and marks the upper bound of the real passives, which go up to 57. It
    /// fits a 64-bit passive mask.
    /// </summary>
    ES_PassiveMax = 64,
    ES_Attribute_Base = 1000,
    /// <summary>
    /// ES_Hujia to ES_Chuantou run from 1001 to 1006 in the same order as EWAI_Hujia to
    /// EWAI_Chuantou; for example, ES_Pojia minus ES_Attribute_Base is 2.
    /// </summary>
    ES_Hujia = 1001,
    ES_Pojia = 1002,
    ES_Kangxing = 1003,
    ES_Pofa = 1004,
    ES_Tiebi = 1005,
    ES_Chuantou = 1006,
    ES_NormalAttack = 1007,
    ES_SpecialAttack = 1008,
    ES_SkillAttack = 1009,
    ES_RoundAttack = 1010,
    ES_MoraleCost = 1011,
    ES_Auto = 1012,
    ES_RoundIntel = 1013,
    ES_Dead = 1014,
    /// <summary>
    /// ES_Count is 1015, one past ES_Dead, not the number of members.
    /// </summary>
    ES_Count = 1015
}

public enum ESkillPriority
{
    PRIORITY_WARRIOR_COUNT = 3,
    PRIORITY_LEVEL_COUNT = 5
}

public enum ESkillTypeBit
{
    /// <summary>
    /// STB_None is 0, the empty combination.
    /// </summary>
    STB_None = 0,
    STB_Strenthen = 1,
    STB_Weaken = 2,
    STB_Cure = 4,
    STB_Damage = 8
}
