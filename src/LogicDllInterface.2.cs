using System;
using UnityEngine;
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// All members are static, so this MonoBehaviour holds no per-instance state. Every battle value
/// lives inside the native library between calls, and all callers share that one state.
/// </summary>
public class LogicDllInterface : MonoBehaviour
{
    /// <summary>
    /// Every import below binds by this name. Each one relies on the native export using cdecl and
    /// taking the same parameters in the same order, because the arguments are passed purely by
    /// position.
    /// </summary>
    private const string DLL_NAME = "LogicDll";

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern int GetResultBuffSize();

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void NewClearWarriorDesc();

    /// <param name="side"> 0 red, 1 blue</param>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetFreeGlobalID(int side);
    /// <summary>
    /// The argument order must match the native signature exactly. The ints and floats are passed
    /// by position with no names checked, so two swapped parameters of the same type would go
    /// through silently with wrong values. Callers reach this only through AddWarriorDescAPI.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern int AddWarriorDesc(int iSideType,
            float fForce,
            float fIntelligence,
            float fTroops,
            float fMorale,
            int nSkillID,
            int nMiliType,
            int nZhanfa,
            float fStartPosX,
            float fStartPosY,
            int nNation,
            int csvid,
            int nLevel,
            int nSkillPriority,
            int nGender,
            int nAbility,
            float fAttackRange,
            float fSpeed,
            int bCreated,
            int nEquipID, int nJianghunType);

    /// <summary>
    /// The managed bool here is marshalled with the default P/Invoke rule, as a 4-byte value. The
    /// native parameter must be int-sized for isJianghunPassive to read correctly.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void AddWarriorPassives(int nIndex, int nID, bool isJianghunPassive);

    /// <summary>
    /// This takes one data-table row as sixteen positional arguments. AddDamageParams2 is the only
    /// caller shown, and it fills them from the CSVDamageFormula row.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void AddDamageParams(int id,
        float fDefForceCoef,
        float fHPTroopsCoef,
        float fHand2HandRadius,
        float fArcherShootRadius,
        float fArcherShootRadiusLong,
        float fSkillRadius,
        float fMoralIncrease,
        float fQiangjianRadius,
        float fIntelSkillBaseParam1,
        float fIntelSkillBaseParam2,
        float fIntelSkillBaseParam3,
        float fIntelSkillDamageRatioParam,
        float fSputterRadius,
        float fRealDamageCeof,
        float fSelfBombRadius);

    /// <summary>
    /// This is called twice per skill id, once with nIndex 0 for the main part and once with nIndex
    /// 1 for the sub part, as AddSkillDescList2 does.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void AddSkillDescList(int id,
        int nIndex,
        int weatherid,
        int equipEffectId1,
        int equipEffectId2,
        int equipEffectId3,
        int nExType,
        int nExCondition,
        int nTarget,
        int nDisplayType,
        int nDamageType,
        float fNeedMoral,
        int nType,       // Actions.BasicEnum
        int nRange,
        int nLifeRound,
        float fSpeed,
        float fBaseCureValue,
        float fBaseDamageValue1,
        float fBaseDamageValue2,
        float fForceEffect,
        float fIntelligenceEffect);

    /// <summary>
    /// These values come from a CSVSkillCondition row. Note that fStepInterval is fed from the
    /// row's fStepRange field, and the base and step values come from the coefficient fields.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void AddSkillCondition(int nID,
        float fBegin,
        float fEnd,
        float fStepInterval,
        float fBaseValue,
        float fStepValue);

    /// <summary>
    /// This is only sent for passive rows whose strParams holds at least two '|' separated fields.
    /// It is always followed by AddPassiveSkillAttribute for the same id.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void AddPassiveSkill(int nID,
        int ePassiveSkill,
        int nTeam,
        int nCondition,
        int nRenewRound,
        int nKeepRound,
        int nTargetEnemy);

    /// <summary>
    /// The value, chance, range and param arguments arrive already divided by 1000 from the integer
    /// text fields in strParams.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void AddPassiveSkillAttribute(int nID,
        int ePassiveSkill,
        float value,
        float chance,
        float range,
        float param);

    //AddPassSkills
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void AddPassSkills(int nID,
        int ePassiveSkill,
        int nTeam,
        int nCondition,
        int nRenewRound,
        int nKeepRound,
        int nTarget,
        float fPKChance,
        int nPKKilled,
        float fResistDebuff,
        float fDamageToSexUp,
        float fMagicDamageUp,
        float fMagicResist,
        float fPhysicalUp,
        float fPhysicalResist,
        float fPhysicalDefence,
        float fQiangResist,
        float fQiResist,
        float fGongResist,
        float fTroopBuffs,
        float fSpeed,
        float fCritChance,
        float fShieldChance,
        float fHujia,
        float fPojia,
        float fKangxing,
        float fPofa,
        float fTiebi,
        float fChuantou);


    /// <summary>
    /// A path is five points, and each point is given as an x and a z value.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void AddPathList(int id,
        float fx0, float fz0,
        float fx1, float fz1,
        float fx2, float fz2,
        float fx3, float fz3,
        float fx4, float fz4);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void AddMiliRestraint(int id,
        float fRestraint0,
        float fRestraint1,
        float fRestraint2);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void AddSpecialAttack(int id, float fForce);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void AddZhanfa(int id, int nPath, float fMoveSpeed);

    /// <summary>
    /// The seed is passed through unchanged. The same seed with the same loaded tables and warriors
    /// is what lets a fight be repeated round by round.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void Fight(int nRandSeed, bool bPKOpen);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void GoNextRound(int nSkillCaster);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetCurResolvedRound();
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetBattleFinished();
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetRedSideWin();
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void AddTechRestraint(int eSide, float fQiangToQi, float fQiToGong, float fGongToQiang);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetSkillTime(int nSkillID,
        int nSkillIndex,
        float fCasterIntelligence,
        ref int nBaseRound,
        ref int nAddRound);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetSkillDamage(int nSkillID,
        int nSkillIndex,
        float fCasterIntelligence,
        ref float fDamage);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetSkillCure(int nSkillID,
        int nSkillIndex,
        float fCasterIntelligence,
        ref float fCure);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetFramesPerSecond(int nFrames);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetFramesPerSecond();
    /// <summary>
    /// This has a bool return and a ref bool argument, and both use the 4-byte default bool
    /// marshalling, so the native side must use int-sized values.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool GetWarriorState(int index,
        ref bool bDead,
        ref int nFlag1,
        ref int nFlag2);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetPlayerManual(int eSide, int nManual);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetTroopDesc(int side, int nlevel, int nZhanli);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateNewTroop(int nGlobalID);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetOpenLog(bool open);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetVerifyFrameCount();
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetVerifyFrameDataCount(int frame);
    /// <summary>
    /// All ten values are written back through refs. The frame and index should stay within
    /// GetVerifyFrameCount and GetVerifyFrameDataCount.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetVerifyData(int frame, int index, ref int globalId, ref int stateId, ref float HP, ref float Wu, ref float Zhi, ref float posx, ref float posy, ref float morale);
    //EVerifyState_None = 0,
    //EVerifyState_Move,
    //EVerifyState_Attack,
    //EVerifyState_Skill,
    //EVerifyState_Dead,
    //EVerifyState_Born,
    //EVerifyState_Charge,
    //EVerifyState_Equipment_Create,
    //EVerifyState_Equipment_Destroy,

    // strings
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetStringByName(int index);

    /// <summary>
    /// Every output comes back through a ref, so the caller supplies the storage and reads it after
    /// the call returns.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetRedSideSkillTagets(int nIndex,
        int nSkillIndex,
        ref int pSide,
        ref int idMask,
        ref int centerWarriorID,
        ref int nPositiveOrNagtive);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetWarriorCount(int nSide);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetActionCount();


    /// <summary>
    /// Valid nIndex values run from 0 up to but not including GetActionCount(), read after the
    /// current round.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetActionBaseInfo(int nIndex,
        ref int pnWarriorID,
        ref int pnActionType,
        ref int pnActionValue);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetActionPosInfo(int nIndex,
        ref float pfX,
        ref float pfY);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetActionTargetsCount(int nIndex);

    /// <summary>
    /// nTargetIndex is bounded by GetActionTargetsCount for the same action index.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetActionTarget(int nActionIndex,
        int nTargetIndex,
        ref int pnSkillIndex,
        ref int pnParam1,
        ref int pnTargetID,
        ref float pfDetailValue);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern float GetHP(int nIndex);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern float GetMorale(int nSide);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern float GetForce(int nIndex);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern float GetBasicForce(int nIndex);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern float GetForceImpact(int nIndex);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern float GetIntelligence(int nIndex);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern float GetBasicIntelligence(int nIndex);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern float GetIntelligenceImpact(int nIndex);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetOpenedWarriorCount(int nRedCount, int nBlueCount);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetBattleStars(ref int pStars, ref int pnTroopScore, ref int pnMiliScore);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetDrumHits(int nSide, int nHits);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetDrumHits(int nSide);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void AddSkillCastInfo(int nSide, int nFrame, int nCasterID);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ClearSkillCastInfo();
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetSkillCastCount(int nSide);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetSkillCastItem(int nSide, int nIndex, ref int pnFrame, ref int pnCasterID);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetNeutralBelong(int eSide);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern float GetWarriorDirectX(int nGlobalID);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern float GetWarriorDirectY(int nGlobalID);


    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void AddWeather(int id,
    float fCure,
    float fPhysics,
    float fHand2Hand,
    float fTuji,
    float fYingji,
    float fQiangji,
    float fSheji,
    float fGuanshe,
    float fMagic,
    float fSkill,
    float fDot,
    float fFire,
    float fLighting,
    float fIce,
    float fPoision,
    float fDantiao,
    float fSpeed,
    float fForce,
    float fIntelligent,
    float fTroops);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetZhanliLevel(int side, int level);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetWeatherID();
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetLimitRound(int nRound);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetRunMode(int nMode);

    /// <summary>
    /// set localtarget for warrior. passive skill after hit may change target.
    /// </summary>
    /// <param name="dir">the index of lochunction, -1 for nil</param>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetTargetPos(int nGlobalID, int dir);

    //this is for AI
    /// <summary>
    /// Create equipment, not effect applied.
    /// </summary>
    /// <returns>equipment global id for adding effect</returns>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int CreateEquipment(int lifeRound, float posx, float posy);

    /// <summary>
    /// This is private. Callers go through AddEquipmentEffect, which lets the ten trailing params
    /// default to zero.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern void AddEquipmentEffectAPI(
        int id,
        int type,
        int lifeRound,
        float effect,
        int attachToCreature,
        int creatureGID,
        int findType,
        int findSide,
        int maxTarget,
        float range,
        int miliFilter,
        float posx,
        float posy,
        float param1,
        float param2,
        float param3,
        float param4,
        float param5,
        float param6,
        float param7,
        float param8,
        float param9,
        float param10);

    /// <summary>
    /// This is a thin public wrapper. Its only job is to give param1 to param10 a default of 0, so
    /// callers can pass just the parameters that the effect type uses.
    /// </summary>
    public static void AddEquipmentEffect(int id, int type, int lifeRound, float effect,
                int attachToCreature, int creatureGID,
                int findType, int findSide, int maxTarget, float range, int miliFilter,
                float posx, float posy, float param1 = 0, float param2 = 0, float param3 = 0, float param4 = 0, float param5 = 0,
                float param6 = 0, float param7 = 0, float param8 = 0, float param9 = 0, float param10 = 0)
    {
        // The argument order here must stay identical to the extern declaration above. There are
        // twenty-three positional values, and a swap would not be caught at compile time.
        AddEquipmentEffectAPI(id, type, lifeRound, effect, attachToCreature, creatureGID, findType, findSide, maxTarget, range, miliFilter,
            posx, posy, param1, param2, param3, param4, param5, param6, param7, param8, param9, param10);
    }

    /// <summary>
    /// The extern is public as well, so this wrapper adds no defaults or checks. It forwards the
    /// same twelve values in the same order.
    /// </summary>
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void AddEquipmentTriggerAPI(
        int id,
        int type,
        int findType,
        int findSide,
        int maxTarget,
        float range,
        int miliFilter,
        float posx,
        float posy,
        float param1,
        float param2,
        float param3);
    /// <summary>
    /// This forwards unchanged to AddEquipmentTriggerAPI.
    /// </summary>
    public static void AddEquipmentTrigger(int id, int type, int findType, int findSide, int maxTarget, float range, int miliFilter,
        float posx, float posy, float param1, float param2, float param3)
    {
        AddEquipmentTriggerAPI(id, type, findType, findSide, maxTarget, range, miliFilter, posx, posy, param1, param2, param3);
    }

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ClearEquipments();

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void BattleClear();

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void AddCSVEquipGelom(int csvid,
        int side,
        int militype,
        float wuli,
        float zhili,
        float bingli,
        float attackRange,
        float speed,
        int skillID,
        int ability,
        int lifeRound,
        int inheritBuff,
        int inheritWu,
        int inheritZhi,
        int inheritBing,
        int passive1,
        int passive2,
        int passive3);
    /*
     * type = 0, EBuff, effect=>buff ratio, (1+value) 
     * type = 1, EHuixin, heal : => [factor, deltaHP] * defaultMultiply
     * type = 2, EDamage,  damage:= [factor, deltaHP] * defaultMultiply
     * type = 3, Emorale, value => morale
     */
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void AddCSVEquipTrigger(int csvid,
        int type,
        int findType,
        int findSide,
        int maxTarget,
        float range,
        int miliFilter,
        float posx,
        float posy,
        float param1,
        float param2,
        float param3);

    /* 
     * attachToCreature : 0 Equip, 1 Creature
     */
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void AddCSVEquipEffect(int csvid,
        int type,
        int lifeRound,
        float effect,
        int findType,
        int findSide,
        int maxTarget,
        float range,
        int miliFilter,
        float posx,
        float posy,
        float param1,
        float param2,
        int gelomCSVID, int attachToCreature);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CSVEquipClear();


    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetSideAPI(int nGlobalID);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetMilitypeAPI(int nGlobalID);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void RemoveEquipment(int nEquipID);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetBattleArea(float backX, float backY, float frontX, float frontY);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void AddSkillTargetFilter(int id, int idx, int type, bool has_self, bool in_condition, int condition);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void AddSkillTargetSort(int id, int idx, int type);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ClearSkillTarget();

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void InitMaxJianghun(int maxJianghun);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void AddCSVJianghunAccumulate(int id, int type, int normalized_value, int hun);


    //return >[0,1]
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern float GetJianghunPercent(int side);



    // call from csharp code
    public static sanguoSerializer m_kSerializer = new sanguoSerializer();

    /// <summary>
    /// This copies a NUL-terminated string that the native library owns into a managed string. The
    /// pointer is never freed here, so the native side keeps ownership of that memory.
    /// </summary>
    public static string GetDllStringByName(int index)
    {
        IntPtr ptr = GetStringByName(index);
        // When the loop ends, i is one past the terminator. Take "ab" followed by NUL: three bytes
        // are read, i ends at 3, and 2 bytes are copied.
        int i = 0;
        byte res = 0;
        while (true)
        {
            // This reads one byte at a time until the first zero byte. A null ptr would fault
            // here, because nothing checks it first.
            res = Marshal.ReadByte(ptr, i++);
            if (res == 0) break;
        }
        // Subtracting 1 drops the terminator. An empty native string gives i = 1 and a zero-length
        // array, so the method returns "".
        byte[] b = new byte[i - 1];
        //复制数组内容。
        Marshal.Copy(ptr, b, 0, i - 1);
        //返回数组内容组成的字符串。
        System.Text.Encoding kGd = System.Text.Encoding.UTF8;
        // The bytes are decoded as UTF-8 whatever the CharSet.Ansi attribute on the import says.
        // Non-UTF-8 bytes from the native side become replacement characters.
        return kGd.GetString(b, 0, i - 1);
    }

    /// <summary>
    /// This serializes an object through the shared protobuf-net serializer and returns only the
    /// bytes that were written. MemoryStream.ToArray copies the used length, not the whole buffer.
    /// </summary>
    private static byte[] TransPB2bytes(object kPB)
    {
        Stream kStream = new MemoryStream();
        // m_kSerializer is a single static instance, so every call uses the same serializer
        // object.
        m_kSerializer.Serialize(kStream, kPB);
        return ((MemoryStream)kStream).ToArray();
    }

    public static void ClearWarriorDescAPI()
    {
        // This clears the native list of warrior descriptions. It is a public entry point to the
        // private extern.
        NewClearWarriorDesc();
    }

    /// <summary>
    /// This is a public pass-through to the private AddWarriorDesc. It returns whatever int the
    /// native call gives back, without checking it.
    /// </summary>
    public static int AddWarriorDescAPI(int iSideType,
        float fForce,
        float fIntelligence,
        float fTroops,
        float fMorale,
        int nSkillID,     
        int nMiliType,
        int nZhanfa,
        float fStartPosX,
        float fStartPosY,
        int nNation,
        int csvid,
        int nLevel,
        int nSkillPriority,
        int nGender,
        int nAbility,
        float fAttackRange,
        float fSpeed,
        int bCreated,
        int nEquipID, int nJianghunType)
    {
        // The order must match the extern exactly. Several neighbouring arguments share a type,
        // for example fStartPosX and fStartPosY, or csvid and nLevel, so a swap would still
        // compile.
        return AddWarriorDesc(iSideType, fForce, fIntelligence, fTroops, fMorale,
        nSkillID, nMiliType, nZhanfa, fStartPosX, fStartPosY,
        nNation, csvid, nLevel, nSkillPriority, nGender, nAbility, fAttackRange,
        fSpeed, bCreated, nEquipID, nJianghunType);
    }

    /// <summary>
    /// This maps one CSVDamageFormula row to the native parameter list. Note that the row's
    /// fIntelBaseLevelParam1, 2 and 3 and its fIntelSkillRatio feed the IntelSkill parameters.
    /// </summary>
    public static void AddDamageParams2(CSVDamageFormula.Item rItem)
    {
        AddDamageParams(rItem.id,
                        rItem.fDefForceCoef,
                        rItem.fHPTroopsCoef,
                        rItem.fHand2HandRadius,
                        rItem.fArcherShootRadius,
                        rItem.fArcherShootRadiusLong,
                        rItem.fSkillRadius,
                        rItem.fMoralIncrease,
                        rItem.fQiangjianRadius,
                        rItem.fIntelBaseLevelParam1,
                        rItem.fIntelBaseLevelParam2,
                        rItem.fIntelBaseLevelParam3,
                        rItem.fIntelSkillRatio,
                        rItem.fSputterRadius,
                        rItem.fRealDamageCeof,
                        rItem.fSelfBombRadius);
    }

    /// <summary>
    /// This registers both halves of a skill. nArrEquipEffectID and nArrSubEquipEffectID must each
    /// hold at least three entries, or an IndexOutOfRangeException is thrown before or between the
    /// two native calls.
    /// </summary>
    public static void AddSkillDescList2(CSVSkill.Item rItem)
    {
        // nIndex 0 carries the main part of the skill. If the sub call below throws, only this
        // main part has been registered.
        AddSkillDescList(rItem.id,
            0, //first
            rItem.nWeatherID,
            rItem.nArrEquipEffectID[0],
            rItem.nArrEquipEffectID[1],
            rItem.nArrEquipEffectID[2],
            rItem.nExType,
            rItem.nExCondition,
            rItem.nMainTarget,
            rItem.nMainDisplayType,
            rItem.nDamageType,
            rItem.fNeedMoral,
            rItem.nMainType,
            rItem.nMainRange,
            rItem.nMainLifeRound,
            rItem.fMainSpeed,
            rItem.fMainBaseCureValue,
            rItem.fMainBaseDamageValue1,
            rItem.fMainBaseDamageValue2,
            rItem.fMainForceEffect,
            rItem.fMainIntelligenceEffect);

        // nIndex 1 carries the sub part. It reuses the same fNeedMoral as the main part, because
        // the row has a single moral cost.
        AddSkillDescList(rItem.id,
            1, //sub 
            rItem.nSubWeatherID,
             rItem.nArrSubEquipEffectID[0],
             rItem.nArrSubEquipEffectID[1],
             rItem.nArrSubEquipEffectID[2],
            rItem.nSubExType,
            rItem.nExSubCondition,
            rItem.nSubTarget,
            rItem.nSubDisplayType,
            rItem.nSubDamageType,
            rItem.fNeedMoral,
            rItem.nSubType,
            rItem.nSubRange,
            rItem.nSubLifeRound,
            rItem.fSubSpeed,
            rItem.fSubBaseCureValue,
            rItem.fSubBaseDamageValue1,
            rItem.fSubBaseDamageValue2,
            rItem.fSubForceEffect,
            rItem.fSubIntelligenceEffect);
    }

    /// <summary>
    /// The row field names differ from the native names. fStepRange is sent as fStepInterval,
    /// fBaseCeof as fBaseValue, and fStepCeof as fStepValue.
    /// </summary>
    public static void AddSkillCondition2(CSVSkillCondition.Item rItem)
    {
        AddSkillCondition(rItem.id,
            rItem.fBegin,
            rItem.fEnd,
            rItem.fStepRange,
            rItem.fBaseCeof,
            rItem.fStepCeof);
    }

    /// <summary>
    /// This always registers the full set of passive stats. The separate passive-attribute pair is
    /// sent only when strParams carries two or more fields.
    /// </summary>
    public static void AddPassSkills2(CSVPassiveSkill.Item rItem)
    {
        AddPassSkills(rItem.id,
            rItem.nType,
            rItem.nTeam,
            rItem.nCondition,
            rItem.nRenewRound,
            rItem.nKeepRound,
            rItem.nTarget,
            rItem.fPKChanceUp,
            rItem.nPKKilled,
            rItem.fResistDebuff,
            rItem.fDamageToSexUp,
            rItem.fMagicDamageUp,
            rItem.fMagicResist,
            rItem.fPhysicalUp,
            rItem.fPhysicalResist,
            rItem.fPhysicalDefence,
            rItem.fQiangResist,
            rItem.fQiResist,
            rItem.fGongResist,
            rItem.fTroopBuffs,
            rItem.fSpeed,
            rItem.fCritChance,
            rItem.fShieldChance,
            rItem.fHujia,
            rItem.fPojia,
            rItem.fKangxing,
            rItem.fPofa,
            rItem.fTiebi,
            rItem.fChuantou);

        // A null or empty strParams skips the attribute registration entirely, and no
        // AddPassiveSkill call is made.
        if (!string.IsNullOrEmpty(rItem.strParams))
        {
            string[] strArray = rItem.strParams.Split('|');
            // A single field with no '|' is also skipped, because a chance value is required, so
            // the field in strArray[0] is dropped too.
            if (strArray.Length > 1)
            {
                AddPassiveSkill(rItem.id,
                            rItem.nType,
                            rItem.nTeam,
                            rItem.nCondition,
                            rItem.nRenewRound,
                            rItem.nKeepRound,
                            rItem.nTarget);

                // Each field is an integer in thousandths. For "1500|250|0|20" the values are fv =
                // 1.5, fc = 0.25, fr = 0 and fp = 0.02.
                float fv = System.Convert.ToInt32(strArray[0]) / 1000.0f;
                float fc = 0.0f;
                float fr = 0.0f;
                float fp = 0.0f;

                // Convert.ToInt32 throws FormatException on an empty or non-numeric field, for
                // example from "1500||3". That happens after AddPassiveSkill has already been
                // sent, so the attribute call is never made.
                fc = System.Convert.ToInt32(strArray[1]) / 1000.0f;
                // When the third or fourth field is missing, fr and fp stay at 0. Any fields past
                // the fourth are ignored.
                if (strArray.Length > 2)
                {
                    fr = System.Convert.ToInt32(strArray[2]) / 1000.0f;
                }
                if (strArray.Length > 3)
                {
                    fp = System.Convert.ToInt32(strArray[3]) / 1000.0f;
                }

                AddPassiveSkillAttribute(rItem.id,
                            rItem.nType,
                            fv,
                            fc,
                            fr,
                            fp);

            }
        }
    }

    /// <summary>
    /// This sends the five (x, z) points of one path row in index order.
    /// </summary>
    public static void AddPathList2(CSVPathDef.Item rItem)
    {
        AddPathList(rItem.id,
            rItem.fx0, rItem.fz0,
            rItem.fx1, rItem.fz1,
            rItem.fx2, rItem.fz2,
            rItem.fx3, rItem.fz3,
            rItem.fx4, rItem.fz4);
    }

    /// <summary>
    /// This sends three restraint factors for one row, in index order from 0 to 2.
    /// </summary>
    public static void AddMiliRestraint2(CSVRestraint.Item rItem)
    {
        AddMiliRestraint(rItem.id,
        rItem.fRestraint0,
        rItem.fRestraint1,
        rItem.fRestraint2);
    }
    public static void AddSpecialAttack2(CSVSpecialAttack.Item rItem)
    {
        AddSpecialAttack(rItem.id, rItem.fForce);
    }
    public static void AddZhanfa2(CSVZhanfa.Item rItem)
    {
        AddZhanfa(rItem.id, rItem.nPath, rItem.fMoveSpeed);
    }

    /// <summary>
    /// This maps one weather row to the twenty float parameters in declaration order. fPoision and
    /// fLighting are spelled here the same way as in the row.
    /// </summary>
    public static void AddWeather2(CSVBattleWeather.Item rItem)
    {
        AddWeather(rItem.id,
            rItem.fCure,
            rItem.fPhysics,
            rItem.fHand2Hand,
            rItem.fTuji,
            rItem.fYingji,
            rItem.fQiangji,
            rItem.fSheji,
            rItem.fGuanshe,
            rItem.fMagic,
            rItem.fSkill,
            rItem.fDot,
            rItem.fFire,
            rItem.fLighting,
            rItem.fIce,
            rItem.fPoision,
            rItem.fDantiao,
            rItem.fSpeed,
            rItem.fForce,
            rItem.fIntelligent,
            rItem.fTroops);
    }



    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CC_Reset();

    //damage coefficient{fQixieNormal, fQixieTiger, fQixieTuji}
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CC_SetQixieEnhance(int yunti, int toushi, int chongche);

    //left∫∑₧is∞≤»Á∑±tile coordinate, value * 100
    /*    left
     *     .
     *      \
     *       \
     *        .
     * right
     */
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CC_SetBound(float leftPoxX, float leftPoxY, float rightPosX, float rightPosY);
    //Wall position is related to left bound, (x,y) is the point
    //of wall with  left bound.
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CC_SetWallInfo(float wallPosX, float wallPosY, int innerWidth, int wallWidth);

    /** when init troop position, side have to be on the wall
     */
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool CC_IsInitPosOnWall(float posX, float posY);

    /**    Add single troop, call it repeatedly to add all troops both of attacker and defener.
     *    The order sequence decide who launch attack. first added has priority.  
     * */
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool CC_AddTroop(int side, int playerId, int miliType, int maxBingli, int bingli, int posX, int posY);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CC_GetMasterPosByPet(int petPosX, int petPosY, int petMiliType, ref int masterPosX, ref int masterPosY);

    /**
     * battle start, call repeatedly until battle finish
     * in other word, poll mode, it is similar to something like, GetBattleResult
     */
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int CC_PollRound();

    /**
     * after init troop, get nth battle event.
     * if get return false, break
     * position value range, [0, 5] x [0, 5]
     */
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool CC_PopBattleEvent(ref int stateType, ref int side, ref int index, ref int param1, ref int param2, ref int param3, ref int param4, ref int param5, ref int param6, ref int param7, ref int param8);

    //return [0, 1] for losing percent for each troop, but some troop may run out, value < 0
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CC_GetTroopBattleResult(int playerId, ref int creDmg, ref int chengfangDmg, ref int zhangong);


    // [0,1], this is for animation
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CC_GetBattleResult(ref int fromDmg, ref int tarDmg, ref int cfDmg);

    // * ranged troop
    //   * hit  = 0.15
    //   * depend:
    //     * * HP remain
    //     * * result of last round
    //     * * calculate dmg1,dmg2 in round1 (consider morale), morale remain, 
    // * melee troop
    //   * dmg1, dmg2(consider morale), morale remain 
    // nEnergy
    /*
 *|              
 * | attack  |  Def | chengfang
 * | qixie   | case1| case2   case2 extra energy = attack * 5 + 100
 * | cre     | case3| case4
 * case1:
 *   miltype & remain hp
 * case2:
 *   att*5 + 100 + remain hp
 */
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CC_AddEnergyStep(int attackCreEng, int attackQixieEng, int ChengzhanDefEng);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CC_SetEnergyRate(int qiang, int gong, int qi);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CC_SetQixieDmgRate(int yunti, int toushi, int chongche);
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CC_SetDmg2ZhangongRate(int rate);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CC_GetEnergyStep(ref int attackCreEngMax, ref int attackQixieEngMax, ref int ChengzhanDefEngMax, ref int attackCreEng, ref int attackQixieEng, ref int defendeEng);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int CC_GetLiveCreatureCount(int side);
    /**
     * Statistic sum of remain bingli
     */
    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int CC_GetSideBingliLeft(int side);

    [DllImport(DLL_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern int CC_GetChengfangLeft();

    /// <summary>
    /// This casts the raw native int straight to ESide. An id the library does not know yields
    /// whatever int it returns, and nothing checks it against the enum's defined values.
    /// </summary>
    static public ESide GetSide(int nGlobalID)
    {
        return (ESide)GetSideAPI(nGlobalID);
    }

    static public EMiliType GetMilitype(int nGlobalID)
    {
        // As with GetSide, the value is cast to EMiliType without any range check.
        return (EMiliType)GetMilitypeAPI(nGlobalID);
    }

}
