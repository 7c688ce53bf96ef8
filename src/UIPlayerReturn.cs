/*
 * Runs a returning-player event window with three tabs: daily quests, seven-day quests and the
 * caller. Start creates the tab buttons and quest rows from templates, attaches a portrait, and
 * lists which caller login rewards the config defines. Refresh then shows the quest rows or the
 * caller section for the current tab. Update keeps the countdown current, calls Refresh whenever
 * the player-return dirty flag changes, and shows a one-time notice when the caller binding window
 * expires. UIPlayerReturnItem renders each quest row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPlayerReturn : MonoBehaviour
{
    /// <summary>
    /// Each value equals the index of its tab button, because OnReturnTypeClick casts the clicked
    /// index straight to this enum; ERT_CALLER is 2.
    /// </summary>
    private enum EReturnUIType
    {
        ERT_DAILY = 0,
        ERT_7DAYS = 1,
        ERT_CALLER
    }

    public GameObject m_kCloneItem = null;
    public GameObject m_kCloneParent = null;

    public GameObject m_kButtonClose = null;
    public GameObject m_kSelfPanel = null; //自己基本信息
    public GameObject m_kCallerPanel = null; //召回者面板
    public SpringPanel m_kCallerSpring = null; //召回者面板弹出
    public GameObject m_kSetCallerPanel = null; //没绑定时绑定召回者面板
    public SpringPanel m_kSetCallerSpring = null; //绑定召回者面板弹出

    public GameObject m_kCheckBtnCloneItem = null;
    public GameObject m_kCheckBtnParent = null;

    public UITexture m_kBackground = null;
    private bool m_bBgLoaded = false;

    public UILabel m_kTitle = null;
    public UILabel m_kCallerName = null; //召回者名字
    public UILabel m_kCallerRewardDesc = null; //召回者充值奖励描述
    public UILabel m_kReturnLeftTime = null; //召回剩余天数
    public UILabel m_kDailyQuestLeftTime = null; //每天任务刷新时间

    public GameObject m_kCallerHead = null; //被召回者头像框

    /// <summary>
    /// Four boxes, so at most four caller login rewards are shown.
    /// </summary>
    public GameObject[] m_kCostRewardBox = new GameObject[4];

    public UILabel m_kInputCallerID = null;
    public GameObject m_kSetCallerConfirm = null;

    public UISlider m_kCostSliderBar = null; //召回者充值滑动条
    public UILabel m_kCostMoney = null; //充值金额
    public UILabel m_kCostRewardDesc = null;

    /// <summary>
    /// Three slots, one for each entry in checkBtnString, in the order daily, seven-day, caller.
    /// </summary>
    private GameObject[] m_kCheckButtons = new GameObject[3];
    List<UIPlayerReturnItem> m_cloneList = new List<UIPlayerReturnItem>();
    UIPortraitById m_portrait = null;

    int m_previousDirty = 0;

    EReturnUIType m_currentUIType = EReturnUIType.ERT_DAILY;
    /// <summary>
    /// Holds indexes of the non-zero entries in the config's nCallerLoginRewardMail array.
    /// </summary>
    List<int> m_loginRewardList = new List<int>();

    // Use this for initialization
    void Start()
    {
        // 判断红点
        m_previousDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_PlayerReturn);

        //检查按钮
        string[] checkBtnString = 
        {
            ConstString.UI_PLAYER_RETURN_DAILY,
            ConstString.UI_PLAYER_RETURN_7DAY,
            ConstString.UI_PLAYER_RETURN_CALLER
        };

        m_kTitle.text = ConstString.UI_PLAYER_RETURN_TITLE;

        UIEventListener.Get(m_kButtonClose).onClick += OnClickClose;

        // Buttons are created in order, so button i corresponds to enum value i.
        for (int i = 0; i < m_kCheckButtons.Length; i++)
        {
            m_kCheckButtons[i] = NGUITools.AddChild(m_kCheckBtnParent, m_kCheckBtnCloneItem);
            UIEventListener.Get(m_kCheckButtons[i]).onClick += OnReturnTypeClick;
            m_kCheckButtons[i].GetComponentInChildren<UILabel>().text = checkBtnString[i];
        }
        m_kCheckBtnCloneItem.SetActive(false);

        //召回任务克隆项
        List<sanguoprotocol.PlayerReturnItem> dailyReturnItems = Singleton<SYSPlayerReturn>.Instance().GetReturnItems(true);
        List<sanguoprotocol.PlayerReturnItem> questReturnItems = Singleton<SYSPlayerReturn>.Instance().GetReturnItems(false);

        // Enough rows for whichever list is longer. For example, 5 daily and 7 seven-day items
        // give 7 rows, and the daily tab hides the last 2.
        int itemCount = Mathf.Max(dailyReturnItems.Count, questReturnItems.Count);
        for (int i = 0; i < itemCount; i++)
        {
            GameObject go = NGUITools.AddChild(m_kCloneParent, m_kCloneItem);
            m_cloneList.Add(go.GetComponent<UIPlayerReturnItem>());
            UIEventListener.Get(go).onClick += OnClickGetReward;
        }
        m_kCloneItem.SetActive(false);

        //被召回者头像框
        m_portrait = UICardFactory.GetUIPortraitById();
        m_portrait.gameObject.transform.parent = m_kCallerHead.transform;
        m_portrait.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
        m_portrait.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        //绑定召回者
        UIEventListener.Get(m_kSetCallerConfirm).onClick += OnSendBind;

        sanguoprotocol.PlayerReturnMsg msg = Singleton<SYSPlayerReturn>.Instance().GetReturnInfo();
        CSVPlayerReturnType.Item returnType = CSVPlayerReturnType.Instance().GetItem(msg.returnType);

        m_loginRewardList.Clear();
        // Without a config row, Start stops here: no tab is selected, Refresh is not called and
        // the background is never requested, so RefreshMisc never reveals it. Update still runs.
        if (returnType == null)
        {
            return;
        }
        
        // For example, [0, 5, 0, 7] gives the index list [1, 3].
        for (int i = 0; i < returnType.nCallerLoginRewardMail.Length; i++)
        {
            if (returnType.nCallerLoginRewardMail[i] != 0)
            {
                m_loginRewardList.Add(i);
            }
        }

        SelectType(EReturnUIType.ERT_DAILY);
        Refresh();
        RenderUtility.LoadUITexture(m_kBackground, "UI/Activity/PlayerReturn", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
    }

    void Update()
    {
        RefreshMisc();
        int dirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_PlayerReturn);
        if (dirty != m_previousDirty)
        {
            m_previousDirty = dirty;
            Refresh();
        }

        // The expiry time is zeroed before the dialog opens, so the notice appears once rather
        // than every frame.
        if (Singleton<SYSPlayerReturn>.Instance().m_setCallerExpireTime > 0 &&
            Singleton<UT_TimeSystem>.Instance().GetServerTime() >= Singleton<SYSPlayerReturn>.Instance().m_setCallerExpireTime )
        {
            Singleton<SYSPlayerReturn>.Instance().m_setCallerExpireTime = 0;
            Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_PLAYER_RETURN_ERROR_2);
        }
    }

    private void SelectType(EReturnUIType ut)
    {
        for (int i = 0; i < m_kCheckButtons.Length; i++)
        {
            // The selected button shows Tex_Banner and every other button shows Tex_Banner1.
            m_kCheckButtons[i].transform.FindChild("Tex_Banner").gameObject.SetActive(i == (int)ut);
            m_kCheckButtons[i].transform.FindChild("Tex_Banner1").gameObject.SetActive(!(i == (int)ut));
        }
        m_currentUIType = ut;

        m_kSelfPanel.SetActive(m_currentUIType != EReturnUIType.ERT_CALLER);
        // Both caller panels are hidden first; the caller tab then shows exactly one of them,
        // caller details when a caller is bound (callerPlayerID > 0) or the binding form
        // otherwise, and restarts that panel's spring to y = 0.
        m_kCallerPanel.SetActive(false);
        m_kSetCallerPanel.SetActive(false);
        if (m_currentUIType == EReturnUIType.ERT_CALLER)
        {
            sanguoprotocol.PlayerReturnMsg msg = Singleton<SYSPlayerReturn>.Instance().GetReturnInfo();
            if ( msg.callerPlayerID > 0 )
            {
                m_kCallerPanel.SetActive(true);
                m_kCallerSpring.target.y = 0;
                m_kCallerSpring.enabled = true;
            }
            else
            {
                m_kSetCallerPanel.SetActive(true);
                m_kSetCallerSpring.target.y = 0;
                m_kSetCallerSpring.enabled = true;
            }
        }
    }

    void RefreshCallerLoginReward()
    {
        sanguoprotocol.PlayerReturnMsg msg = Singleton<SYSPlayerReturn>.Instance().GetReturnInfo();
        // Fills boxes up to the smaller of the box count and the reward count, marking the final
        // reward as the last; the second loop hides any boxes left over.
        for (int i = 0; i < m_kCostRewardBox.Length && i < m_loginRewardList.Count; i++)
        {
            UIPlayerReturnLoginRewardItem loginItem = m_kCostRewardBox[i].GetComponent<UIPlayerReturnLoginRewardItem>();
            loginItem.SetData(m_loginRewardList[i], msg.loginDays, i == m_loginRewardList.Count - 1);
            loginItem.SetActive(true);
        }
        for (int i = m_loginRewardList.Count; i < m_kCostRewardBox.Length; i++)
        {
            UIPlayerReturnLoginRewardItem loginItem = m_kCostRewardBox[i].GetComponent<UIPlayerReturnLoginRewardItem>();
            loginItem.SetActive(false);
        }
    }

    /// <summary>
    /// 设置专属召回者部分的信息
    /// </summary>
    void RefreshCallerInfo()
    {
        sanguoprotocol.PlayerReturnMsg msg = Singleton<SYSPlayerReturn>.Instance().GetReturnInfo();
        CSVPlayerReturnType.Item returnType = CSVPlayerReturnType.Instance().GetItem(msg.returnType);

        // Runs only when a caller is bound and the config exists; otherwise the caller labels keep
        // whatever text they had.
        if (msg.callerPlayerID > 0 && returnType != null)
        {
            m_kCallerName.text = msg.callerName + ConstString.UI_PLAYRE_RETURN_CALLER;

            m_portrait.SetId(msg.callerShowCard);

            m_kCostRewardDesc.text = ConstString.UI_PLAYER_RETURN_REWARD_DESC;
            // Shows progress within the current recharge step. For example, costMoney 250 with
            // step 100 gives 50/100 and a slider at 0.5, and 300 goes back to 0.
            m_kCostSliderBar.sliderValue = (msg.costMoney % returnType.nRechargeStep) / (returnType.nRechargeStep * 1.0f);
            m_kCostMoney.text = string.Format(ConstString.UI_PLAYER_RETURN_COST_MONEY, msg.costMoney % returnType.nRechargeStep, returnType.nRechargeStep);

            RefreshCallerLoginReward();
        }
    }

    void RefreshMisc()
    {
        sanguoprotocol.PlayerReturnMsg msg = Singleton<SYSPlayerReturn>.Instance().GetReturnInfo();
        
        int leftTime = 0;
        // Seconds left until closeDate, held at zero once the server time reaches it.
        if (Singleton<UT_TimeSystem>.Instance().GetServerTime() < msg.closeDate)
        {
            leftTime = (int)(msg.closeDate - Singleton<UT_TimeSystem>.Instance().GetServerTime());
        }

        m_kReturnLeftTime.text = string.Format(ConstString.UI_PLAYER_RETURN_LEFT_DAYS, Singleton<UT_TimeSystem>.Instance().FormatCountdown(leftTime, true));
        m_kDailyQuestLeftTime.text = ConstString.UI_PLAYER_RETURN_DAILY_REFRESH_TIME;
        // The background is revealed once, after its texture reports loaded, and MakePixelPerfect
        // first sizes it to that texture.
        if (!m_bBgLoaded && m_kBackground.m_bLoaded)
        {
            m_kBackground.MakePixelPerfect();
            m_kBackground.gameObject.SetActive(true);
            m_bBgLoaded = true;
        }
    }

    void Refresh()
    {
        // SelectType runs again so panel visibility follows the latest binding state after the
        // data changes.
        SelectType(m_currentUIType);
        RefreshMisc();

        if (m_currentUIType == EReturnUIType.ERT_CALLER)
        {
            RefreshCallerInfo();
        }
        else
        {
            // true requests the daily quests and false the seven-day quests.
            List<sanguoprotocol.PlayerReturnItem> dailyReturnItems = Singleton<SYSPlayerReturn>.Instance().GetReturnItems(m_currentUIType == EReturnUIType.ERT_DAILY);

            int minCount = Mathf.Min(m_cloneList.Count, dailyReturnItems.Count);
            for (int i = 0; i < minCount; i++)
            {
                m_cloneList[i].SetActive(true);
                m_cloneList[i].SetData(dailyReturnItems[i]);
            }
            for (int i = minCount; i < m_cloneList.Count; i++)
            {
                m_cloneList[i].SetActive(false);
            }
            // 排序
            m_kCloneParent.GetComponent<UIGrid>().repositionNow = true;
        }

        // This needs all three buttons. Tab 0 shows a marker when a daily reward can be claimed,
        // tab 1 when a seven-day reward can, and tab 2 while no caller is bound.
        if (m_kCheckButtons.Length > 0 && m_kCheckButtons.Length > 1 && m_kCheckButtons.Length > 2)
        {
            UIPromptManager.BindPrompt(m_kCheckButtons[0], Singleton<SYSPlayerReturn>.Instance().IsHaveRewardToGet(true));
            UIPromptManager.BindPrompt(m_kCheckButtons[1], Singleton<SYSPlayerReturn>.Instance().IsHaveRewardToGet(false));
            UIPromptManager.BindPrompt(m_kCheckButtons[2], Singleton<SYSPlayerReturn>.Instance().GetCallerID() == 0);
        }
    }

    void OnReturnTypeClick(GameObject go)
    {
        for (int i = 0; i < m_kCheckButtons.Length; i++)
        {
            if (go == m_kCheckButtons[i])
            {
                SelectType((UIPlayerReturn.EReturnUIType)i);
                Refresh();
            }
        }
    }

    void OnSendBind(GameObject go)
    {
        // Empty, non-positive and unparsable input all give the same notice. "abc" throws
        // FormatException and an oversized number throws OverflowException, and both are caught;
        // "0" fails the > 0 test, while "123" is sent.
        if (m_kInputCallerID.text.Length <= 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_PLAYER_RETURN_ERROR_1);
            return;
        }
        try
        {
            int callerID = Convert.ToInt32(m_kInputCallerID.text);
            if (callerID > 0)
            {
                Singleton<SYSPlayerReturn>.Instance().SendBindCaller(callerID);
            }
            else
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_PLAYER_RETURN_ERROR_1);
            }
        }
        catch (System.Exception)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_PLAYER_RETURN_ERROR_1);
        }
    }

    void OnClickClose(GameObject go)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_PLAYER_RETURN);
    }

    void OnClickGetReward(GameObject go)
    {
        UIPlayerReturnItem returnItem = go.GetComponent<UIPlayerReturnItem>();
        if (returnItem != null)
        {
            Debug.LogError(returnItem);
        }
    }
}
