/*
 * Builds and holds the two battle sides. The constructor starts a coroutine that reads the battle
 * data from SYSCupCountrySystem, sets the city-wall flag, turns each side's creatures into a
 * CCMilitaryDesc while registering every troop with LogicDllInterface, then wraps it in a
 * CupCountryWarriorList stored at the side's index. Red is built and waited on before blue, and
 * IsInitialized turns true only after both. The remaining methods forward to the two lists, and
 * GetChengfang finds and caches the wall warrior on the blue side.
 */
using sanguoprotocol;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CupCountryWarriors
{
    private CupCountryBattleWarrior m_wall;
    private bool m_isInitialized = false;
    public bool IsInitialized { get { return m_isInitialized; } }

    /// <summary>
    /// Indexed by (int)ESide; the forwarding methods and the enemy lookup use only slots 0 and 1.
    /// </summary>
    private CupCountryWarriorList[] m_arrMilitaryInfo = new CupCountryWarriorList[3];

    public CupCountryWarriors()
    {
        m_isInitialized = false;
        // Loading is asynchronous, so callers must poll IsInitialized; each list stays null until
        // its side is loaded.
        Game.Instance().StartCoroutine(_Initialize());
    }

    public void StopAudio()
    {
        if (m_arrMilitaryInfo[0] != null)
        {
            m_arrMilitaryInfo[0].StopAudio();
        }
        if (m_arrMilitaryInfo[1] != null)
        {
            m_arrMilitaryInfo[1].StopAudio();
        }

    }

    public void OnFinish()
    {
        if (m_arrMilitaryInfo[0] != null)
        {
            m_arrMilitaryInfo[0].OnFinish();
        }
        if (m_arrMilitaryInfo[1] != null)
        {
            m_arrMilitaryInfo[1].OnFinish();
        }

        m_wall = null;
    }

    public List<Vector3> GetWarriorPositions(ESide side)
    {
        // No null check here, so that side must already be loaded.
        return m_arrMilitaryInfo[(int)side].GetPositions();
    }

    public CupCountryBattleWarrior FindWarrior(int playerID)
    {
        // Searches slot 0 first, then slot 1; null when neither side has the ID.
        CupCountryBattleWarrior warrior = null;
        if (m_arrMilitaryInfo[0] != null)
        {
            warrior = m_arrMilitaryInfo[0].GetWarriorByID(playerID);
        }

        if (warrior != null)
        {
            return warrior;
        }

        if (m_arrMilitaryInfo[1] != null)
        {
            warrior = m_arrMilitaryInfo[1].GetWarriorByID(playerID);
        }
        return warrior;
    }

    public void HideAll(bool hideState)
    {
        if (m_arrMilitaryInfo[0] != null)
        {
            m_arrMilitaryInfo[0].Hide(hideState);
        }
        if (m_arrMilitaryInfo[1] != null)
        {
            m_arrMilitaryInfo[1].Hide(hideState);
        }
    }

    private IEnumerator _Initialize()
    {
        // With no battle data the coroutine logs, waits one frame and ends, leaving IsInitialized
        // false.
        if (Singleton<SYSCupCountrySystem>.Instance().m_battleData == null)
        {
            Debug.LogError("Battle data is empty");
            yield return null;
            m_isInitialized = false;
            yield break;
        }
        else
            yield return Game.Instance().StartCoroutine(_LoadTroops());
    }

    private IEnumerator _LoadTroops()
    {
        List<CCBattleCreature> attackers = Singleton<SYSCupCountrySystem>.Instance().m_battleData.fromCreatures;
        List<CCBattleCreature> defenders = Singleton<SYSCupCountrySystem>.Instance().m_battleData.tarCreatures;

        if (Singleton<SYSCupCountrySystem>.Instance().m_battleData.tarCityId != 0)
        {
            CupCountryConfig.S_IS_CITYWALL = true;
        }
        else
        {
            CupCountryConfig.S_IS_CITYWALL = false;
        }

        // Enhance values are forwarded only for a positive city ID with at least three entries,
        // and only the first three are used.
        if (Singleton<SYSCupCountrySystem>.Instance().m_battleData.tarCityId > 0
            && Singleton<SYSCupCountrySystem>.Instance().m_battleData.qixieEnhance != null
            && Singleton<SYSCupCountrySystem>.Instance().m_battleData.qixieEnhance.Count >= 3)
        {
            LogicDllInterface.CC_SetQixieEnhance(Singleton<SYSCupCountrySystem>.Instance().m_battleData.qixieEnhance[0],
                Singleton<SYSCupCountrySystem>.Instance().m_battleData.qixieEnhance[1],
                Singleton<SYSCupCountrySystem>.Instance().m_battleData.qixieEnhance[2]);
        }

        CCMilitaryDesc attackMilitary = _GetWarriorDesc(Singleton<SYSCupCountrySystem>.Instance().m_battleData,
            attackers, ESide.SIDE_Red);
        _LoadSide(ESide.SIDE_Red, attackMilitary);
        // Blue is not built until red's list reports initialized, so the red troops are registered
        // first.
        while (!m_arrMilitaryInfo[0].IsInitialized)
            yield return null;

        CCMilitaryDesc defenderMilitary = _GetWarriorDesc(Singleton<SYSCupCountrySystem>.Instance().m_battleData,
            defenders, ESide.SIDE_Blue);
        _LoadSide(ESide.SIDE_Blue, defenderMilitary);
        while (!m_arrMilitaryInfo[1].IsInitialized)
            yield return null;

        m_isInitialized = true;
    }

    /// <summary>
    /// Converts one side's creatures to warrior descriptions and registers each with
    /// LogicDllInterface in the same pass.
    /// </summary>
    private CCMilitaryDesc _GetWarriorDesc(CCBattleData battleData, List<CCBattleCreature> attackers, ESide side)
    {
        bool isWallBattle = false;
        if (battleData.tarCityId != 0)
        {
            isWallBattle = true;
            CupCountryConfig.S_IS_CITYWALL = true;
        }
        else
        {
            CupCountryConfig.S_IS_CITYWALL = false;
        }

        // For defenders the last tarYuanjunCnt creatures are left out, then the count is capped by
        // nTeamCap of config item 1. E.g. 12 defenders, 4 reinforcements and a cap of 10 field 8,
        // and in a wall battle creatures 8 to 11 go to the reinforcement pass below.
        int count = attackers.Count;
        if (side == ESide.SIDE_Blue)
        {
            count -= battleData.tarYuanjunCnt;
        }

        if (count > CSVCupCountryConf.Instance().GetItem(1).nTeamCap)
        {
            count = CSVCupCountryConf.Instance().GetItem(1).nTeamCap;
        }

        CCMilitaryDesc kDef = new CCMilitaryDesc();
        for (int i = 0; i < attackers.Count && i < count; i++)
        {
            CCBattleCreature military = attackers[i];

            // The creature's posY becomes the ground z coordinate.
            Vector3 pos = new Vector3(military.posX, 0, military.posY);
            // Height is 17.9 for start positions on the wall, 0 on the ground in a wall battle,
            // and 2 on open field.
            if (LogicDllInterface.CC_IsInitPosOnWall(pos.x, pos.z))
            {
                pos.y = 17.9f;
            }
            else if (isWallBattle)
            {
                pos.y = 0.0f;
            }
            else
            {
                pos.y = 2.0f;
            }

            int type = military.miliType;
            // Types outside 0..12 are logged and skipped without being registered.
            if (type >= 0 && type < 13)
            {
                kDef.AddGroupDef(new CCWarriorDesc(military.playerId,
                    (CCMiliType)type, side,
                    military.bingli, military.maxBingli, military.zhanli, pos));

                LogicDllInterface.CC_AddTroop((int)side, military.playerId,
                type, military.maxBingli, military.bingli, (int)pos.x, (int)pos.z);

                // In a wall battle, side index 0 gets a companion troop for each valid unit, with
                // the type offset by 3, player ID -1 in the description and 0 in the logic
                // registration.
                if (isWallBattle && (int)side == 0)
                { // add pet
                    int petX = 0;
                    int petZ = 0;
                    // petX and petZ start at 0 and are filled by reference.
                    LogicDllInterface.CC_GetMasterPosByPet((int)pos.x, (int)pos.z, type, ref petX, ref petZ);

                    kDef.AddGroupDef(new CCWarriorDesc(-1,
                        (CCMiliType)(type + 3), side,
                         military.bingli, military.maxBingli, military.zhanli, new Vector3(petX, 0, petZ)));

                    LogicDllInterface.CC_AddTroop((int)side, 0,
                        type + 3, 0, 0, petX, petZ);
                }
            }
            else
            {
                Debug.LogError("Invalid militype in CupCountryWarriors:_LoadTroop");
            }
        }

        // we only allow defender have wall, and must be one
        if (side == ESide.SIDE_Blue && isWallBattle)
        {
            // The wall is added only when the city row exists, with current value chengfang,
            // maximum nCfMax, at arrWallInfo[1] and [2].
            CSVCupCountryCitys.Item city = CSVCupCountryCitys.Instance().GetItem(battleData.tarCityId);

            if (city != null)
            {
                CSVCupCountryConf.Item conf = CSVCupCountryConf.Instance().GetItem(1);

                kDef.AddGroupDef(new CCWarriorDesc(-1,
                    CCMiliType.CC_DllMT_Wall, side, battleData.chengfang,
                    city.nCfMax, 0, new Vector3(conf.arrWallInfo[1], 0, conf.arrWallInfo[2])));

                LogicDllInterface.CC_AddTroop((int)ESide.SIDE_Blue, 0,
                    (int)CCMiliType.CC_DllMT_Wall, city.nCfMax, battleData.chengfang,
                    conf.arrWallInfo[1], conf.arrWallInfo[2]);
            }

            // add yuanjun
            for (int i = count; i < attackers.Count; ++i)
            {
                LogicDllInterface.CC_AddTroop(2, attackers[i].playerId, attackers[i].miliType,
                    attackers[i].maxBingli, attackers[i].bingli, 0, 0);
            }
        }

        return kDef;
    }

    /// <summary>
    /// Returns the new list even when AddMilitaryInfo rejects it because the slot is taken.
    /// </summary>
    private CupCountryWarriorList _LoadSide(ESide side, CCMilitaryDesc kDef)
    {
        if (kDef == null) return null;

        CupCountryWarriorList kList = new CupCountryWarriorList(kDef, side);

        AddMilitaryInfo(kList, side);

        return kList;
    }

    public void UpdateFSM(float fDelta)
    {
        if (m_arrMilitaryInfo[0] != null)
        {
            m_arrMilitaryInfo[0].Update(fDelta);
        }
        if (m_arrMilitaryInfo[1] != null)
        {
            m_arrMilitaryInfo[1].Update(fDelta);
        }
    }

    public CupCountryWarriorList GetEnemyMilitary(ESide eMySide)
    {
        // (side + 1) % 2 maps 0 to 1 and 1 to 0.
        int eEnemySide = ((int)eMySide + 1) % 2;
        return m_arrMilitaryInfo[eEnemySide];
    }

    public CupCountryWarriorList GetMilitary(ESide eMySide)
    {
        return m_arrMilitaryInfo[(int)eMySide];
    }

    /// <summary>
    /// The first list added for a side wins; later adds return false and leave it in place.
    /// </summary>
    public bool AddMilitaryInfo(CupCountryWarriorList kInfo, ESide eSide)
    {
        int iIndex = (int)eSide;
        if (m_arrMilitaryInfo[iIndex] == null)
        {
            m_arrMilitaryInfo[iIndex] = kInfo;
            return true;
        }
        return false;
    }

    public CupCountryBattleWarrior GetWarriorByIndex(ESide side, int index)
    {
        return m_arrMilitaryInfo[(int)side].GetWarriorByIndex(index);
    }

    public void ResetActions(bool setAll)
    {
        if (m_arrMilitaryInfo[0] != null)
        {
            m_arrMilitaryInfo[0].ResetAction(setAll);
        }
        if (m_arrMilitaryInfo[1] != null)
        {
            m_arrMilitaryInfo[1].ResetAction(setAll);
        }
    }

    public CupCountryWarriorList GetWarriorListBySide(ESide side)
    {
        return m_arrMilitaryInfo[(int)side];
    }

    /// <summary>
    /// Finds the wall-type warrior on the blue list once and caches it until OnFinish; outputs its
    /// max bingli, or -1 when blue isn't loaded or has no wall.
    /// </summary>
    public void GetChengfang(out int maxChengfang)
    {
        if (m_wall == null)
        {
            CupCountryWarriorList yuanjunList = m_arrMilitaryInfo[(int)ESide.SIDE_Blue];
            if (yuanjunList == null)
            {
                maxChengfang = -1; return;
            }

            List<CupCountryBattleWarrior> warriors = yuanjunList.GetWarriors();
            for (int i = 0; i < warriors.Count; i++)
            {
                if (warriors[i].GetWarriorMiliType() == CCMiliType.CC_DllMT_Wall)
                {
                    m_wall = warriors[i];
                    break;
                }
            }
        }

        if (m_wall == null)
        {
            maxChengfang = -1;
        }
        else
        {
            maxChengfang = m_wall.GetWarriorData().m_nMaxBingli;
        }
    }
}
