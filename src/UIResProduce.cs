/*
 * Drives the resource production screen. It lists the player's production units in city items and
 * shows the production rate with any guild tech bonus, the attack cost, a protection countdown and
 * the task button's state. Start wires the title bar, guide step 6, the button handlers and two
 * message listeners, then runs Init, which reads activity and guild data and calls refreshUI.
 * After that, Update re-runs refreshUI whenever either player-data dirty flag changes, and it
 * ticks the protection countdown and city visibility every frame. The manager, fight, defend and
 * task panels are created on first use under m_kAnchor at z -15 and reused afterwards.
 */
using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using ProtoBuf;

public class UIResProduce : MonoBehaviour
{
    public GameObject m_kAnchor;
    public GameObject m_kBtnHelp;
    public List<UIResProduceUnitItem> m_kCityItems = new List<UIResProduceUnitItem>();
    private UIResProduceManager m_kPanelManager;
    private UIResProduceFight m_kPanelFight;
    private UIResProduceDefend m_kPanelDefend;
    private UIResProduceTask m_kPanelTask;
    public GameObject m_kBtnAttack;
    public GameObject m_kBtnDefend;
    /// <summary>
    /// Last seen dirty flag of the resource data, compared in Update with the player data's current
    /// value.
    /// </summary>
    private int m_nDataDirtyflag;
    public GameObject m_kObjProtect;
    public UILabel m_kLabProtectTime;
    public UILabel m_kLabTechDesc;
    public UILabel m_kLabTechDesc2;
    public UILabel m_kLabProduceSpeed;
    public UILabel m_kLabNeedCardSoul;
    public GameObject m_kObjNeedCardSoul;
    public UITexture m_kTexBg;
    public GameObject m_kBtnTask;
    public UITexture m_kTexBtnTaskBg;
    public GameObject m_kFxTask;
    public GameObject m_kObjCity;

    private SCResourceProduceAsset m_kData;
    private ulong m_uiLastProtectSpan = 0;
    /// <summary>
    /// OnTitleReturn closes the screen only while this is true.
    /// </summary>
    private bool m_bClose = true;
    /// <summary>
    /// Set by refreshUI; it is false while any production unit has a level of 0 or below, and that
    /// blocks the task panel.
    /// </summary>
    private bool m_bTaskOpenFlag = true;

    void Start()
    {
        GameObject kObj = UIManager.GetTitleUI();
        UIManager.AddChild(m_kAnchor, kObj);
        kObj.transform.localPosition = new Vector3(0f, 285.2761f, -5f);

		if (PlayerData.Instance().IsGuideFinish(6) == false)
        {
            Game.Instance().GetGuide().Show(6, this.gameObject);
        }

        UIEventListener.Get(m_kBtnHelp).onClick = OnHelp;
        UIEventListener.Get(m_kBtnAttack).onClick = OnShowAttackUI;
        UIEventListener.Get(m_kBtnDefend).onClick = OnShowDefendUI;
        UIEventListener.Get(m_kBtnTask).onClick = OnShowTaskUI;
        // MN_ResProduceFindTarget opens the fight panel and MN_ResState_Update rebuilds the
        // screen. OnDestroy removes both listeners so a destroyed screen is not called back.
        MessageHelper.AddListener(MessageName.MN_ResProduceFindTarget, RefreshFightUI);
        MessageHelper.AddListener(MessageName.MN_ResState_Update, refreshUI);

        Init();
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_ResProduceFindTarget, RefreshFightUI);
        MessageHelper.RemoveListener(MessageName.MN_ResState_Update, refreshUI);
    }

    /// <summary>
    /// Init multiplies this once by the open activity's plunder factor; since it starts at 1, it
    /// ends up equal to that factor.
    /// </summary>
    float m_fPlunderParam1 = 1f;
    float m_fPlunderParam2 = 2f;

    void Init()
    {
        SYSInfoSystem.Instance().AdjustBackgroundImage(m_kTexBg.gameObject);

        SYSActivityResProduce kActivityResProduce = null;
        // Takes the first open activity of type EST_ResProduce, in the order m_kItems enumerates
        // them; entries with no activity object are skipped.
        foreach (KeyValuePair<int, CSVActivity.Item> kItem in CSVActivity.Instance().m_kItems)
        {
            CSVActivity.Item kCSVItem = kItem.Value;
            SYSAcivityBase acitbase = Singleton<SYSActivitySystem>.Instance().GetAcivity(kCSVItem.id);
            if (acitbase == null)
                continue;
            if (kCSVItem.nType == (int)EActivityType.EST_ResProduce && acitbase.IsOpen())
            {
                kActivityResProduce = Singleton<SYSActivitySystem>.Instance().GetAcivity(kCSVItem.id) as SYSActivityResProduce;
                break;
            }
        }

        if (kActivityResProduce != null)
        {
            m_fPlunderParam1 *= kActivityResProduce.GetActivityPlunderParam();
        }


        int nResTechPersent = 0;
        int nPlunderTechPersent = 0;
        SCGuildBaseInfo guildInfo = Singleton<SYSGuild>.Instance().OnGetGuildBaseInfo();
        // A guild id of 0 means no guild, so both bonuses are 0 and the tech labels are blanked.
        // Otherwise the guild level indexes CSVGuildTech; for example, level 3 with an
        // nResourcePercentCount of 5 shows "Lv 3( + 5%)" after the first tech name.
        if (guildInfo.guild_info.id == 0)
        {
            nResTechPersent = 0;
            nPlunderTechPersent = 0;
            m_kLabTechDesc.text = string.Empty;
            m_kLabTechDesc2.text = string.Empty;
        }
        else
        {
            int level = (int)guildInfo.guild_info.level;
            CSVGuildTech.Item item = CSVGuildTech.Instance().GetItem(level);

            nResTechPersent = item.nResourcePercentCount;
            nPlunderTechPersent = item.nPlunderPercentCount;

            m_kLabTechDesc.text = ConstString.UI_GuildTechName01 + " Lv " + level + "( + " + nResTechPersent + "%)";
            m_kLabTechDesc2.text = ConstString.UI_GuildTechName02 + " Lv " + level + "( - " + nPlunderTechPersent + "%)";
        }

        refreshUI();
    }

    void Update()
    {
        // Refreshes only when either flag differs from its last seen value. m_nBaseDataDirtyflag
        // starts at -1, so its first comparison counts as a change unless the stored flag is also
        // -1.
        if (m_nDataDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Res) || m_nBaseDataDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets) )
        {
            m_nDataDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Res);
            m_nBaseDataDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);
            refreshUI();
        }

        OnUpdateProtectTime();

        UpdateTaskUIState();
    }

    /// <summary>
    /// Closes the screen when m_bClose is true and then sets it back to true, so clearing it
    /// suppresses only a single close.
    /// </summary>
    void OnTitleReturn()
    {
        if (m_bClose == true)
        {
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_RES_PRODUCE);
        }
        m_bClose = true;
    }

    private int m_nBaseDataDirtyflag = -1;

    void refreshUI()
    {
        m_kData = PlayerData.Instance().GetDataObject<SCResourceProduceAsset>(DataTypeIndex.DTI_Res);
        // The rate from GetResProduceRate is multiplied by 60 for display next to
        // UI_RES_PRODUCE_Time.
        int nRes = Singleton<SysResProduce>.Instance().GetResProduceRate(-1, true) * 60;
        // 工会科技加成.
        int nTechPercent = 0;
        SCGuildBaseInfo guildInfo = Singleton<SYSGuild>.Instance().OnGetGuildBaseInfo();
        if (guildInfo.guild_info.id == 0)
        {
            nTechPercent = 0;
        }
        else
        {
            int level = (int)guildInfo.guild_info.level;
            CSVGuildTech.Item item = CSVGuildTech.Instance().GetItem(level);

            nTechPercent = item.nResourcePercentCount;
        }
        // Uses integer maths, so fractions are dropped; for example, a base of 600 with a 15%
        // bonus gives 600 + 9000 / 100 = 690.
        nRes += nRes * nTechPercent / 100;
        m_kLabProduceSpeed.text = nRes.ToString() + ConstString.UI_RES_PRODUCE_Time;

        // Items beyond the number of units in the data are hidden, as are all items when there is
        // no data; the rest get their unit and index.
        for (int i = 0; i < m_kCityItems.Count; ++i)
        {
            if (m_kData == null || i >= m_kData.arrUnit.Count)
            {
                m_kCityItems[i].gameObject.SetActive(false);
                continue;
            }
            m_kCityItems[i].SetData(m_kData.arrUnit[i], i);

        }
        m_kLabNeedCardSoul.text = Singleton<SysResProduce>.Instance().GetFightPayRes().ToString();
        // Half the label's scaled width plus 25 sets how far left of the label the cost icon sits;
        // a relativeSize.x of 3 at scale 20 gives 30 + 25 = 55. The second tech label is then
        // placed 30 further left than the icon.
        float fFontSize = m_kLabNeedCardSoul.relativeSize.x * m_kLabNeedCardSoul.transform.localScale.x/2 + 25f ;
        m_kObjNeedCardSoul.transform.localPosition = new Vector3(m_kLabNeedCardSoul.transform.localPosition.x - fFontSize, m_kLabNeedCardSoul.transform.localPosition.y + 4f, -5f);
        m_kLabTechDesc2.transform.localPosition = new Vector3(m_kObjNeedCardSoul.transform.localPosition.x - 30f, m_kLabTechDesc2.transform.localPosition.y, -9f);

        //--Prompt
        UIPromptManager.BindPrompt(m_kBtnDefend, Singleton<SysResProduce>.Instance().HasDefendNotice());
        //--End

        m_bTaskOpenFlag = true;
        // The task button counts as open only when no unit has a level of 0 or below; with no data
        // it stays open.
        for (int i = 0; i < m_kCityItems.Count; ++i)
        {
            if (m_kData != null && i < m_kData.arrUnit.Count && m_kData.arrUnit[i].iLevel <= 0)
            {
                m_bTaskOpenFlag = false;
                break;
            }
        }
        if (m_bTaskOpenFlag == false)
        {
            m_kFxTask.SetActive(false);
            m_kTexBtnTaskBg.color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
        }
        else
        {
            m_kTexBtnTaskBg.color = new Color(1f, 1f, 1f, 1f);
            List<ResTask> kTaskList = Singleton<SysResProduce>.Instance().GetResTaskByType( ETaskShowType.ETST_Process );
            // When the button is open, the effect shows if fewer than three in-process tasks exist
            // or if the player's task is finished.
            if (kTaskList.Count < 3 || true == Singleton<SysResProduce>.Instance().IsMyTaskFinished())
            {
                m_kFxTask.SetActive(true);
            }
            else
            {
                m_kFxTask.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Creates the manager panel on the first call. nIndex goes to both the creation call and
    /// SetData, so later calls only re-target the existing panel.
    /// </summary>
    public void ShowManageUI(int nIndex)
    {
        if (null == m_kPanelManager)
        {
            GameObject goPanelManager = Singleton<UIManager>.Instance().ShowResProduceMangerUI(nIndex);
            goPanelManager.transform.parent = m_kAnchor.transform;
            goPanelManager.transform.localPosition = new Vector3(0f, 0f, -15f);
            m_kPanelManager = goPanelManager.GetComponent<UIResProduceManager>();
        }
        m_kPanelManager.SetData(nIndex);
    }

    /// <summary>
    /// Hides the manager and defend panels, then shows and fills the fight panel, creating it on
    /// first use.
    /// </summary>
    void RefreshFightUI()
    {
        if (null != m_kPanelManager)
        {
            m_kPanelManager.gameObject.SetActive(false);
        }
        if (null != m_kPanelDefend)
        {
            m_kPanelDefend.gameObject.SetActive(false);
        }

        if (null == m_kPanelFight)
        {
            m_kPanelFight = Singleton<UIManager>.Instance().ShowResProduceFightUI();
            m_kPanelFight.transform.parent = m_kAnchor.transform;
            m_kPanelFight.transform.localPosition = new Vector3(0f, 0f, -15f);
        }
        m_kPanelFight.SetData();
    }


    /// <summary>
    /// Checks the RT_CardSoul balance against the attack cost before asking, and a balance that is
    /// too low only shows a notice. Confirming runs DoAttack, which only sends the find-target
    /// request; the fight panel opens from RefreshFightUI.
    /// </summary>
    void OnShowAttackUI(GameObject go)
    {
        int nFightPayRes = Singleton<SysResProduce>.Instance().GetFightPayRes();
        if (SYSInfoSystem.Instance().GetResourceNum(ERewardType.RT_CardSoul, 0) < nFightPayRes)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UI_ResourceNotEnough, SYSInfoSystem.Instance().GetResourceName(ERewardType.RT_CardSoul)));
            return;
        }

        string strContent = string.Format(ConstString.UT_ResProduce11, Singleton<SysResProduce>.Instance().GetFightPayRes());
        strContent += '\n' + ConstString.UT_ResProduce13;
        GameObject goDialog = Singleton<UIManager>.Instance().ShowConfirmAskUI(strContent);
        // Moves the dialog one unit nearer in z so it draws in front of the screen.
        goDialog.gameObject.transform.localPosition += new Vector3(0f, 0f, -1f);
        goDialog.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += DoAttack;
        goDialog.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
    }

    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    void DoAttack()
    {
        Singleton<SysResProduce>.Instance().OnReqFindTarget();
    }

    /// <summary>
    /// Creates the panel before checking the enemy data, so the panel exists even when the no-enemy
    /// notice is shown. SetData runs only when both the enemy data and its list are present.
    /// </summary>
    void OnShowDefendUI(GameObject go)
    {
        if (null == m_kPanelDefend)
        {
            m_kPanelDefend = Singleton<UIManager>.Instance().ShowResProduceDefendUI();
            m_kPanelDefend.transform.parent = m_kAnchor.transform;
            m_kPanelDefend.transform.localPosition = new Vector3(0f, 0f, -15f);
        }
        EnemyAsset kAssets = PlayerData.Instance().GetDataObject<EnemyAsset>(DataTypeIndex.DTI_Enemy);
        if (kAssets == null || kAssets.arrEnemyItem == null)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UT_ResProduce15);
            return;
        }
        m_kPanelDefend.SetData();
    }

    private void DoPlunder()
    {
    }

    void OnHelp(GameObject go)
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, (int)(EMHelpInfo.EMHI_ResPlunder), -1);
    }

    /// <summary>
    /// A nonzero nProtecting, read from the first int parameter of the current game event, shows
    /// the ProtectedCanNotRevenge notice.
    /// </summary>
    void OnGERevengePlunder()
    {
        GameEvent kEvent = PlayerData.Instance().GetGameEvent();
        int nProtecting = kEvent.intparam[0];
        if (nProtecting == 0)
        {

        }
        else
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.ProtectedCanNotRevenge);
        }
    }

    /// <summary>
    /// Hides the protection display when there is no resource data, when the lost span is not
    /// positive, when the plunder span is smaller than the lost span, or when the lost span exceeds
    /// 28800. Otherwise it shows 28800 minus the lost span; for example, a lost span of 28000
    /// leaves 800.
    /// </summary>
    void OnUpdateProtectTime()
    {
        SCResourceProduceAsset kAsset = PlayerData.Instance().GetDataObject<SCResourceProduceAsset>(DataTypeIndex.DTI_Res);
        if (kAsset == null)
        {
            m_kObjProtect.SetActive(false);
            return;
        }
        int nLostSpan = Singleton<UT_TimeSystem>.Instance().GetServerTimeSpan((ulong)kAsset.lastlosttime);
        int nPlunderSpan = Singleton<UT_TimeSystem>.Instance().GetServerTimeSpan((ulong)kAsset.lastplundertime);
        if (nLostSpan <= 0 || nPlunderSpan < nLostSpan)
        {
            m_kObjProtect.SetActive(false);
            return;
        }
        if (nLostSpan > 28800)
        {
            m_kObjProtect.SetActive(false);
            return;
        }
        ulong uiCurSpan = (ulong)(28800 - nLostSpan);

        // 相同则直接返回.
        if (uiCurSpan == m_uiLastProtectSpan)
        {
            return;
        }
        // Caching the value means the label is reformatted only when the remaining span changes.
        m_uiLastProtectSpan = uiCurSpan;

        // 显示.
        if (m_kObjProtect.activeSelf == false)
        {
            m_kObjProtect.SetActive(true);
        }
        m_kLabProtectTime.text = UT_TimeSystem.GetFormatTime(m_uiLastProtectSpan);
    }

    /// <summary>
    /// Closes the screen and switches the scene music back to cityBG/city01.
    /// </summary>
    void OnReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_RES_PRODUCE);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_SCENE_BGM, "cityBG/city01", true, 1.0f);
    }

    /// <summary>
    /// Refuses with a notice while refreshUI has marked the task button closed; otherwise it
    /// creates the task panel on first use and refreshes it.
    /// </summary>
    void OnShowTaskUI(GameObject kGo)
    {
        if (m_bTaskOpenFlag == false)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_ResProduceNotice03);
            return;
        }
        if (null == m_kPanelTask)
        {
            m_kPanelTask = Singleton<UIManager>.Instance().ShowResProduceTaskUI();
            m_kPanelTask.transform.parent = m_kAnchor.transform;
            m_kPanelTask.transform.localPosition = new Vector3(0f, 0f, -15f);
        }
        m_kPanelTask.SetData();
    }

    /// <summary>
    /// Runs every frame, so the city objects are hidden exactly while the task panel exists and is
    /// active.
    /// </summary>
    void UpdateTaskUIState()
    {
        if ( m_kPanelTask != null && m_kPanelTask.gameObject.activeSelf == true)
        {
            m_kObjCity.SetActive(false);
        }
        else
        {
            m_kObjCity.SetActive(true);
        }
    }
}
