/*
 * Drives a scrolling activity screen built on the shared activity object fetched in Start, which
 * every other method reads from and reports back to through flags it clears. Each frame Update
 * re-lays out the two swipeable rank titles, shows the over panel once total strength reaches
 * zero, scrolls the notice ticker, and then either runs the enemy-matching sequence (while a
 * battle level is set) or redraws the screen when the activity's dirty flag changes. Matching
 * plays two coroutines, a cycling head picture and a flickering random strength number, which both
 * stop on a shared flag that RefreshMate raises after three seconds; three seconds later it opens
 * the formation screen. Coroutines also handle the rest countdown and server polling and a
 * one-shot fatigue gain message, and OnDisable resets the matching and rest state so the next
 * enable starts fresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIYellowBattle : MonoBehaviour
{
    private const int Max_RankPlayers = 10;
    private const int BasePercent = 25;
    private const int FullStrength = 100;
    private const int NPC_Show_Count = 3;
    private const int EnemyHeadCount = 7;
    private const float m_fMateShowTime = 3.0f;
    private const float Speed = 3;

    private const string m_strAudioBackground = "Audio/Activity/YellowBattle/bg";
    private const string m_strAudioMatching = "Audio/Activity/YellowBattle/match";
    private const string m_strAudioWeakEnemy = "Audio/Activity/YellowBattle/weak";
    private const string m_strAudioStrongEnemy = "Audio/Activity/YellowBattle/strong";

    public GameObject m_kPanelMate;
    public GameObject m_kPanelNotice;
    public GameObject m_kPanelMessageBox;
    public GameObject m_kPanelRoot;
    public GameObject m_kPanelOver;
    public CP_LabelFiller[] m_arrRankFiller;
    public UILabel[] m_arrLabRankKillNum = new UILabel[Max_RankPlayers];
    public UILabel[] m_arrLabRankNames = new UILabel[Max_RankPlayers];
    public UILabel m_kPromptInfo;
    public UILabel m_kLabPlayerKillNum;
    public UILabel m_kLabZhanliPercent;
    public GameObject m_kBtnRecover;
    public UISlider m_kSliderStrength;
    public UILabel m_kLabStrengthPercent;
    public GameObject m_kSprResting;
    public UILabel m_kLabelGain;
    public GameObject m_kRestTime;
    public UILabel m_kLabelMinute;
    public UILabel m_kLabelSecond;
    private int m_nLeftRestTime;

    public UIGrid m_kTitleGrid;
    public SpringPanel m_kSp;
    public Vector3 LableSmallSize;
    public Color LableSmallColor;
    public Vector3 LableNormalSize;
    public Color LableNormalColor;
    /// <summary>
    /// Local positions for the left, centre and right title slots; RefreshTitle blends a label
    /// between a side slot and the centre.
    /// </summary>
    private Vector3[] m_kTitlePos = new Vector3[3];
    public float m_fTitleNormalYPos;
    public float m_fTitleSmallYPos;
    /// <summary>
    /// -1 matches neither title key, so the first title that reaches the centre always triggers a
    /// load.
    /// </summary>
    int m_curRankType = -1;                           //当前排行榜显示类型
    Dictionary<int, UILabel> m_kTitles = new Dictionary<int, UILabel>();
    /// <summary>
    /// Set while _showRestAnimation polls the server after a countdown, so a second run of that
    /// coroutine does not start another countdown.
    /// </summary>
    bool m_bSending = false;

    public UITexture[] m_kSpriteNPC;
    public GameObject[] m_kBtnNpc = new GameObject[NPC_Show_Count];
    public GameObject m_kNPCSpeech;
    public UITexture m_kSpriteNPCSpeech;
    public UILabel m_kLabNpcName;
    public UILabel m_kLabNpcWordsLine;
    string[] m_arrSpriteSpeechName = new string[NPC_Show_Count]{"npc1012", "npc1002", "npc1013"};

    public UILabel m_kLabLeftZhanli;
    public UILabel m_kLabEnemyName;
    public UILabel m_kLabEnemyZhanli;
    public UITexture m_kTexEnemyRole;
    public UITexture m_kEnemyNPCHead;
    private int[] m_nSmallHead = new int[EnemyHeadCount]{2031, 2015,
        2016, 28, 2029, 2003,
        2018};
    private string[] m_arrBigNpc = new string[EnemyHeadCount] {"npc1013", "npc1002", "npc1012", 
                                "npc4", "npc1025", "npc1015", "npc1022"};

    public UIPanel m_kClipPanel;
    public UILabel m_kText;
    /// <summary>
    /// Starts at -1 so the first comparison in Update differs from the activity's flag and forces
    /// one full refresh.
    /// </summary>
    int m_nDirtyFlag = -1;

    public GameObject m_kFxRest;
    public GameObject m_kFxGainFatigue;
    public GameObject m_kFxMatch;
    public GameObject m_kFxEncourage;

    public GameObject m_kBtnHelp;

    bool m_bEnterMate = false;
    bool m_bRandShowOver = false;
    /// <summary>
    /// Seconds since matching began; RefreshMate compares it with one and two multiples of
    /// m_fMateShowTime.
    /// </summary>
    float m_fMateDeltaTime = 0;

    private int m_nActivityID = 0;
    private long m_nActivityZhanli = 0;

    SYSActivityYellowBattle m_kSYSActivityYellowBattle = null;

    private void Awake()
    {
        m_kTitlePos[0] = new Vector3(-30, -10, -1);
        m_kTitlePos[1] = new Vector3(0, 0, -1);
        m_kTitlePos[2] = new Vector3(30, -10, -1);

        // Labels under the child named Button_Item1 get key 0 and all others key 1; Dictionary.Add
        // throws on a repeated key, so the grid is expected to hold exactly one label of each
        // kind. The click handler goes on the label's parent, which OnNameClick matches against.
        UILabel[] arrTitles = m_kTitleGrid.GetComponentsInChildren<UILabel>();
        foreach (UILabel kLabel in arrTitles)
        {
            if (kLabel.transform.parent.name == "Button_Item1")
            {
                m_kTitles.Add(0, kLabel);
            }
            else
            {
                m_kTitles.Add(1, kLabel);
            }
            UIEventListener.Get(kLabel.transform.parent.gameObject).onClick += OnNameClick;
        }
    }

    // Use this for initialization
    void Start()
    {
        // If the current activity is missing or is not of the YB type, the method returns before
        // fetching the activity object, so Update does nothing and no button handlers are
        // registered.
        m_nActivityID = Singleton<SYSActivitySystem>.Instance().GetCurrentActivityID();
        CSVActivity.Item csvActivity = CSVActivity.Instance().GetItem(m_nActivityID);
        if (csvActivity == null || (EActivityType)csvActivity.nType != EActivityType.YB)
            return;

        m_kSYSActivityYellowBattle = (SYSActivityYellowBattle)Singleton<SYSActivitySystem>.Instance().GetAcivity(m_nActivityID);
        m_kSYSActivityYellowBattle.SetUIOpen(true);
        m_kSYSActivityYellowBattle.SetInYellowBattle(true);

        m_kNPCSpeech.SetActive(false);
        for (int i = 0; i < NPC_Show_Count; i++)
        {
            m_kSpriteNPC[i].gameObject.SetActive(false);
        }

        // The counter steps by two each pass, so only the labels at indices 0, 2, 4, 6 and 8 are
        // blanked here.
        for (int i = 0; i < Max_RankPlayers; i++ , i++)
        {
            m_arrLabRankKillNum[i].text = string.Empty;
            m_arrLabRankNames[i].text = string.Empty;
        }

        m_kLabPlayerKillNum.text = string.Empty;
        m_kLabZhanliPercent.text = string.Empty;
        m_kLabStrengthPercent.text = string.Empty;
        m_kLabEnemyZhanli.text = string.Empty;
        m_kLabEnemyName.text = string.Empty;
        m_kLabEnemyName.gameObject.SetActive(false);

        Singleton<UIManager>.Instance().AddTitleToPanel(m_kPanelRoot, 0, true);
        m_kPanelMate.SetActive(false);
        m_kPanelMessageBox.SetActive(false);
        m_kTexEnemyRole.gameObject.SetActive(false);

        UIEventListener.Get(m_kBtnNpc[0]).onClick += OnClickNPC1;
        UIEventListener.Get(m_kBtnNpc[1]).onClick += OnClickNPC2;
        UIEventListener.Get(m_kBtnNpc[2]).onClick += OnClickNPC3;
        UIEventListener.Get(m_kBtnRecover).onClick += OnRecover;

        UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
    }

    void OnTitleReturn()
    {
        // Leaving is refused while the matching panel is visible.
        if (m_kPanelMate.activeSelf)
            return;

        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Activity_YellowBattle);
        if (m_kSYSActivityYellowBattle != null)
            m_kSYSActivityYellowBattle.SetInYellowBattle(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Order matters: titles are updated even when strength is exhausted, but the notice,
        // matching and refresh steps are skipped while the over panel is shown.
        if (m_kSYSActivityYellowBattle == null)
            return;

        RefreshTitle();

        if (m_kSYSActivityYellowBattle.GetActivityZhanli() <= 0)
        {
            // RefreshBattle runs once, on the frame the over panel first opens, so the final
            // numbers are drawn behind it.
            if (!m_kPanelOver.activeSelf)
            {
                RefreshBattle();
                m_kPanelOver.SetActive(true);
            }
            return;
        }
        else
        {
            if (m_kPanelOver.activeSelf)
            {
                m_kPanelOver.SetActive(false);
            }
        }

        if (m_kSYSActivityYellowBattle.GetFirstEnter())
        {
            m_kSYSActivityYellowBattle.SetFirstEnter(false);
            m_kFxEncourage.SetActive(true);
        }

        UpdateNotice();

        if (m_kSYSActivityYellowBattle.GetBattleLevel() != 0)
        {
            UpdateMate();
        }
        else
        {
            // Outside matching the screen is redrawn only when the activity's dirty flag changes,
            // not every frame.
            if (m_nDirtyFlag == m_kSYSActivityYellowBattle.GetDrityFlag())
                return;
            m_nDirtyFlag = m_kSYSActivityYellowBattle.GetDrityFlag();
            RefreshBattle();
        }
    }

    /// <summary>
    /// The type argument is unused; both refreshes read m_curRankType directly.
    /// </summary>
    void LoadRankData(int type)
    {
        RefreshPlayerInfo();
        RefreshRankList();
    }

    /// <summary>
    /// For each title the horizontal offset from the grid's parent is turned into a 0..1 weight:
    /// with a cellWidth of 200 and an offset of -50 the weight is 1 - 50/200 = 0.75, so the label
    /// is 75% of the way from small to normal size and from the left slot to the centre slot, and
    /// since 50 is under half a cell it takes the normal colour and becomes the centre. Offsets of
    /// a full cell or more give weight 0.
    /// </summary>
    void RefreshTitle()
    {
        int nCenter = -1;

        foreach (KeyValuePair<int, UILabel> kvp in m_kTitles)
        {
            UILabel kLabel = kvp.Value;
            Vector3 vec = Utility.CalcRelationPostion(m_kTitleGrid.transform.parent, kLabel.transform.parent);
            float offsetPercent = 0.0f;
            if (Mathf.Abs(vec.x) > m_kTitleGrid.cellWidth)
            {
                offsetPercent = 0.0f;
            }
            else
            {
                offsetPercent = 1.0f - Mathf.Abs(vec.x) / m_kTitleGrid.cellWidth;
            }
            Vector3 v = Vector3.Lerp(LableSmallSize, LableNormalSize, offsetPercent);
            Vector3 p;
            if (vec.x < 0)
            {
                p = Vector3.Lerp(m_kTitlePos[0], m_kTitlePos[1], offsetPercent);
            }
            else
            {
                p = Vector3.Lerp(m_kTitlePos[2], m_kTitlePos[1], offsetPercent);
            }
            kLabel.transform.localScale = v;
            kLabel.transform.localPosition = p;
            if (Mathf.Abs(vec.x) < m_kTitleGrid.cellWidth * 0.5f)
            {
                nCenter = kvp.Key;
                kLabel.color = LableNormalColor;
            }
            else
            {
                kLabel.color = LableSmallColor;
            }
        }
        // Only keys 0 and 1 are accepted, and a reload happens only when the centred title
        // changes.
        if (nCenter >= 0 && nCenter < 2 && nCenter != m_curRankType)
        {
            m_curRankType = nCenter;
            LoadRankData(m_curRankType);
        }
    }

    /// <summary>
    /// Scene music is stopped here and resumed in OnDisable; the background track loops. On the
    /// first enable the activity object is still null because Start has not run, so only later
    /// enables reopen the UI flag and restart the rest display.
    /// </summary>
    void OnEnable()
    {
        AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_SCENE_BGM);
        AudioPlayer.Instance().PlayExternal(AUDIO_TYPE.AT_UI_BGM, m_strAudioBackground, true, 1.0f);

        if (m_kSYSActivityYellowBattle != null)
        {
            m_kSYSActivityYellowBattle.SetUIOpen(true);
            StartCoroutine(_showRestAnimation());
        }
    }

    void OnDisable()
    {
        AudioPlayer.Instance().Resume(AUDIO_TYPE.AT_SCENE_BGM);

        if (m_kSYSActivityYellowBattle != null)
            m_kSYSActivityYellowBattle.SetUIOpen(false);

        // Clearing these flags lets the matching sequence start again from EnterMate the next time
        // a battle level is set.
        m_kPanelMate.SetActive(false);
        m_bEnterMate = false;
        m_bRandShowOver = false;
        m_fMateDeltaTime = 0;
        m_nLeftRestTime = 0;
        m_bSending = false;

        m_kLabEnemyName.gameObject.SetActive(false);
        m_kTexEnemyRole.gameObject.SetActive(false);
        m_kFxEncourage.SetActive(false);
        m_kFxGainFatigue.SetActive(false);
        m_kFxMatch.SetActive(false);
        m_kFxRest.SetActive(false);
    }

    void OnDestroy()
    {
        AudioPlayer.Instance().Release(m_strAudioBackground);
        AudioPlayer.Instance().Release(m_strAudioMatching);
        AudioPlayer.Instance().Release(m_strAudioWeakEnemy);
        AudioPlayer.Instance().Release(m_strAudioStrongEnemy);
    }

    /// <summary>
    /// Full redraw of every section; called from Update on a dirty-flag change and when strength
    /// runs out.
    /// </summary>
    void RefreshBattle()
    {
        RefreshZhanli();
        RefreshNPC();
        RefreshRankList();
        RefreshPlayerInfo();
        RefreshNotice();
        RefreshMessageBox();
    }

    void RefreshMessageBox()
    {
        StartCoroutine(_showGainFx());
    }

    /// <summary>
    /// The first frame with a battle level enters matching, and every later frame advances its
    /// timer.
    /// </summary>
    void UpdateMate()
    {
        if (!m_bEnterMate)
            EnterMate();
        else
            RefreshMate();
    }

    void EnterMate()
    {
        if (m_kSYSActivityYellowBattle == null)
            return;

        m_kPanelMate.SetActive(true);
        m_bEnterMate = true;
        // The UI-open flag is cleared on the activity while matching runs; OnEnable sets it again.
        m_kSYSActivityYellowBattle.SetUIOpen(false);
        m_bRandShowOver = false;
        // Both coroutines loop until RefreshMate sets m_bRandShowOver, so the flag is reset just
        // before they start.
        _showHead();
        _showZhanli();
    }

    void LeaveMate()
    {
        m_kTexEnemyRole.gameObject.SetActive(false);
    }

    /// <summary>
    /// Timeline with m_fMateShowTime at 3: from 0 to 3 seconds the random display runs; at 3 the
    /// shared flag stops both coroutines; from 6 seconds on the formation screen is requested with
    /// the battle level.
    /// </summary>
    void RefreshMate()
    {
        m_fMateDeltaTime += Time.deltaTime;

        if (!m_bRandShowOver)
        {
            if (m_fMateDeltaTime < m_fMateShowTime)
                return;
            m_bRandShowOver = true;
            //continue to next step
        }
        else
        {
            //delay some times to jump
            if (m_fMateDeltaTime < 2 * m_fMateShowTime)
                return;

            GameObject go = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BUZHEN, (int)UIBuzhenMain.UIOpenPara.ZhanliOfUnZhanBattle, m_kSYSActivityYellowBattle.GetBattleLevel());
            go.GetComponent<UIBuzhenMain>().SetExitConfirm(true);
        }
    }

    void _showHead()
    {
        StartCoroutine(_showSmallHead());
    }

    void _showZhanli()
    {
        StartCoroutine(_showRandZhanli());
    }

    void _loadSmallHeadTexture(int csvCardID)
    {
        RenderUtility.LoadUITexture(m_kEnemyNPCHead, "UITexture/card_list/scard" + csvCardID,
            RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        // The head texture is forced to a 100 by 100 local scale instead of its pixel size.
        m_kEnemyNPCHead.transform.localScale = new Vector3(100, 100, 1);
    }

    void _loadRoleTexture(string name)
    {
        RenderUtility.LoadUITexture(m_kTexEnemyRole, "npc/icon/" + name,
            RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        m_kTexEnemyRole.MakePixelPerfect();
    }

    IEnumerator _showSmallHead()
    {
        AudioPlayer.Instance().PlayExternal(AUDIO_TYPE.AT_UI_BGM, m_strAudioMatching, true, 1.0f);

        //first rand show
        int i = 0;
        // The index wraps over all seven heads. Indices 0 to 3 are shown only if the matching NPC
        // value (index plus one) is open; a skipped index does not yield, so the loop goes
        // straight to the next one.
        for (; !m_bRandShowOver; i = (i + 1) % m_nSmallHead.Length)
        {
            if (i >= 0 && i <= 3 && !m_kSYSActivityYellowBattle.IsNpcOpen((EActivityYellowBattleNPC)(i + 1)))
                continue;

            _loadSmallHeadTexture(m_nSmallHead[i]);
            yield return new WaitForSeconds(0.3f);
        }

        //end show
        int nZhanliLevel = m_kSYSActivityYellowBattle.GetZhanliLevel();
        int nIndex = 0;
        // A level below 10000 picks a random head from indices 4 to 6, because Random.Range with
        // ints excludes the upper bound. A level of 10000 or more maps directly: 10003 gives index
        // 2.
        if (nZhanliLevel < 10000)     //rand
        {
            int nBegin = 4;
            int nEnd = m_nSmallHead.Length;//7
            nIndex = Random.Range(nBegin, nEnd);
        }
        else     //npc level
            nIndex = nZhanliLevel - 10000 - 1;

        // Anything outside 0..6, such as level 10000 giving -1, falls back to index 4.
        if (nIndex > (m_nSmallHead.Length - 1) || nIndex < 0)
            nIndex = 4;     //first rand enemy

        _loadSmallHeadTexture(m_nSmallHead[nIndex]);
        m_kFxMatch.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        _loadRoleTexture(m_arrBigNpc[nIndex]);
        m_kTexEnemyRole.MakePixelPerfect();

        yield return new WaitForSeconds(0.2f);
        m_kTexEnemyRole.gameObject.SetActive(true);
        string strResultAudio = string.Empty;
        // The closing sound depends on whether the enemy's level is above the player's own level
        // from the info system.
        if (nZhanliLevel > SYSInfoSystem.Instance().GetZhanliLevel())
            strResultAudio = m_strAudioStrongEnemy;
        else
            strResultAudio = m_strAudioWeakEnemy;
        AudioPlayer.Instance().PlayExternal(AUDIO_TYPE.AT_UI_BGM, strResultAudio, false, 1.0f);
    }

    /// <summary>
    /// Until the shared flag is set the label shows a new random value from 5000 to 99999 every
    /// frame; afterwards it shows the level system's strength for the current battle level and
    /// reveals the enemy name.
    /// </summary>
    IEnumerator _showRandZhanli()
    {
        while (!m_bRandShowOver)
        {
            m_kLabEnemyZhanli.text = Random.Range(5000, 100000).ToString();
            yield return new WaitForEndOfFrame();
        }

        int nZhanliLevel = m_kSYSActivityYellowBattle.GetZhanliLevel();
        int nBattleLevel = m_kSYSActivityYellowBattle.GetBattleLevel();

        m_kLabEnemyZhanli.text = Singleton<SYSLevelSystem>.Instance().GetLevelNPCZhanli(nBattleLevel).ToString();

        CSVYellowBattleLevel.Item rItem = CSVYellowBattleLevel.Instance().GetItem(nZhanliLevel);
        // If the level table has no row, the name label is revealed with whatever text it already
        // held.
        if (rItem != null)
        {
            m_kLabEnemyName.text = ConstString.YellowBattleSuffer + rItem.strName;
        }

        m_kLabEnemyName.gameObject.SetActive(true);
    }

    /// <summary>
    /// m_curRankType 0 shows players; any other value, including the initial -1, shows guilds.
    /// </summary>
    void RefreshRankList()
    {
        Dictionary<int, RewardPlayerInfo> dic = null;
        if (m_curRankType == 0)
            dic = m_kSYSActivityYellowBattle.GetRankPlayers();
        else
            dic = m_kSYSActivityYellowBattle.GetRankGuilds();

        if (dic == null)
            return;

        List<string> items = new List<string>();

        int idx = 0;
        // Entries with an empty name are skipped without using a filler, so shown rows stay
        // contiguous; fillers left over are hidden below.
        foreach (var kvp in dic)
        {
            RewardPlayerInfo kPlayer = kvp.Value;
            if (kPlayer.m_sName == string.Empty)
                continue;
            List<string> li = new List<string>();
            li.Add(kvp.Value.m_sName);
            li.Add(kvp.Value.m_nKilledWarriors.ToString());
            m_arrRankFiller[idx].Fill(li);
            m_arrRankFiller[idx].gameObject.SetActive(true);

            ++idx;
        }

        for (; idx < m_arrRankFiller.Length; ++idx)
            m_arrRankFiller[idx].gameObject.SetActive(false);
    }

    /// <summary>
    /// Player view: the displayed percentage is 25 plus fatigue capped at 100, so fatigue 60 shows
    /// 85% and fatigue 150 shows 125%. Guild view shows join count and kills, or a not-joined
    /// prompt when the guild name is empty.
    /// </summary>
    void RefreshPlayerInfo()
    {
        YellowBattlePlayerInfo playerInfo = m_kSYSActivityYellowBattle.GetPlayerInfo();
        if (playerInfo == null)
            return;

        if (m_curRankType == 0)
        {
            int killstate = BasePercent;
            if (playerInfo.m_nFatigue > FullStrength)
                killstate += FullStrength;
            else
                killstate += playerInfo.m_nFatigue;

            m_kPromptInfo.text = ConstString.YellowBattleMilitoryInfo;
            m_kLabZhanliPercent.text = ConstString.YellowBattleKillState + killstate.ToString() + "%";
            m_kLabPlayerKillNum.text = ConstString.YellowBattleTotalKill + playerInfo.m_nKillWarriors.ToString();
        }
        else
        {
            RewardGuildInfo kGuildInfo = m_kSYSActivityYellowBattle.GetGuildInfo();
            if (kGuildInfo != null && kGuildInfo.m_sName != string.Empty)
            {
                m_kPromptInfo.text = ConstString.OurGuildInfo;
                m_kLabZhanliPercent.text = ConstString.JoinCount + ConstString.Colon + kGuildInfo.m_nJoinCount;
                m_kLabPlayerKillNum.text = ConstString.YellowBattleTotalKill + kGuildInfo.m_nKilledWarriors;
            }
            else
            {
                m_kPromptInfo.text = ConstString.UI_Guild_NotJoin;
                m_kLabZhanliPercent.text = string.Empty;
                m_kLabPlayerKillNum.text = string.Empty;
            }
        }

        m_kLabStrengthPercent.text = playerInfo.m_nFatigue.ToString();
        // The slider maps fatigue 0..100 onto 0..1; the recover button is hidden once fatigue
        // reaches 100.
        m_kSliderStrength.sliderValue = playerInfo.m_nFatigue / 100.0f;

        if (m_kSYSActivityYellowBattle.GetPlayerInfo().m_nFatigue >= FullStrength)
        {
            m_kBtnRecover.SetActive(false);
        }
        else
        {
            m_kBtnRecover.SetActive(true);
        }

        StartCoroutine(_showRestAnimation());
    }

    /// <summary>
    /// Shows the rest effect once per activity request, then while resting counts down from the
    /// player's remaining rest seconds, updating the labels each second. At zero it asks the server
    /// for fresh player data every second until the reported rest time is 0.
    /// </summary>
    IEnumerator _showRestAnimation()
    {
        if (m_kSYSActivityYellowBattle == null)
            yield break;

        //rest
        if (m_kSYSActivityYellowBattle.GetShowRest())
        {
            m_kFxRest.SetActive(true);
            m_kSYSActivityYellowBattle.ResetShowRest();
        }

        if (m_kFxRest.activeSelf)
            yield return new WaitForSeconds(0.3f);

        if (m_kSYSActivityYellowBattle.IsResting())
        {
            if (!m_kSprResting.activeSelf)
            {
                m_kSprResting.SetActive(true);
            }

            m_kRestTime.SetActive(true);

            // A countdown is only started when none is running and no poll is in progress, so
            // repeated calls from RefreshPlayerInfo and OnEnable do not stack timers.
            if (m_nLeftRestTime == 0 && !m_bSending)
            {
                m_nLeftRestTime = m_kSYSActivityYellowBattle.GetPlayerInfo().m_nLeftRestTime;

                while (m_nLeftRestTime > 0)
                {
                    int nMin = m_nLeftRestTime / 60;
                    int nSec = m_nLeftRestTime % 60;

                    // Values under 10 get a leading zero: 125 seconds shows as 02 and 05.
                    m_kLabelMinute.text = (nMin < Max_RankPlayers) ? "0" + nMin.ToString() : nMin.ToString();
                    m_kLabelSecond.text = (nSec < Max_RankPlayers) ? "0" + nSec.ToString() : nSec.ToString();
                    yield return new WaitForSeconds(1);
                    m_nLeftRestTime--;
                }

                //wait server
                do
                {
                    m_kSYSActivityYellowBattle.SendUpdatePlayerDataReq();
                    m_bSending = true;
                    yield return new WaitForSeconds(1);
                    m_nLeftRestTime = m_kSYSActivityYellowBattle.GetPlayerInfo().m_nLeftRestTime;
                } while (m_nLeftRestTime != 0);

                m_bSending = false;
            }
        }
        else
        {
            m_kSprResting.SetActive(false);
            if (m_kRestTime.activeSelf)
                m_kRestTime.SetActive(false);
        }
    }

    /// <summary>
    /// The fatigue gain is read and then reset on the activity, so each gain opens the message box
    /// only once; a gain of 0 leaves the box as it is.
    /// </summary>
    IEnumerator _showGainFx()
    {
        if (m_kSYSActivityYellowBattle == null)
            yield break;

        //fatigue
        int nGainFatigue = m_kSYSActivityYellowBattle.GetGainFatigue();
        if (nGainFatigue == 0)
            yield break;

        m_kSYSActivityYellowBattle.ResettGainFatigue();

        m_kPanelMessageBox.SetActive(true);
        string strGain = string.Format(ConstString.FatigueGain, nGainFatigue);
        m_kLabelGain.text = strGain;
    }

    void RefreshZhanli()
    {
        m_nActivityZhanli = m_kSYSActivityYellowBattle.GetActivityZhanli();
        m_kLabLeftZhanli.text = ConstString.YellowBattleTotalZhanli + m_nActivityZhanli.ToString();
    }

    /// <summary>
    /// Walks the NPC enum from the first named value up to the Max value, using value minus one as
    /// the array index. An open NPC's sprite is shown here and never hidden.
    /// </summary>
    void RefreshNPC()
    {
        for (EActivityYellowBattleNPC npc = EActivityYellowBattleNPC.YBNPC_Zhangmancheng; npc < EActivityYellowBattleNPC.YBNPC_Max; ++npc)
        {
            int i = (int)npc - 1;
            if (m_kSYSActivityYellowBattle.IsNpcOpen(npc))
            {                
                m_kSpriteNPC[i].gameObject.SetActive(true);
            }

            // A pending prompt opens the speech bubble with that NPC's texture and table text
            // (with <br> tags removed) and is then marked done on the activity, so it appears
            // once.
            if (m_kSYSActivityYellowBattle.IsNpcPrompt(npc))
            {                
                m_kNPCSpeech.SetActive(true);
                RenderUtility.LoadUITexture(m_kSpriteNPCSpeech, "npc/icon/" + m_arrSpriteSpeechName[i], RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                CSVYellowBattleNPCOpen.Item npcItem = CSVYellowBattleNPCOpen.Instance().GetItem((int)npc);
                if (npcItem != null)
                {
                    m_kLabNpcName.text = npcItem.strName;
                    m_kLabNpcWordsLine.text = npcItem.strDesc.Replace("<br>", string.Empty);
                }
                m_kSYSActivityYellowBattle.SetNpcPromptOver();
            }
        }
    }

    void RefreshNotice()
    {
        UpdateNotice();
    }

    /// <summary>
    /// The title's position in dictionary enumeration order sets the spring target: the second
    /// title moves the grid left by one cellWidth. The click is ignored when that title is already
    /// the current rank type or the object is not a title.
    /// </summary>
    void OnNameClick(GameObject go)
    {
        int idx = 0;
        int idx2 = -1;
        int menuType = -1;
        foreach (KeyValuePair<int, UILabel> kvp in m_kTitles)
        {
            if (kvp.Value.transform.parent.gameObject == go)
            {
                idx2 = idx;
                menuType = kvp.Key;
                break;
            }
            ++idx;
        }

        if (m_curRankType == menuType || menuType == -1)
        {
            return;
        }

        float offsetX = idx2 * m_kTitleGrid.cellWidth;
        m_kSp.target.x = -offsetX;
        m_kSp.enabled = true;
    }

    void OnClickNPC1(GameObject go)
    {
        if (m_kSYSActivityYellowBattle != null)
            m_kSYSActivityYellowBattle.SendJoinReq((int)EActivityYellowBattleNPC.YBNPC_Zhangmancheng);
    }

    void OnClickNPC2(GameObject go)
    {
        if (m_kSYSActivityYellowBattle != null)
            m_kSYSActivityYellowBattle.SendJoinReq((int)EActivityYellowBattleNPC.YBNPC_Shentuqi);
    }

    void OnClickNPC3(GameObject go)
    {
        if (m_kSYSActivityYellowBattle != null)
            m_kSYSActivityYellowBattle.SendJoinReq((int)EActivityYellowBattleNPC.YBNPC_Guyishan);
    }

    //make confirm sure to buy strength
    void OnConfirm()
    {
        if (m_kSYSActivityYellowBattle != null)
            m_kSYSActivityYellowBattle.SendBuyReq();
    }

    void OnCancel()
    {
        
    }

    /// <summary>
    /// No dialog is shown once fatigue is already at least 100; the message is formatted with the
    /// full strength value.
    /// </summary>
    void OnRecover(GameObject go)
    {
        if (m_kSYSActivityYellowBattle.GetPlayerInfo().m_nFatigue >= 100)
            return;

        string strInfo = string.Format(ConstString.FatigueBuy, FullStrength);
        Singleton<UIManager>.Instance().ShowConfirmAskUI(strInfo, OnConfirm, OnCancel);
    }
     
    /// <summary>
    /// 公告栏
    /// </summary>

    void UpdateNotice()
    {
        // Ticker: once the text has scrolled fully off the left edge, the next notice is taken
        // from the activity's queue, placed at the right edge of the clip area and removed from
        // the queue; with an empty queue the label is hidden. Otherwise the text moves left by
        // Speed times frame time times its x scale.
        if (isTextOutOfRange())
        {
            string str = m_kSYSActivityYellowBattle.GetNoticeFront();
            if (str != string.Empty)
            {
                m_kText.text = str;
                Vector3 v = new Vector3(m_kClipPanel.clipRange.z / 2, 0, 0);
                m_kText.transform.localPosition = v;
                m_kSYSActivityYellowBattle.RemoveNoticeFront();
                m_kText.gameObject.SetActive(true);
            }
            else
            {
                m_kText.gameObject.SetActive(false);
            }
        }
        else
        {
            Vector3 v = m_kText.transform.localPosition;
            Vector3 v2 = new Vector3(v.x - Speed * Time.deltaTime * m_kText.transform.localScale.x, 0, 0);
            m_kText.transform.localPosition = v2;
        }
    }

    /// <summary>
    /// With a clip width of 400 (half 200) and a label 300 wide, the text counts as out of range
    /// once its x is below -500.
    /// </summary>
    bool isTextOutOfRange()
    {
        float fLabelPos, fLabelWidth, fPanelWidth;
        Vector3 vLabelPos = m_kText.transform.localPosition;
        fLabelPos = vLabelPos.x;
        fLabelWidth = m_kText.relativeSize.x * m_kText.transform.localScale.x;
        fPanelWidth = m_kClipPanel.clipRange.z / 2;

        //topleft is origin not center
        if (((-fLabelPos) > (fLabelWidth + fPanelWidth)))
            return true;
        return false;
    }

    void OnHelp(GameObject go)
    {
        // Opens the help screen with page 11.
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 11);
    }
}
