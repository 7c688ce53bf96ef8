/*
 * Tracks recharge-rebate eligibility per shop tier. InitEx keeps the tier IDs from strParam1 in
 * slot order. CanRechargeBack looks up a good's tier, finds that tier's slot and reads the
 * matching bit from the first byte of the player's rebate flags. JoinIn only opens the shop
 * screen.
 */
using System;
using sanguoprotocol;
using ProtoBuf;

// 充值返利
public class SYSActivityNormalRechargeBack : SYSAcivityBase
{
    private const int MAX_FLAG_NUM = 8;
    /// <summary>
    /// Slot i holds the tier ID whose rebate flag is bit i; the eight slots match the eight bits of
    /// the single flag byte read in CanRechargeBack.
    /// </summary>
    private int[] m_indexFromdangweiID = new int[MAX_FLAG_NUM];   // 档位ID --> 商店顺序 ID
    int m_nGoodIDCount;

    public override bool InitEx(CSVActivity.Item rItem)
    {
        if (null == rItem)
        {
            return false;
        }
        string[] sSplit = rItem.strParam1.Split('|');        
        int index = 0;
        foreach(string item in sSplit)
        {
            int nValue = -1;
            // TryParse sets nValue to 0, not -1, when an entry is not a number, so such an entry
            // is stored as tier 0.
            int.TryParse(item, out nValue);

            m_indexFromdangweiID[index] = nValue; 
            ++index;
        }
        // Lookups in _indexFromgoodID scan only this many slots.
        m_nGoodIDCount = index;
        return true;
    }

    public override bool JoinIn()
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_SHOP, -1, -1);
        return true;
    }

    public bool CanRechargeBack(int goodID)
    {
        // asset
        SCRechargeBackAsset asset = PlayerData.Instance().GetDataObject<SCRechargeBackAsset>( DataTypeIndex.DTI_RechargeBackAsset);
        if (null == asset)
        {
            return false;
        }
        
        // first byte ; the first bit b0 represents the first goods info...
        byte[] flag = asset.bitFlag;        
        byte theBit = flag[0];
        // For example, with strParam1 "11|12|13" a good whose tier is 12 maps to slot 1, so bit 1
        // of flag[0] decides the answer.
        int indexAtTheByte = _indexFromgoodID(goodID);

        return BitOperator.GetBitFlag(theBit, indexAtTheByte);
    }



    private int _indexFromgoodID(int goodID)
    {
        CSVShopMoney.Item itemData = CSVShopMoney.Instance().GetItem(goodID);
        if (null == itemData)
        {
            return -1;
        }

        // The good's nOperaterID is the tier ID compared against the slots.
        int dangweiID = itemData.nOperaterID;
        
        for (int i = 0; i < m_nGoodIDCount; ++i)
        {
            if ( m_indexFromdangweiID[i] == dangweiID)
            {
                return i;
            }
        }

        return -1;
    }

}
