/*
 * Drives the main-screen chat ticker, showing the newest chat messages in a pooled list of
 * UIMainChatContentItem rows. Rows are filtered by a list of channel ids, and a SpringPanel
 * scrolls so the last row stays in view. Start picks a scene-specific default channel, builds the
 * filter, shares it with the config panel and draws the first state. After that, each
 * MN_GetNewChatMsg message or SetFilterList call rebuilds the rows through RefreshUI. A separate
 * button cycles the send channel through world, guild and team, and tapping the ticker opens the
 * full chat window.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using ProtoBuf;

using sanguoprotocol;

//------------------------------------------------------------------------------

public class UIMainChatPanel : MonoBehaviour
{
    public SpringPanel      m_kSpring;

    public GameObject       m_kBtnChangeChanel;         //聊天频道切换
    public UISprite         m_kSprChange;               
    public UILabel          m_kLabCurChannelName;       //当前频道聊天
    public UISprite         m_kSprCurChannelBg;         //当前频道聊天
    public UISprite         m_kSprCurChannelSendBg;     //底
    public GameObject       m_kBtnConfig;               //系统消息---聊天系统配置
    public UIChatChannelConfig   m_kPanelConfig;        //聊天配置
    public GameObject       m_kGrid;

    public GameObject       m_kClickPanel;
    /// <summary>
    /// Template row; RefreshUI clones it under m_kGrid and keeps the template itself hidden.
    /// </summary>
    public UIMainChatContentItem        m_kChatItem;                //聊天内容
    public List<UIMainChatContentItem>  m_kMainChatContentList = new List<UIMainChatContentItem>();
    
    /// <summary>
    /// Channel ids whose messages are shown; system messages bypass this list.
    /// </summary>
    List<int>               m_kFilterList = new List<int>();    

    /// <summary>
    /// Channel shown on the switch button; OnChangeChannel cycles it 1 → 2 → 3 → 1.
    /// </summary>
    private int             m_nCurChannel = 1;                                          //当前聊天频道信息

    /// <summary>
    /// CMT_Count means no scene default: every channel is then shown, and the full chat opens on
    /// the world channel.
    /// </summary>
    private EChatMsgType    m_eDefaultType = EChatMsgType.CMT_Count;                    //默认聊天频道信息

    private int mChatMsgDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ChatMsg);
    private List<ChatMessage> kAutoPlayAudioList = new List<ChatMessage>();
    private int mDefaultMsgLength = 0;
    
    //////////////////////////////////////////////////////////////////////////
    void Awake()
    {
        // Registered here and removed in OnDestroy, so the handler lives exactly as long as the
        // panel.
        MessageHelper.AddListener<int>(MessageName.MN_GetNewChatMsg, RefreshUI);
    }
    void Start()
    {
        if (m_kSprChange != null)
        {
            m_kSprChange.gameObject.SetActive(false);
            m_kSprChange.color = new Color(1, 1, 1);
        }

        ELevel pCurLvl = Game.Instance().GetCurScene();
        switch (pCurLvl)
        {
            case ELevel.LVL_Guild_Battle:
            {
            }
                break;

            case ELevel.LVL_CupCountry:
            {
                // In this scene, the ticker filter and the full chat's default both become the
                // country channel.
                m_eDefaultType = EChatMsgType.CMT_Country;

                m_nCurChannel = (int)m_eDefaultType;
            }
                break;

            default:
                break;
        }
        //默认值指定只显示当前聊天频道信息
        if (m_eDefaultType != EChatMsgType.CMT_Count)
        {
            m_kFilterList.Add((int)m_eDefaultType);
        }
        else
        {
            // With no default, every id from 0 up to CMT_Count - 1 is allowed.
            for (int i = 0, iCnt = (int)EChatMsgType.CMT_Count; i < iCnt; i++)
            {
                m_kFilterList.Add(i);
            }
        }

        //初始化设置配置valueList值
        m_kPanelConfig.SetFliter(m_kFilterList);

        // Draws the initial messages with the filter just handed to the config panel, which
        // receives the same list object, not a copy.
        RefreshUI(0);

        UIEventListener.Get(m_kClickPanel).onClick += OnShowChatUI;
        if (m_kBtnConfig != null)
        {
            UIEventListener.Get(m_kBtnConfig).onClick += OnShowConfigUI;
        }
        

        if (m_kBtnChangeChanel != null)
        {
            // Label and colours are set before the handlers are attached. If m_nCurChannel is not
            // 1–3, as can happen with a scene default, RefreshBtnState leaves them unchanged.
            RefreshBtnState();
            UIEventListener.Get(m_kBtnChangeChanel).onClick += OnChangeChannel;
            UIEventListener.Get(m_kBtnChangeChanel).onPress += OnChangeChannelPress;
        }
    }
    void OnDestroy()
    {
        MessageHelper.RemoveListener<int>(MessageName.MN_GetNewChatMsg, RefreshUI);
    }
    void Update()
    {
    }
    /**
     * @brief 刷新按钮信息
     * 
     * @param 
     */
    void RefreshBtnState()
    {
        if (m_kLabCurChannelName == null)
        {
            return;
        }

        switch (m_nCurChannel)
        {
            case 1:
                {//世界
                    m_kLabCurChannelName.text = ConstString.UI_Chat_world;
                    m_kSprCurChannelBg.spriteName = "icon_btn_01_Tex";
                    m_kSprCurChannelSendBg.spriteName = "icon_btn_01_Tex";
                    m_kSprChange.color = new Color(88 / 255.0f, 1, 0.8117647f);
                }
                break;
            case 2:
                {//公会
                    m_kLabCurChannelName.text = ConstString.UI_Chat_Guild;
                    m_kSprCurChannelBg.spriteName = "icon_btn_03_Tex";
                    m_kSprCurChannelSendBg.spriteName = "icon_btn_03_Tex";
                    m_kSprChange.color = new Color(88 / 255.0f, 186 / 255.0f, 1);
                }
                break;
            case 3:
                {//队伍
                    m_kLabCurChannelName.text = ConstString.UI_ChatChannel_Team;
                    m_kSprCurChannelBg.spriteName = "icon_btn_02_Tex";
                    m_kSprCurChannelSendBg.spriteName = "icon_btn_02_Tex";
                    m_kSprChange.color = new Color(1, 88 / 255.0f, 88 / 255.0f);
                }
                break;
            default:
                break;
        }
    }
    /**
     * @brief 刷新冒泡文字
     * 
     * @param 
     */
    void RefreshUI(int nId)
    {
        // Nothing changes when SYSChat returns no list.
        List<ChatMessage> lstChatMsg = Singleton<SYSChat>.Instance().GetMainChatMsg();
        if (lstChatMsg == null)
            return;
        int nMsgSize = Singleton<SYSChat>.Instance().GetMaxNewMsgCount();
 
        m_kChatItem.gameObject.SetActive(false);
        // The pool is rebuilt only when it holds fewer rows than the maximum message count; a
        // later, smaller maximum keeps the existing rows. If a clone lacks the item component, the
        // refresh stops with a partly built pool.
        if (m_kMainChatContentList == null || m_kMainChatContentList.Count < nMsgSize)
        {
            m_kMainChatContentList.Clear();
            for (int i = 0; i < nMsgSize; i++)
            {
                GameObject pAcheve = NGUITools.AddChild(m_kGrid.gameObject, m_kChatItem.gameObject);
                UIMainChatContentItem kCtrol = pAcheve.GetComponent<UIMainChatContentItem>();
                if (kCtrol == null)
                {
                    return;
                }
                m_kMainChatContentList.Add(kCtrol);
            }
        }

        List<ChatMessage> lstFilterMsg = new List<ChatMessage>();
        for (int i = 0; i < lstChatMsg.Count; i++)
        {
            // A message passes if its channel is in the filter; system messages always pass.
            if ((m_kFilterList.Contains(lstChatMsg[i].m_extraInfo.iChatType))
                || (lstChatMsg[i].m_extraInfo.iChatType == (int)EChatMsgType.CMT_System))
            {//只显示需要的，系统消息无视
                lstFilterMsg.Add(lstChatMsg[i]);
            }
        }
        
        int iEnd = -1;
   
        // Filtered messages fill rows in order, and iEnd records the last filled row. Rows without
        // a message are hidden, and messages beyond the pool size are not shown.
        for (int i = 0; i < m_kMainChatContentList.Count; i++)
        {
            if (i < lstFilterMsg.Count)
            {
                m_kMainChatContentList[i].SetData(lstFilterMsg[i]);
                iEnd = i;
            }
            else
            {
                m_kMainChatContentList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < m_kMainChatContentList.Count; i++)
        {
            // Layout stops at the first hidden row, so only the filled rows before it get
            // positioned.
            if (m_kMainChatContentList[i].gameObject.activeSelf == false)
            {
                break;
            }

            // Each row sits above the previous one by its own height, and row 0's height is never
            // used. With heights 29 and 53 for rows 1 and 2, rows 0, 1 and 2 land at y 0, 29 and
            // 82.
            if (i == 0)
            {
                m_kMainChatContentList[i].transform.localPosition = Vector3.zero;
            }
            else
            {
                //item偏移算法修改， 斗嘴消息显示时，高亮显示
                m_kMainChatContentList[i].transform.localPosition = m_kMainChatContentList[i - 1].transform.localPosition + m_kMainChatContentList[i].GetOffset();
            }
        }

        if (iEnd >= 0 && iEnd < m_kMainChatContentList.Count)
        {
            // The spring target is the negative y of the last filled row, so the content shifts
            // down until that row sits at the panel origin. For example, a row at 82 gives a
            // target of -82; with no rows the target goes back to 0.
            float fTarget = m_kMainChatContentList[iEnd].transform.localPosition.y;
            m_kSpring.target.y = -fTarget;

            m_kSpring.enabled = true;
        }
        else
        {
            m_kSpring.target.y = 0;

            m_kSpring.enabled = true;
        }
    }
    /**
     * @brief 显示聊天框
     * 
     * @param 
     */
    public void OnShowChatUI(GameObject kGo)
    {
        GameObject pObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CHAT, false, -1, -1);
        if (pObj == null)
        {
            return;
        }

        UIChat pChat = pObj.GetComponent<UIChat>();
        if (pChat == null)
        {
            return;
        }

        if (m_eDefaultType == EChatMsgType.CMT_Count)
        {
            // With no scene default, the full chat window opens on the world channel.
            pChat.SetDefaultChannel(EChatMsgType.CMT_World, 0);
        }
        else
        {
            pChat.SetDefaultChannel(m_eDefaultType, 0);
        }
    }
    /**
 * @brief 显示聊天配置
 * 
 * @param 
 */
    void OnShowConfigUI(GameObject kGo)
    {
        m_kPanelConfig.gameObject.SetActive(true);
    }
    /**
     * @brief 设置配置列表
     * 
     * @param kList.
     */
    public void SetFilterList(List<int> kList)
    {
        // The list is stored by reference, replacing the one set in Start; every row is hidden,
        // and RefreshUI re-activates those that receive a message.
        m_kFilterList = kList;
        //打开时隐藏显不显示
        for (int i = 0; i < m_kMainChatContentList.Count; i++)
        {
            m_kMainChatContentList[i].gameObject.SetActive(false);
        }
        //确定
        RefreshUI(0);
    }

    /**
 * @brief 切换聊天频道
 * 
 * @param kGo.
 */
    private void OnChangeChannel(GameObject kGo)
    {
        // Values below 1 restart at world (1); otherwise the channel advances and wraps after team
        // (3), so 3 → 1.
        if (m_nCurChannel < 1)
        {
            m_nCurChannel = 1;
        }
        else
        {
            m_nCurChannel++;
            if (m_nCurChannel > 3)
            {
                m_nCurChannel = 1;
            }
        }

        RefreshBtnState();
    }
    /**
* @brief 切换聊天动画
* 
* @param kGo.
*/
    private void OnChangeChannelPress(GameObject kGo, bool bPress)
    {
        // The change highlight shows only while the button is held; its colour comes from
        // RefreshBtnState.
        if (bPress)
        {
            m_kSprChange.gameObject.SetActive(true);
        }
        else
        {
            m_kSprChange.gameObject.SetActive(false);
        }
    }
}
