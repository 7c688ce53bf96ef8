/*
 * Turns repeat-battle results into lists of RepeatResultData for display. Three overloads of
 * GetRepeatResultData each take a different input: a challenge result read through the level
 * table, a list of battle results with cards and weapons, or a ready list of resources. Each call
 * returns a new list and keeps no state, and Init does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

public class SYSRepeat : Singleton<SYSRepeat>
{
    
    public void Init() { }


    //parse csv level item
    public List<RepeatResultData> GetRepeatResultData(RepeatChallengeResultList ResultInfo)
    {
        // Uses only kResult[0] and builds a single entry: the level's extra resource, an optional
        // item resource and one card with stack 1.
        List<RepeatResultData> kListResultData = new List<RepeatResultData>();
        RepeatResultData resultData = new RepeatResultData();
        resultData.m_kListResource = new List<RepeatResultResource>();
        RepeatResultResource resource = new RepeatResultResource();

        int nLevelId = ResultInfo.kResult[0].iLevelId;
        CSVLevel.Item levelItem = CSVLevel.Instance().GetItem(nLevelId);
        // An unknown level id returns an empty list.
        if (levelItem == null) return kListResultData;
        resource.m_nResourceType = levelItem.nExtraType;
        resource.m_nResourceNum = levelItem.nExtraNum;
        resultData.m_kListResource.Add(resource);
        
        // When bGetItem is set, the item index from the result and the count from the level row
        // form a second resource.
        if (ResultInfo.kResult[0].bGetItem)
        {
            int nItemIndex = ResultInfo.kResult[0].iIndex;
            int nItemNum = levelItem.nItemNum;
            RepeatResultResource extraResource = new RepeatResultResource();
            extraResource.m_nResourceType = 30; /*RESOURCE_TYPE::ALL = 30*/
            extraResource.m_nResourceSubType1 = nItemIndex;
            extraResource.m_nResourceNum = nItemNum;
            resultData.m_kListResource.Add(extraResource);
        }
        int nCardID = ResultInfo.kResult[0].iCardID;
        resultData.m_kListCard = new List<Card>();
        Card curCard = new Card(nCardID, 1/*stack*/, 0 /*masterid*/);
        resultData.m_kListCard.Add(curCard);
        kListResultData.Add(resultData);
        return kListResultData;
    }

    //parse received message
    public List<RepeatResultData> GetRepeatResultData(List<RepeatBattleResult> rResult)
    {
        // Builds one entry per battle result in input order, each holding its card and the weapons
        // that parse; null weapons and failed parses are skipped. Null input yields an empty list.
        List<RepeatResultData> kListData = new List<RepeatResultData>();
        if (rResult == null)
            return kListData;
        for (int i = 0; i < rResult.Count; ++i)
        {
            RepeatResultData resultData = new RepeatResultData();
            resultData.m_kListCard = new List<Card>();
            Card curCard = new Card(rResult[i].iCardID, 1/*stack*/, 0 /*masterid*/);
            resultData.m_kListCard.Add(curCard);

            resultData.m_kListWeapon = new List<MagicWeapon>();
            if (rResult[i].Weapon != null)
            {
                for (int j = 0; j < rResult[i].Weapon.Count; ++j)
                {
                    if (rResult[i].Weapon[j] == null)
                        continue;
                    MagicWeapon pWeapon = Singleton<SYSMagicWeapon>.Instance().ParseWeapon(rResult[i].Weapon[j]);
                    if (pWeapon == null)
                        continue;
                    resultData.m_kListWeapon.Add(pWeapon);
                }
            }

            kListData.Add(resultData);
        }

        return kListData;
    }

    //add for command level
    public List<RepeatResultData> GetRepeatResultData(List<RepeatResultResource> reslist )
    {
        // Wraps every given resource into one entry; an empty input list still gives one entry
        // with no resources.
        List<RepeatResultData> kListResultData = new List<RepeatResultData>();
        RepeatResultData resultData = new RepeatResultData();
        resultData.m_kListResource = new List<RepeatResultResource>();
        
        for (int i = 0; i < reslist.Count; ++i)
        {
            resultData.m_kListResource.Add(reslist[i]);
        }
        kListResultData.Add(resultData);
        return kListResultData;
    }

}
