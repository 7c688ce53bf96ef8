/*
 * Shows one CSVHelp entry in a clipped, draggable panel and shows up/down arrow hints according to
 * how far the panel has been dragged. ReceiveHelpItem stores the entry id and calls Show. Show
 * fills the title and content and decides whether the text is taller than the clip area. When it
 * is, Update polls the panel's clip offset each frame. Closing plays the open animation backwards
 * and closes the UI after a fixed delay.
 */
using System;
using UnityEngine;
using ProtoBuf;

public class UIHelp : MonoBehaviour
{
    public UILabel m_kLabelTitle;
    public UILabel m_kLabelContent;
    public GameObject m_kButtonExit;
    public GameObject m_kPictureUp;
    public GameObject m_kPictureDown;
    public UIPanel m_kPanelDrag;
    public GameObject m_kAnimationObj;
    int m_nHelpID;
    int m_nItemOrder;
    /// <summary>
    /// Clip offset treated as the top of the scroll range; above it only the down arrow shows.
    /// </summary>
    float m_fTopY = -47.0f;
    /// <summary>
    /// Lowest clip offset, set in Show to the negative of how far the text overflows the clip
    /// height.
    /// </summary>
    float m_fBottomY;
    int m_nTextLine = 1;
    bool m_bMoveAble;
    /// <summary>
    /// Each value is used directly as the CSVHelp row id by ReceiveHelpItem.
    /// </summary>
    public enum HelpItem
    {
        HI_Challenge = 1,
        HI_Fengdi = 2,
        HI_Chouka = 3,
        HI_Upgrade = 4,
        HI_Advanced = 5,
        HI_TechiqueQiang = 6,
        HI_TechiqueGong = 7,
        HI_TechiqueQi = 8,
        HI_Resource = 9,
        HI_Friend = 10,
        HI_YellowBattle = 11,
        HI_LotteryStone = 12, //神石商店
        HI_Arena = 13, //竞技场
        HI_CardSmriti = 14, //晶神石
        HI_SacredStone = 15, //宝石洗练
        HI_AdvanceStarView = 16,
        HI_AdvanceStarSelect = 17,
        HI_SkillConfig = 18, //技能配置
        HI_CharInfo = 19, //武将详情
        HI_RepeatBattle = 20, //历练详解
        HI_Weapon = 21, //装备
        HI_WeaponRecast = 22, //剑炉
        HI_WeaponUpgrade = 23, //装备升级
        HI_BuZhen = 24, //布阵
        HI_Store = 25, //商城
        HI_SMARKET_START = 26,
        HI_SMARKET_END = 39,
        HI_GuildList = 40, //帮派列表
        HI_GuildTech = 41, //帮派科技
        HI_GuildInfo = 42, //帮派详情
        HI_GuildCornucopia = 43,//元宝聚宝盆
        HI_GuildMember = 44,//帮派成员
        HI_CupTeam = 45,//阵容
        HI_Competitor = 46,//竞争对手
        HI_CupTeamWar = 47,//比赛阵容
        HI_Dispatch = 48,//调度
        HI_WeaponFuse = 49,//武将融合
        HI_KakaoRanking = 50,//kakao排行榜
        HI_WeaponSmriti = 51,//武将记忆
        HI_GuildWarJoin = 52,//帮派争霸报名
        HI_GuildWarRole = 53,//帮派争霸编辑阵容
        HI_GuildWarBattle = 54,//帮派争霸战场
        HI_EquipmentUpgrade = 55,//装备升级
        HI_TeamBattle = 56,//组队战排行榜
        HI_TeamBattleList = 57,//组队列表
        HI_TeamBattleTeam = 58,//组队阵容
        HI_CountryWarBattle = 59,//国战玩法说明
        HI_GuildNotice = 60,//帮派公告
        HI_TrainingBookStore = 61, //历练书商店
        HI_JueXingSmriti = 62, //觉醒记忆
        HI_ShopLaw = 100, //法令
        HI_TopTeam = 1001,
        HI_Count = 1002,
    }
    /// <summary>
    /// 接受消息 UIMgr->SetData
    /// </summary>
    /// <param name="item">帮助条目</param>
    public void ReceiveHelpItem(HelpItem item)
    {
        // The enum value doubles as the table id, so m_nItemOrder and m_nHelpID hold the same
        // number.
        m_nItemOrder = (int)item;
        m_nHelpID = m_nItemOrder;
        Show();
    }
    void Start()
    {
        UIEventListener.Get(m_kButtonExit).onClick += OnClose;
        // Arrows start hidden and stay hidden when the text fits, because Update only touches them
        // while m_bMoveAble is set.
        m_kPictureDown.gameObject.SetActive(false);
        m_kPictureUp.gameObject.SetActive(false);
    }

    void Update()
    {
        if (m_bMoveAble)
        {
            // Example with bottom -200: an offset of -20 shows only the down arrow, -100 shows
            // both, and -250 shows only the up arrow. An offset exactly equal to either bound
            // matches no branch and leaves the arrows as they were.
            if (m_kPanelDrag.clipRange.y > m_fTopY)
            {
                m_kPictureUp.gameObject.SetActive(false);
                m_kPictureDown.gameObject.SetActive(true);
            }
            else if (m_kPanelDrag.clipRange.y < m_fTopY && m_kPanelDrag.clipRange.y > m_fBottomY)
            {
                m_kPictureUp.gameObject.SetActive(true);
                m_kPictureDown.gameObject.SetActive(true);
            }

            if (m_kPanelDrag.clipRange.y < m_fBottomY)
            {
                m_kPictureUp.gameObject.SetActive(true);
                m_kPictureDown.gameObject.SetActive(false);
            }
        }
    }

    void Show()
    {
        CSVHelp.Item cell = CSVHelp.Instance().GetItem(m_nHelpID);
        if (cell != null)
        {
            m_kLabelTitle.text = cell.strTitle;
            char ch = Convert.ToChar(0);
            char sh = Convert.ToChar(255);
            float num = 0;
            bool flag = false;
			string str = cell.strContent;
			// A '$' in the table text marks a line break.
			str = str.Replace("$", "\n");
            
            m_kLabelContent.text = str;
            // Compares the rendered text height (relative size times scale) with the clip height
            // w. Example: a height of 500 and w of 300 enable scrolling with m_fBottomY = -200.
            if (m_kLabelContent.relativeSize.y * m_kLabelContent.transform.localScale.y > m_kPanelDrag.clipRange.w)
            {
                m_bMoveAble = true;
                m_fBottomY = -(m_kLabelContent.relativeSize.y * m_kLabelContent.transform.localScale.y - m_kPanelDrag.clipRange.w);

            }
            else
            {
                m_bMoveAble = false;
            }

  

        }
        else
        {
            // On a missing id, the title and content keep whatever they showed before.
            Debug.LogError("can't find help, id = " + m_nHelpID);
        }
    }

    void OnClose(GameObject go)
    {
        // The 0.65 s delay lets the reversed animation play before the UI is closed.
        this.Invoke("OnCloseUI", 0.65f);
        ResourceMgr.ReplayAnimatioinBackwards(m_kAnimationObj, 1.0f);
    }

    void OnCloseUI()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_HELP);
    }

    void OnReturn()
    {
        // Same path as the exit button; OnClose does not use the null sender.
        OnClose(null);
    }
}
