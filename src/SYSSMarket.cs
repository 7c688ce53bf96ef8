/*
 * Keeps a client-side copy of one shop's item list and sends shop requests to the server.
 * QuerySMarket, BuyItem, RefreshSMarket, LockItem and BuyAllItems each build a GameEvent of int
 * parameters and send it without waiting. Replies arrive through the handlers that Init registers
 * with MessageDispatcher. A query reply replaces the whole copy, while a buy or refresh reply only
 * overwrites one slot's buy count. After either update the DTI_SMarket dirty flag is raised, and
 * callers read the result through GetSMarket and GetSMarketID.
 */
using System;
using ProtoBuf;
using System.IO;

/// <summary>
/// 社稷的商店系统
/// </summary> 
public class SYSSMarket : Singleton<SYSSMarket>
{
    public class stOneMarket
    {
        public int m_iCsvID; // csv 中的id
        public double m_fDiscount;   // 折扣
        public int m_iItemCount;  // 总共的物体数量
        public bool m_bActivityOpen;// 是否允许购物
        /// <summary>
        /// Only the first m_iItemCount slots are filled. The arrays are sized for the largest count
        /// OnQuerySMarket accepts.
        /// </summary>
        public int[] m_arrItems = new int[SMARKET_ITEM_MAX];     // 物品“条目id” 
        public int[] m_arrBuyCount = new int[SMARKET_ITEM_MAX]; //购买时候已经购买的次数数量
        public bool m_bBuyFailed;   
        public bool m_bFromBuy;
        public int m_iRefreshTimes;
        public int m_iBuyTimes;

        /// <summary>
        /// Per-slot lock state, filled from a bit mask only when the csv id is 1000; for any other
        /// market it stays all false.
        /// </summary>
        public bool[] m_arrLock = new bool[SMARKET_ITEM_MAX];

    }

    public const int SMARKET_ITEM_MAX = 60;
    /// <summary>
    /// Null until the first accepted query reply. Each later query reply replaces it with a fresh
    /// object, which resets every flag and array.
    /// </summary>
    private stOneMarket m_smarket = null;

    public bool m_bTbookStoreBuyNotice = true;
    public bool m_bTbookStoreRefreshNotice = true;

    public SYSSMarket()
    {
    }

    /// <summary>
    /// Must run before any reply arrives. Refresh replies go to OnBuySMarket too, so they are read
    /// as a slot position plus a buy count.
    /// </summary>
    public void Init()
    {
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_SMARKET_QUERY, OnQuerySMarket);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_SMARKET_BUY, OnBuySMarket);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_SMARKET_REFRESH, OnBuySMarket);
        MessageDispatcher.Instance().RegeditMsgFunc((int)ProtocolType.SC_SMARKET_BUY_ALL, OnBuyAllSMarket);
    }

    private sanguoprotocol.GameEvent parseResp( MemoryStream kStream )
    {
        return NetReciever.m_kSerializer.Deserialize(kStream, null, typeof(sanguoprotocol.GameEvent)) as sanguoprotocol.GameEvent;
    }

    private void OnQuerySMarket(int iMsgType, MemoryStream kStream)
    {
        sanguoprotocol.GameEvent kEvent = parseResp(kStream);

        // Reply layout: intparam holds the csv id, the item count, the discount and the open flag,
        // then one item id per slot from index 4; uintparam holds the buy counts in slot order. A
        // reply with fewer than four ints is dropped.
        if (kEvent.intparam.Count <= 3) return;

        int iCount = (int)kEvent.intparam[1];
        if (iCount > SMARKET_ITEM_MAX)
        {
            return;
        }

        if (kEvent.intparam.Count < 2 + iCount)
        {// 2 + itemcount        
            return;
        }

        if (kEvent.uintparam.Count < iCount )
        {
            return ;
        }
        
        m_smarket = new stOneMarket();

        m_smarket.m_iCsvID = (int)kEvent.intparam[0];
        m_smarket.m_iItemCount = (int)kEvent.intparam[1];
        // The discount arrives in ten-thousandths, so 8500 becomes 0.85.
        m_smarket.m_fDiscount = (double)((Int32)kEvent.intparam[2]) / 10000.0f;
        m_smarket.m_bActivityOpen = ( 0 == kEvent.intparam[3] ? false : true);

        for (int i = 0; i < iCount; ++i)
        {
            m_smarket.m_arrItems[i] = kEvent.intparam[i + 4];
            m_smarket.m_arrBuyCount[i] = (int)kEvent.uintparam[i];
        }

        //for extra .. for tbook store
        if (m_smarket.m_iCsvID == 1000 )
        {
            // For csv id 1000, four more ints follow the items: a status at count+4 (1 sets
            // m_bBuyFailed, 2 sets m_bFromBuy), a lock mask at count+5, the refresh times at
            // count+6 and the buy times at count+7.
            m_smarket.m_bBuyFailed = ( 1== kEvent.intparam[iCount + 4] ? true : false);
            m_smarket.m_bFromBuy   = ( 2== kEvent.intparam[iCount + 4] ? true : false);

            m_smarket.m_iRefreshTimes = kEvent.intparam[iCount + 6];
            m_smarket.m_iBuyTimes     = kEvent.intparam[iCount + 7];
            // lock

            for( int i = 0; i < iCount ; ++ i )
            {
                // Bit i of the mask gives the lock state of slot i.
                m_smarket.m_arrLock[i] = BitOperator.GetBitFlag(kEvent.intparam[iCount + 5], i);

            }
        }
        // The early returns above skip this, so the previous copy and the dirty flag stay
        // untouched.
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_SMarket);
    }

    private void OnBuySMarket(int iMsgType, MemoryStream kStream)
    {
        sanguoprotocol.GameEvent kEvent = parseResp(kStream);

        // Buy and refresh replies need at least five ints. intparam[0] is the slot position and
        // intparam[1] is that slot's new buy count, which is stored as given and not added.
        if (kEvent.intparam.Count < 5)
        {
            return;
        }

        int iPosition = (int)kEvent.intparam[0];
        int iCount = (int)kEvent.intparam[1];
        
        // Replies that arrive before any query reply are ignored.
        if ( null == m_smarket)
        {
            return;
        }

        // update m_arrBuyCount 
        m_smarket.m_arrBuyCount[iPosition] = iCount;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_SMarket);
    }

    void OnBuyAllSMarket(int iMsgType, MemoryStream kStream)
    {       
    }

    /// <summary>
    /// Each request starts with an empty intparam list that callers append to in protocol order.
    /// </summary>
    private sanguoprotocol.GameEvent generateEvent( )
    {
        sanguoprotocol.GameEvent curEvent = new sanguoprotocol.GameEvent();
        curEvent.intparam = new System.Collections.Generic.List<int>();
        return curEvent;
    }

    public bool BuyItem(int iMarketID, int iItemPosition)
    {
        sanguoprotocol.GameEvent curEvent = generateEvent();
        curEvent.intparam.Add(iMarketID);
        curEvent.intparam.Add(iItemPosition);
        Game.Instance().GetNetMsgSender().Send(curEvent, ProtocolType.CS_SMARKET_BUY);

        // Always true. The outcome only shows later, when OnBuySMarket stores the new count.
        return true;
    }

    public bool QuerySMarket(int iMarketID)
    {
        sanguoprotocol.GameEvent curEvent = generateEvent();
        curEvent.intparam.Add(iMarketID);
        Game.Instance().GetNetMsgSender().Send(curEvent, ProtocolType.CS_SMARKET_QUERY);
        return true;
    }

    public bool RefreshSMarket(int iMarketID, int iMoneyIndex )
    {
        sanguoprotocol.GameEvent curEvent = generateEvent();

        curEvent.intparam.Add(iMarketID);
        curEvent.intparam.Add(iMoneyIndex);

        Game.Instance().GetNetMsgSender().Send(curEvent, ProtocolType.CS_SMARKET_REFRESH);

        return true;
    }
    
    /// <summary>
    /// 获取商店列表对应的id
    /// </summary>
    /// <returns></returns>
    public int GetSMarketID()
    {
        // 0 means no market has been loaded yet.
        if (null == m_smarket)
        {
            return 0;
        }
        return m_smarket.m_iCsvID;
    }
    
    /// <summary>
    /// 获取商店列表数据
    /// </summary>
    /// <returns></returns>
    public stOneMarket GetSMarket()
    {
        // Returns the live object, not a copy. It is null before the first query reply and becomes
        // a different object after each later one.
        return m_smarket;
    }

    public bool LockItem(int iMarketID, int iItemIndex, int iLock)
    {
        sanguoprotocol.GameEvent curEvent = generateEvent();

        curEvent.intparam.Add(iMarketID);
        curEvent.intparam.Add(iItemIndex);
        curEvent.intparam.Add(iLock);

        // Init registers no handler for a lock reply, so m_arrLock only changes on the next query
        // reply.
        Game.Instance().GetNetMsgSender().Send(curEvent, ProtocolType.CS_SMARKET_LOCK_ITEM);

        return true;
    }

    public bool BuyAllItems(int iMarketID)
    {
        sanguoprotocol.GameEvent curEvent = generateEvent();
        curEvent.intparam.Add(iMarketID);
        Game.Instance().GetNetMsgSender().Send(curEvent, ProtocolType.CS_SMARKET_BUY_ALL);

        return true;
    }
}
