/*
 * Static helpers that load a card-related UI prefab by resource path and return the component
 * asked for from it. Only the lottery card is initialised here; the others come back for the
 * caller to set up.
 */
using Object = UnityEngine.Object;
using UnityEngine;

/// <summary>
/// 创建UI工厂类
/// </summary>
public class UICardFactory
{
    public static UILotteryShow GetUILotteryCardItem(bool singlecard = false)
    {
        // Unlike the other helpers, this one loads through LoadUIResources and passes singlecard
        // to Init before returning.
        UILotteryShow obj = ResourceMgr.LoadUIResources("UI/UI_LotteryCard_Prefab").GetComponent<UILotteryShow>();
        obj.Init(singlecard);
        return obj;
    }

    public static UIPlayerCard GetUIPlayerCard()
    {
        // Big cards, small cards and portraits each share one prefab between a Guid variant and an
        // Id variant. The prefab has to carry the component requested, because GetComponent gives
        // null otherwise.
        UIPlayerCard obj = ResourceMgr.LoadResources("UI/UIBigCard_Prefab").GetComponent<UIPlayerCard>();
        return obj;
    }

    public static UIRemoteCard GetUIRemoteCard()
    {
        UIRemoteCard obj = ResourceMgr.LoadResources("UI/UIBigCard_Prefab").GetComponent<UIRemoteCard>();
        return obj;
    }

    public static UISmallCardByGuid GetUISmallCardByGuid()
    {
        UISmallCardByGuid obj = ResourceMgr.LoadResources("UI/UISmallCard_Prefab").GetComponent<UISmallCardByGuid>();
        return obj;
    }

    public static UISmallCardById GetUISmallCardById()
    {
        UISmallCardById obj = ResourceMgr.LoadResources("UI/UISmallCard_Prefab").GetComponent<UISmallCardById>();
        return obj;
    }
 
    public static UIPortraitByGuid GetUIPortraitByGuid()
    {
        UIPortraitByGuid obj = ResourceMgr.LoadResources("UI/UIPortrait_Prefab").GetComponent<UIPortraitByGuid>();
        return obj;
    }

    public static UIPortraitById GetUIPortraitById()
    {
        UIPortraitById obj = ResourceMgr.LoadResources("UI/UIPortrait_Prefab").GetComponent<UIPortraitById>();
        return obj;
    }
}
