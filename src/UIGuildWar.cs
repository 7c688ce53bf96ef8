/*
 * Drives the guild war battle screen from the shared SYSGuildAndGlobleInterface singleton. Each
 * frame, Update checks for a winner and for a change of stage flag. It shows the win or lose
 * banner, stops the music and triggers the cooldown in the normal view. Subviews in m_kOpenUIgos
 * are opened and closed through the Open coroutine, which talks to them with SendMessage. When an
 * enemy is met, DisplayBattle plays an effect, then shows the target panel and starts two
 * coroutines: a five-second countdown, and an HTTP fetch of the battle abstract that fills in the
 * enemy's level and warriors.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIGuildWar : MonoBehaviour
{
    /// <summary>
    /// Sizes m_kCityName and bounds the loop in SetNamePos, so the two must agree.
    /// </summary>
    public static int m_siCityCount = 12;

    /// <summary>
    /// Entries may be left null; SetNamePos skips them.
    /// </summary>
    public UIGuildWarCityNameItem[] m_kCityName = new UIGuildWarCityNameItem[m_siCityCount];
    /// <summary>
    /// Start overwrites this with the current stage flag, and Update compares against it to detect
    /// a stage change, so the first frame is not taken as a change.
    /// </summary>
    public uint m_iStage = 111u;
    public UIBroadcastEx m_kNotice;
    /// <summary>
    /// Always indexed through EOpenUI, so the inspector order must match the enum order.
    /// </summary>
    public GameObject[] m_kOpenUIgos;  //(0 = info, 1 = rank, 2 = normal, 3 = bird, 4 = detail)
    public GameObject m_kPanelFindTarget;
    public UILabel m_kTargetName;
    public UILabel m_kTargetZhanliLevel;
    public UILabel[] m_kLabWuJiang = new UILabel[5];
    /// <summary>
    /// Created lazily in GetBattleAbs and parented under the matching m_kWujiangItems slot; index i
    /// of m_kLabWuJiang, m_kHeadItems and m_kWujiangItems all describe the same warrior.
    /// </summary>
    private UIPortraitById[] m_kHeadItems = new UIPortraitById[5];
    public GameObject[] m_kWujiangItems = new GameObject[5];
    public UILabel m_kTargetTired;
    public UILabel m_kCountdown;
    public GameObject m_kBtnFinish;
    public GameObject m_kWin;
    public GameObject m_kLose;

    /// <summary>
    /// Set when the target panel appears. UpdateCooldown counts five seconds from it, and
    /// GetBattleAbs stops polling four seconds after it.
    /// </summary>
    private float m_fFightTime = 0f;
    public GameObject m_kNoticeTitle = null;
    public UILabel m_kNoticeTitleText = null;
    /// <summary>
    /// FIFO queue that PopMsg hands out one entry at a time.
    /// </summary>
    private List<string> m_Msgs = new List<string>();
    private List<int> m_lTargetWarriors = new List<int>();

    private GameObject m_kOBJMeetEnemyFX = null;
	private float delta;

    const int ms_nMaxWJCount = 5;
	/// <summary>
	/// Makes the result banner show only once. m_fWinTime records when it appeared, so OnBtnFinish
	/// can ignore early clicks.
	/// </summary>
	private bool m_bPromptWin = false;
	private float m_fWinTime = 0.0f;

    enum EOpenUI
    {
        Info,
        Rank,
        Normal,
        Bird,
        Detail,
    }


    private void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        m_iStage = Singleton<SYSGuildAndGlobleInterface>.Instance().GetStageFlag(EBattleSytem.EVT_None);
        m_kNoticeTitleText.effectStyle = UILabel.Effect.Outline;

        // Gives the broadcast widget a callback from which it pulls queued messages.
        m_kNotice.m_kPopMessage = PopMsg;

        if(null != m_kNoticeTitle)
        {
            m_kNoticeTitle.SetActive(false);
        }

        //音效播放
        if(Singleton<SYSGuildAndGlobleInterface>.Instance().GetStageFlag(EBattleSytem.EVT_None)==1)
        {
            AudioPlayer.Instance().PlayExternal(AUDIO_TYPE.AT_Guild, "GuildWar/GuildWar_prepare", true);
        }
        else
        {
            AudioPlayer.Instance().PlayExternal(AUDIO_TYPE.AT_Guild, "GuildWar/GuildWar_fight", true);
        }
        UIEventListener.Get(m_kBtnFinish).onClick += OnBtnFinish;
        m_kWin.SetActive(false);
        m_kLose.SetActive(false);

        // The encounter effect is loaded once and kept hidden until an enemy is met;
        // ShowDisplayBattle reloads it if it is gone, and OnDestroy destroys it.
        if (m_kOBJMeetEnemyFX == null)
        {
            m_kOBJMeetEnemyFX = ResourceMgr.LoadUIResources("Effect/Ghz/Fx_yudi_001");
            m_kOBJMeetEnemyFX.SetActive(false);
        }
    }

	void Update()
    {
		// A nonzero winner ID means the war is decided. The return skips the stage check and title
		// notices only for this frame; later frames take the else branch because m_bPromptWin is
		// now set.
		if (!m_bPromptWin && Singleton<SYSGuildAndGlobleInterface>.Instance().GetIDWin() != 0)
        {
            m_fWinTime = Time.time;
			m_bPromptWin = true;
			m_kBtnFinish.SetActive (true);

            // Participants win when their own team ID matches the winner; viewers who did not join
            // see the win banner when the red side's ID is the winner.
            if (Singleton<SYSGuildAndGlobleInterface>.Instance().GetJoin())
            {
                if (Singleton<SYSGuildAndGlobleInterface>.Instance().GetMyTeamID() == Singleton<SYSGuildAndGlobleInterface>.Instance().GetIDWin())
                {
                    m_kWin.SetActive(true);
                    AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "GuildWar/Win", false);
                }
                else
                {
                    m_kLose.SetActive(true);
                    AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "GuildWar/Lose", false);
                }
            }
            else
            {
                if (Singleton<SYSGuildAndGlobleInterface>.Instance().GetIDRed() == Singleton<SYSGuildAndGlobleInterface>.Instance().GetIDWin())
                {
                    m_kWin.SetActive(true);
                    AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "GuildWar/Win", false);
                }
                else
                {
                    m_kLose.SetActive(true);
                    AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "GuildWar/Lose", false);
                }
            }
            return;
        }
        else
        {
            if(m_iStage!=Singleton<SYSGuildAndGlobleInterface>.Instance().GetStageFlag(EBattleSytem.EVT_None))
            {
                // Only a change from stage 1 to stage 2 stops the guild music and starts the
                // cooldown; any other change just updates m_iStage.
                if (m_iStage == 1 && Singleton<SYSGuildAndGlobleInterface>.Instance().GetStageFlag(EBattleSytem.EVT_None) == 2)
                {
                    AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_Guild);
                    ShowCoolDown(5);
                }
                    
                m_iStage = Singleton<SYSGuildAndGlobleInterface>.Instance().GetStageFlag(EBattleSytem.EVT_None);
            }
        }
        _UpdateTitleNotice();
    }

    private void OnBtnFinish(GameObject go)
    {
        // Clicks within 1.5 s after the result appeared are ignored. For example, with a result at
        // t=100, a click at 101 does nothing and one at 101.6 closes the screen. Before any
        // result, m_fWinTime is 0 and clicks go through.
        if (m_fWinTime > 0.0f && Time.time - m_fWinTime < 1.5f)
        {
            return;
        }
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Guild_War_Battle);
        Singleton<SYSGuildAndGlobleInterface>.Instance().m_eCurrentView = EViewType.EVT_None;

        // Guild battles return to the guild scene; otherwise the scene recorded as the last one is
        // reloaded.
        if (Singleton<SYSGuildAndGlobleInterface>.Instance().isInGuildBattle)
        {
            Singleton<SYSGuild>.Instance().EnterGuildScene(true);
        }
        else
        {
            Game.Instance().LoadScene(SYSInfoSystem.Instance().GetLastScene(), false, false);
        }
    }

    void OnDestroy()
    {
        AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_Guild);
        if (null != m_kOBJMeetEnemyFX)
        {
            GameObject.DestroyObject(m_kOBJMeetEnemyFX);
        }
        m_kOBJMeetEnemyFX = null;

    }

    /// <summary>
    /// Returns an empty string when the queue is empty.
    /// </summary>
    private string PopMsg()
    {
        if (m_Msgs.Count > 0)
        {
            string text = m_Msgs[0];
            m_Msgs.RemoveAt(0);
            return text;
        }
        return string.Empty;
    }

    /// <summary>
    /// In stage 1, this does nothing while the move flag is set. It shows the deploy-start notice
    /// once until m_bStageDeploy turns true, and after that the game-begin notice once, each for 7
    /// s. In other stages, it fetches a general notice only while the Normal or Bird view is open
    /// and no general notice is up; an empty string means there is nothing to show.
    /// </summary>
    void _UpdateTitleNotice()
    {
        if(Singleton<SYSGuildAndGlobleInterface>.Instance().GetStageFlag(EBattleSytem.EVT_None) == 1)
        {
            if(Singleton<SYSGuildAndGlobleInterface>.Instance().GetMoveFlag())
            {
                return;
            }
            if (!Singleton<SYSGuildAndGlobleInterface>.Instance().m_bStageDeploy)
            {
                if (!_bDeployStart)
                {
                    StartCoroutine(ShowTitleNotice(ConstString.UI_GuildWar_Deploy_Start, 7f));
                    _bDeployStart = true;
                }  
                return;
            }
            if (!_bDeploy)
            {
                StartCoroutine(ShowTitleNotice(ConstString.UI_GuildWar_Game_Begin_Time, 7f));
                _bDeploy = true;
            }
            return;
        }
        // Hides the title once 5 s have passed since the last general notice started, and clears
        // the flag so the next one can be fetched.
        if(m_kNoticeTitle.gameObject.activeSelf && Time.time - _fShowTitleNoticeTime>5f)
        {
            m_kNoticeTitle.SetActive(false);
            _bShowTitleNotice =false;
        }
        if(!m_kOpenUIgos[(int)EOpenUI.Normal].activeSelf && !m_kOpenUIgos[(int)EOpenUI.Bird].activeSelf)
        {
            return;
        }

        if (_bShowTitleNotice)
        {
            return;
        }
        string strNotice = Singleton<SYSGuildAndGlobleInterface>.Instance().GetTitleNotice();
        if(strNotice == string.Empty)
        {
            return;
        }
        _fShowTitleNoticeTime = Time.time;
        StartCoroutine(ShowTitleNotice(strNotice));
        _bShowTitleNotice = true;
    }
    /// <summary>
    /// _bDeploy and _bDeployStart are never reset here, so each deploy notice appears at most once
    /// per instance.
    /// </summary>
    private bool _bShowTitleNotice = false;
    private bool _bDeploy = false;
    private bool _bDeployStart = false;
    private float _fShowTitleNoticeTime = 0f;
    /// <summary>
    /// Sets the text, shows the title, plays the notice sound, then hides it after fLastTime
    /// seconds (4 by default) and clears _bShowTitleNotice.
    /// </summary>
    IEnumerator ShowTitleNotice(string strNotice,float fLastTime=4f)
    {
        m_kNoticeTitleText.text = strNotice;
        m_kNoticeTitle.SetActive (true);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once,"GuildWar/GuildWar_notice",false);
        yield return new WaitForSeconds (fLastTime);

        m_kNoticeTitle.SetActive (false);
        _bShowTitleNotice = false;
    }

    /// <summary>
    /// Opening activates the view and sends OnOpen. Closing sends OnClose, then waits 0.3 s before
    /// deactivating, which leaves the view time to react. The notice widget follows the open state,
    /// and on close only after the wait.
    /// </summary>
    IEnumerator Open(int id, bool open)
    {
        if (open)
        {
            m_kOpenUIgos[id].SetActive(true);
            m_kOpenUIgos[id].SendMessage("OnOpen");
            yield return null;
        }
        else
        {
            m_kOpenUIgos[id].SendMessage("OnClose");
            yield return new WaitForSeconds(0.3f);
            m_kOpenUIgos[id].SetActive(false);
        }
        m_kNotice.gameObject.SetActive(open);
    }

    /// <summary>
    /// If another view is current, this marks Normal as current and delays the cooldown by 2 s
    /// through _showCoolDown; otherwise it shows it at once.
    /// </summary>
    void ShowCoolDown(int iSec)
    {
        if (Singleton<SYSGuildAndGlobleInterface>.Instance().m_eCurrentView != EViewType.EVT_Normal)
        {
            Singleton<SYSGuildAndGlobleInterface>.Instance().m_eCurrentView = EViewType.EVT_Normal;
            StartCoroutine(_showCoolDown());
            return;
        }
        m_kOpenUIgos[(int)EOpenUI.Normal].SetActive(true);
        m_kOpenUIgos[(int)EOpenUI.Normal].SendMessage("ShowCoolDown");
    }

    IEnumerator _showCoolDown()
    {
        yield return new WaitForSeconds(2f);
        m_kOpenUIgos[(int)EOpenUI.Normal].SetActive(true);
        m_kOpenUIgos[(int)EOpenUI.Normal].SendMessage("ShowCoolDown");
    }

    public void ShowNormalView(bool bShow)
    {
        StartCoroutine(Open((int)EOpenUI.Normal, bShow));
    }

    public void ShowGlobalView(bool bShow)
    {
        StartCoroutine(Open((int)EOpenUI.Bird, bShow));
    }

    public void ShowRankView(bool bShow)
    {
        StartCoroutine(Open((int)EOpenUI.Rank, bShow));
    }

    public void ShowInfoView(bool bShow)
    {
        StartCoroutine(Open((int)EOpenUI.Info, bShow));
    }
    public void ShowDetailView(bool bShow)
    {
        StartCoroutine(Open((int)EOpenUI.Detail, bShow));
    }

    public bool IsRankViewShow()
    {
        return m_kOpenUIgos[(int)EOpenUI.Rank].activeSelf;
    }
    public bool IsInfoViewShow()
    {
        return m_kOpenUIgos[(int)EOpenUI.Info].activeSelf;
    }
    /// <summary>
    /// Forwards the call to the UIGuildWarNormal component on the Normal view; path may be left
    /// null.
    /// </summary>
    public void ShowActionButton(bool bShow,int iCityID,List<uint> path=null)
    {
        m_kOpenUIgos[(int)EOpenUI.Normal].GetComponent<UIGuildWarNormal>().ShowActionButton(bShow, iCityID,path);
    }

    /// <summary>
    /// Each non-null city label is repositioned for the normal or global layout first, then shown
    /// or hidden.
    /// </summary>
    public void SetNamePos(bool bShow, bool bNormal = true)
    {
        for (int i = 0; i < m_siCityCount; ++i)
        {
            if (m_kCityName[i] != null)
            {
                m_kCityName[i].SetData(bNormal);
                m_kCityName[i].gameObject.SetActive(bShow);
            }
        }
    }


    public void DisplayBattle(string battleid,string targetname,int tired)
    {
        StartCoroutine(ShowDisplayBattle(battleid, targetname, tired));
    }

    /// <summary>
    /// Pushes the effect to z = -5 and waits 2 s. It then shows the target panel with the bonus
    /// reward and the target name, and marks the interface as fighting this target. The reward line
    /// uses one format string in guild battles and another elsewhere, and is hidden when the reward
    /// is 0.
    /// </summary>
    IEnumerator ShowDisplayBattle(string battleid, string targetname, int tired)
    {
        if (m_kOBJMeetEnemyFX == null)
        {
            m_kOBJMeetEnemyFX = ResourceMgr.LoadUIResources("Effect/Ghz/Fx_yudi_001");
        }
        if (null != m_kOBJMeetEnemyFX)
        {
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "GuildWar/Meet", false);
            m_kOBJMeetEnemyFX.SetActive(true);
            Vector3 Pos = m_kOBJMeetEnemyFX.transform.localPosition;
            Pos.z = -5f;
            m_kOBJMeetEnemyFX.transform.localPosition = Pos;
        }
        yield return new WaitForSeconds(2f);

        m_kPanelFindTarget.SetActive(true);
        m_kOBJMeetEnemyFX.SetActive(false);
        int reward = Singleton<SYSGuildAndGlobleInterface>.Instance().GetExtraReward(tired);
        if (Singleton<SYSGuildAndGlobleInterface>.Instance().isInGuildBattle)
        {
            m_kTargetTired.text = ConstString.UI_GuildRewardExtra + UT_UIHelper.AddColor(string.Format(ConstString.UI_GuildRewardGongxian, reward), "[FFA17C]");
        }
        else
        {
            m_kTargetTired.text = ConstString.UI_GuildRewardExtra + UT_UIHelper.AddColor(string.Format(ConstString.UI_GuildRewardRongyu, reward), "[FFA17C]");
        }
        m_kTargetTired.gameObject.SetActive(reward != 0);
        m_kTargetName.text = UT_UIHelper.AddColor(targetname, "[ADF9D4]");

        // Must be set before the two coroutines start, since both time themselves from it.
        m_fFightTime = Time.time;

        Singleton<SYSGuildAndGlobleInterface>.Instance().m_bFighting = true;
        Singleton<SYSGuildAndGlobleInterface>.Instance().m_sDefeatEnemy = targetname;

        StartCoroutine(GetBattleAbs(battleid));
        StartCoroutine(UpdateCooldown());
        yield return null;
    }

    IEnumerator UpdateCooldown()
    {
        // Shows whole seconds left, truncated: 1.7 s after the start it shows (int)3.3 = 3.
        while (Time.time - m_fFightTime < 5f)
        {
            m_kCountdown.text = string.Format(ConstString.UI_ConquereTime, (int)(m_fFightTime + 5 - Time.time));
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator GetBattleAbs(string battleid)
    {
        // Makes sure all five portraits exist and hides every slot, so warriors from an earlier
        // encounter are not left on screen.
        for (var i = 0; i < ms_nMaxWJCount; i++)
        {
            if (m_kHeadItems[i] == null)
            {
                m_kHeadItems[i] = UICardFactory.GetUIPortraitById();
                m_kHeadItems[i].gameObject.SetActive(true);
                UIManager.AddChild(m_kWujiangItems[i], m_kHeadItems[i].gameObject);
            }
            m_kWujiangItems[i].SetActive(false);
        }

        WWWForm form = new WWWForm();

        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETBRECORDABS));
        form.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Battleid), battleid);

        WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.BattleRecordUrl, form);

        // Waits for the request; the loop after it also polls every 0.15 s while the request is
        // unfinished and less than 4 s have passed since m_fFightTime.
        yield return www;

        while (!www.isDone && Time.time - m_fFightTime < 4)
        {
            yield return new WaitForSeconds(0.15f);
        }

        // A request that is unfinished, has an error or returns an empty body hides the target
        // panel.
        if (www.isDone && www.error == null && www.text != string.Empty)
        {
            m_lTargetWarriors.Clear();

            Hashtable table = MiniJSON.jsonDecode(www.text) as Hashtable;
            int apid = System.Convert.ToInt32(table["apid"]);
            int dpid = System.Convert.ToInt32(table["dpid"]);
            int enemypid=0;
            string zhanlikey;
            string csvkey;
            // If the local player is the attacker, the enemy is the defender and the d-prefixed
            // keys are read; for example, player ID == apid selects "dzhanli", "dcsvid" and enemy
            // dpid. Otherwise the a-prefixed keys are used.
            if (PlayerData.Instance().GetPlayerID() == apid)
            {
                zhanlikey = "dzhanli";
                csvkey = "dcsvid";
                enemypid = dpid;
            }
            else
            {
                zhanlikey = "azhanli";
                csvkey = "acsvid";
                enemypid = apid;
            }
            string strLevel = string.Empty;
            int zhanli = System.Convert.ToInt32(table[zhanlikey]);
            
            // Locally held warrior data for the enemy, when present, replaces the zhanli value
            // from the server.
            T_BattleWarriorData wd= Singleton<SYSGuildAndGlobleInterface>.Instance().GetWarriorData(enemypid);
            if(wd!=null)
            {
                zhanli = wd.m_iFighting;
            }

            // The value is mapped to a level and its title looked up; a missing row leaves the
            // title empty.
            CSVZhanliLevel.Item zhanliCsv = CSVZhanliLevel.Instance().GetItem(SYSInfoSystem.Instance().GetZhanliLevel(zhanli));
            if (zhanliCsv != null)
            {
                strLevel = zhanliCsv.strTitle;
            }
            m_kTargetZhanliLevel.text = ConstString.UI_Arena_Adv_BattalLevel_Title + UT_UIHelper.AddColor(strLevel, "[FEDC6F]"); 
            string csvids = (string)table[csvkey];
            // The IDs arrive space-separated: "101 102 103" trimmed and split yields three
            // entries, which fill slots 0 to 2 in order.
            foreach (string id in csvids.Trim().Split(' '))
            {
                m_lTargetWarriors.Add(System.Convert.ToInt32(id));
            }

            for (var i = 0; i < m_lTargetWarriors.Count; i++)
            {
                m_kWujiangItems[i].SetActive(true);
                m_kHeadItems[i].SetId(m_lTargetWarriors[i]);
                m_kLabWuJiang[i].text = CSVUtility.GetWarriorName(m_lTargetWarriors[i]);
            }
        }
        else
        {
            m_kPanelFindTarget.SetActive(false);
        }
    }

    /// <summary>
    /// True resumes the guild music channel; false stops it.
    /// </summary>
    void OnChangeBGM(bool flag)
    {
        if (flag)
        {
            AudioPlayer.Instance().Resume(AUDIO_TYPE.AT_Guild);
        }
        else
        {
            AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_Guild);
        }
    }
}
