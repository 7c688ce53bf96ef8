/*
 * Carries the values describing one warrior group as public fields, all set by the constructor,
 * plus two static helpers that return a model prefab name for a type.
 */
using UnityEngine;

//this class warap all the data which should be transformat
public partial class WarriorDesc
{
    public int m_nZhanfa;
    public string m_strCommanderModel;
    public float m_fHP;
    public Vector3 m_kSpawnPoint;
    public EMiliType m_eMiliType;

    public int m_csvid;
    public int m_nSkillID;
    public float m_fPower;
    public int m_nAdvLevel;
    public int m_nLevel;
    public bool m_bHasMatchWeapon;
    public int m_nAbility;
    public bool m_bCreature;
    public string m_strUnitModel;
    /// <summary>
    /// Each parameter is copied to the matching field; kSpawPoint goes to m_kSpawnPoint and nzhanfa
    /// to m_nZhanfa.
    /// </summary>
    public WarriorDesc(EMiliType eMiliType,
                        string strCommanderModel,
                        string strUnitModel,
                        float fHP,
                        Vector3 kSpawPoint,
                        int nzhanfa,
                        int csvid,
                        int skillID,
                        float fPower,
                        int nAdvLevel,
                        int nLevel,
                        bool hasMatchWeapon,
                        int ability,
                        bool creature)
    {
        m_eMiliType = eMiliType;
        m_strCommanderModel = strCommanderModel;
        m_strUnitModel = strUnitModel;
        m_fHP = fHP;
        m_kSpawnPoint = kSpawPoint;
        m_nZhanfa = nzhanfa;
        m_csvid = csvid;
        m_nSkillID = skillID;
        m_fPower = fPower;
        m_nAdvLevel = nAdvLevel;
        m_nLevel = nLevel;
        m_bHasMatchWeapon = hasMatchWeapon;
        m_nAbility = ability;
        m_bCreature = creature;
    }

    public static string GetBossModel(EMiliType eType)
    {
        // Every branch, including default, returns "BattleModelPrefab", so the result is the same
        // for any type that CSVUtility.GetModelType maps it to.
        switch (CSVUtility.GetModelType(eType))
        {
            case EMiliType.MT_GongBing:
                return "BattleModelPrefab";
            case EMiliType.MT_QiangBing:
                return "BattleModelPrefab";
            case EMiliType.MT_QiBing:
                return "BattleModelPrefab";
            default:
                return "BattleModelPrefab";
        }
    }

    public static string GetSoldireModel(EMiliType eType)
    {
        // Every branch returns the same name, just like GetBossModel, so soldiers and commanders
        // get the same prefab name.
        switch (CSVUtility.GetModelType(eType))
        {
            case EMiliType.MT_GongBing:
                return "BattleModelPrefab";
            case EMiliType.MT_QiangBing:
                return "BattleModelPrefab";
            case EMiliType.MT_QiBing:
                return "BattleModelPrefab";
            default:
                return "BattleModelPrefab";
        }
    }
}
