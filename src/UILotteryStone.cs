/*
 * Drives a lottery screen for one activity. A draw request goes through the activity object found
 * by m_nActivityID, and the result comes back as an MN_LotStoneResult message that starts a
 * first-panel or second-panel animation. Update watches the step field: when the playing panel's
 * animation stops, it plays an end effect and starts ShowLotResult, which reveals the collect
 * button. Collecting sends the reward request, logs the result line and returns to the first
 * panel. Ticket count, luck points and the daily draw count come from SYSInfoSystem on each
 * refresh, and the cost shown depends on the harmonized flag, the tickets held and the single or
 * five mode. Start reads the activity's limits through m_nActivityID, so the ID set by
 * SetActivityID has to be in place by then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class UILotteryStone : MonoBehaviour
{
	public GameObject m_kTexBg;
   
    public GameObject m_kFinger;

	public GameObject m_kLotteryMultiBtn;
    public GameObject m_ShowMultiType;
    public UILabel m_kLotMultiLab;
    /// <summary>
    /// Current draw mode. Its integer value is the multiplier for the cost label, the confirm text
    /// and the reward count.
    /// </summary>
    public ELotStoneMultiNum iMulti;

    public UILabel Lab_TicketNum;

    public GameObject m_kBuyTicketBtn;

    /// <summary>
    /// Ticket count mirrored from SYSInfoSystem, re-read every frame in Update and on each
    /// refreshUI.
    /// </summary>
    int m_nTicketNum;

    public UILabel Lab_Consume;

    /// <summary>
    /// Cost of one draw before the multiplier: the activity's ticket cost when harmonized, 1 ticket
    /// when the player holds tickets, otherwise the activity's money cost.
    /// </summary>
    int m_nConsumeNum;


    /// <summary>
    /// Luck points needed for the luck draw. It stays zero until Start reads it from the activity.
    /// </summary>
    private int m_nMaxLuckPoint;

    int m_nLuckPoint;

    public GameObject m_kLuckButton;
    public UISlider m_kLuckPointBar;
    public UILabel m_lLuckPoint;
    public UILabel m_lMAXLuckPoint;

    public GameObject m_kShowResult;
    public GameObject m_kStopResult;

    public UILabel Lab_ShowReward;

    public UILabel Lab_DownReward;

    public GameObject FirstPanel;
    public GameObject kGameObject_Start;
    public GameObject m_First_Animation;
    public GameObject m_First_Anim_OutSide;
    public AnimationClip[] m_kFirstPanelClips = new AnimationClip[10];
    public GameObject m_StopWhenPlay;

    public GameObject SecondPanel;
    public GameObject kGameObject_Start_Second;
    public GameObject m_Second_Animation;
    public GameObject m_Second_Anim_OutSide;
    public AnimationClip[] m_kSecondPanelClips = new AnimationClip[5];

    public GameObject FX_baoz;
    public GameObject FX_Lottery;
    public GameObject FX_Count;
    public GameObject FX_GoldEnd;
    public GameObject FX_SilverEnd;
    public GameObject FX_LuckButton;

    public GameObject m_kAnchor;

    public GameObject Icon_Ticket;
    public GameObject Icon_Money;

    public GameObject Tex_HalfPrice;

    /// <summary>
    /// Progress of a draw. Update acts only in First and Second, and ShowLotResult moves to Result
    /// so the end handling runs once.
    /// </summary>
    private enum Step
    {
        None = 0,
        Start = 1,
        First = 2,
        Second = 3,
        Result = 4,
        End = 5,
    }
	
	public GameObject m_kBtnHelp;

    private Step m_eStep;
    /// <summary>
    /// Request type passed to the activity when sending a draw or reward request.
    /// </summary>
    private ELotStoneMsgType m_eMsgType;
    private bool m_bHarmonized;
    private int m_nActivityID;

    /// <summary>
    /// Per-draw cost the player last went through OnConfirm with. OnReadyToLot asks again only when
    /// the current cost differs from it, so starting at 0 makes the first draw ask whenever the
    /// cost is non-zero.
    /// </summary>
    private int m_nOriConsume;

    private int m_nLotTimes;
    private int m_nMaxLotTime;
    private int m_nHalfPriceCount;

    /// <summary>
    /// Result line in red markup, built when a result arrives and already multiplied. It is
    /// appended to the history label on collect.
    /// </summary>
    private string m_strResult;

    /// <summary>
    /// Seconds since the luck-button effect was last restarted.
    /// </summary>
    private float m_fTmpTime;

    void Awake()
    {
        InitUI();
    }

	// Use this for initialization
	void Start () 
	{
        m_fTmpTime = 0.0f;
        m_eStep = Step.Start;
        m_eMsgType = ELotStoneMsgType.ESMT_None;

        // Without the activity, the screen keeps the defaults from InitUI and Start skips
        // refreshUI.
        SYSActivityLotteryStone kSys = Singleton<SYSActivitySystem>.Instance().GetAcivity(m_nActivityID) as SYSActivityLotteryStone;

        if (kSys == null)
        {
            return;
        }

        m_bHarmonized = kSys.IsHarmonized();

        if (m_bHarmonized)
        {
            m_kBuyTicketBtn.SetActive(true);
        }

        m_nMaxLotTime = kSys.GetMaxLotTime();
        m_nHalfPriceCount = kSys.GetHalfPriceCount();

        m_nMaxLuckPoint = kSys.GetMaxLuckPoint();

        m_lMAXLuckPoint.text = m_nMaxLuckPoint.ToString();

        // Redraws with the values read above. Any earlier SetActivityID call drew while the
        // harmonized flag was false and the maximum luck and half-price counts were still 0.
        refreshUI();
	}

    void OnDestroy()
    {
        // Restores the scene music stopped in InitUI.
        AudioPlayer.Instance().Resume(AUDIO_TYPE.AT_SCENE_BGM);
    }

	// Update is called once per frame
	void Update () 
	{
        UpdateLuckPoint();
        UpdateLuckBtnFx();

        // Polled every frame so the label follows any change in SYSInfoSystem without waiting for
        // refreshUI.
        m_nTicketNum = SYSInfoSystem.Instance().GetLotteryStoneTicket();
        Lab_TicketNum.text = m_nTicketNum.ToString();

        // While a panel clip plays, m_StopWhenPlay stays shown. Once the clip stops, the end
        // effect plays and ShowLotResult sets Step.Result in its first synchronous part, so the
        // next frame does not start it again.
        if (m_eStep == Step.First)
        {
            m_StopWhenPlay.SetActive(true);

            if (IsAnimationFinish(EPanelNum.EPN_One))
            {
                PlayEffect(ELotPanelFX.ELPFX_SilverPoint);
                StartCoroutine(ShowLotResult());
            }
        }
        if (m_eStep == Step.Second)
        {
            m_StopWhenPlay.SetActive(true);

            if (IsAnimationFinish(EPanelNum.EPN_Two))
            {
                PlayEffect(ELotPanelFX.ELPFX_GoldPoint);
                StartCoroutine(ShowLotResult());
            }
        }
	}

    void OnEnable()
    {
        // Results arrive as panel number, clip index, reward name and count. The listener exists
        // only while the object is enabled.
        MessageHelper.AddListener<int, int, string, int>(MessageName.MN_LotStoneResult, new MessageHandler<int, int, string, int>(OnPlayResultAnimation));
    }

    void OnDisable()
    {
        MessageHelper.RemoveListener<int, int, string, int>(MessageName.MN_LotStoneResult, new MessageHandler<int, int, string, int>(OnPlayResultAnimation));
    }

    /// <summary>
    /// Runs from Awake so the title, the background scale and the button handlers exist before
    /// Start or SetActivityID use them.
    /// </summary>
    void InitUI()
    {
        initTitle();
        _AdjustBackgroundImage(m_kTexBg);
        m_nOriConsume = 0;
        m_nLuckPoint = 0;
        // Each opening starts in single mode with no confirmed cost.
        iMulti = ELotStoneMultiNum.ESMN_OneMulti;
        AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_SCENE_BGM);

        UIEventListener.Get(m_kLotteryMultiBtn).onClick += OnChangeMulti;
        UIEventListener.Get(kGameObject_Start).onClick += OnReadyToLot;
        UIEventListener.Get(m_kShowResult).onClick += OnRequestReward;
        UIEventListener.Get(m_kLuckButton).onClick += OnRequestLuckLot;

        UIEventListener.Get(m_kBuyTicketBtn).onClick += OnShowShopUI;

		UIEventListener.Get(m_kBtnHelp).onClick += OnHelp;
    }

    void OnShowShopUI(GameObject go)
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_SHOP, -1);
    }

    /// <summary>
    /// The parameterless overload matches the confirm dialog's event used when tickets run out; the
    /// one above matches the click callback.
    /// </summary>
    void OnShowShopUI()
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_SHOP, -1);
    }

    private void initTitle()
    {
        GameObject kObj = UIManager.GetTitleUI();
        UIManager.AddChild(m_kAnchor, kObj);

        // Fixed local offset of the title inside m_kAnchor.
        kObj.transform.localPosition = new Vector3(0.0f, 285.2761f, -1.0f);
    }

    void OnTitleReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_LOTTERY_STONE);
    }

    /// <summary>
    /// Rebuilds labels and buttons from SYSInfoSystem and the current mode. It runs after each mode
    /// change, draw request, reward collection and ID change.
    /// </summary>
    public void refreshUI()
    {
        m_nLotTimes = SYSInfoSystem.Instance().GetDialyLotteryStoneCount();
        
        m_nTicketNum = SYSInfoSystem.Instance().GetLotteryStoneTicket();

        m_nLuckPoint = SYSInfoSystem.Instance().GetLotLuckPoint();
        m_lLuckPoint.text = m_nLuckPoint.ToString();

        m_kLotteryMultiBtn.SetActive(true);

        // The button text offers the other mode. Five mode also shows m_ShowMultiType; single mode
        // hides it.
        switch (iMulti)
        {
            case ELotStoneMultiNum.ESMN_FiveMulti:
                m_kLotMultiLab.text = ConstString.EnterSingleMode;
                m_ShowMultiType.SetActive(true);
                break;

            case ELotStoneMultiNum.ESMN_OneMulti:
                m_kLotMultiLab.text = ConstString.EnterFiveMode;
                m_ShowMultiType.SetActive(false);
                break;
        }

        // Appears once the points reach the maximum; while m_nMaxLuckPoint is still 0, any point
        // total qualifies.
        m_kLuckButton.SetActive(m_nLuckPoint >= m_nMaxLuckPoint);

        // Half price covers the last m_nHalfPriceCount draws of the day. With a maximum of 10 and
        // 3 half-price draws, the badge shows once the daily count exceeds 7.
        Tex_HalfPrice.SetActive(m_nLotTimes > (m_nMaxLotTime - m_nHalfPriceCount));

        // Harmonized mode pays in tickets, so the money icon and the half-price badge are hidden
        // even if the line above turned the badge on.
        if(m_bHarmonized)
        {
            Tex_HalfPrice.SetActive(false);
            Icon_Money.SetActive(false);
            Icon_Ticket.SetActive(true);
            OnChangeConsume(m_nTicketNum);
            return;
        }

        OnChangeConsume(m_nTicketNum);
    }

    /// <summary>
    /// Picks the per-draw cost and its icon, then writes the multiplied total; for example, a cost
    /// of 1 with a multiplier of 5 reads "X 5". Without the activity, nothing changes.
    /// </summary>
    private void OnChangeConsume(int nTicketNum)
    {
        SYSActivityLotteryStone kSys = Singleton<SYSActivitySystem>.Instance().GetAcivity(m_nActivityID) as SYSActivityLotteryStone;

        if (kSys == null)
        {
            return;
        }

        if (m_bHarmonized)
        {
            m_nConsumeNum = kSys.GetConsumeTicket();
            Lab_Consume.text = "X " + (m_nConsumeNum * (int)iMulti).ToString();
            return;
        }

        // Outside harmonized mode, tickets are spent first. With none left, the cost switches to
        // money and so differs from m_nOriConsume, which brings the confirmation back.
        if (nTicketNum < 1)
        {
            m_nConsumeNum = kSys.GetConsumeMoney();
            Icon_Money.SetActive(true);
            Icon_Ticket.SetActive(false);
        }
        else
        {
            m_nConsumeNum = 1;
            Icon_Money.SetActive(false);
            Icon_Ticket.SetActive(true);
        }

        Lab_Consume.text = "X " + (m_nConsumeNum * (int)iMulti).ToString();
    }

    private void OnChangeMulti(GameObject go)
    {
        // Toggles between the two modes; any other value is left as it is.
        switch (iMulti)
        {
            case ELotStoneMultiNum.ESMN_FiveMulti:
                iMulti = ELotStoneMultiNum.ESMN_OneMulti;
                break;
            case ELotStoneMultiNum.ESMN_OneMulti:
                iMulti = ELotStoneMultiNum.ESMN_FiveMulti;
                break;
        }

        refreshUI();
    }

    private void OnReadyToLot(GameObject go)
    {
        m_kFinger.SetActive(false);

        m_eMsgType = ELotStoneMsgType.ESMT_Lottery;

        // Only the per-draw cost is compared, so switching between single and five mode at the
        // same cost goes straight to OnConfirm.
        if (m_nOriConsume != m_nConsumeNum)
        {
            string strMsg;

            // Harmonized and ticket draws share the ticket text. Only a player without tickets
            // outside harmonized mode sees the money text.
            if (m_bHarmonized)
            {
                strMsg = string.Format(ConstString.UseTicketToLottery, m_nConsumeNum * (int)iMulti);
            }
            else if (m_nTicketNum > 0)
            {
                strMsg = string.Format(ConstString.UseTicketToLottery, m_nConsumeNum * (int)iMulti);
            }
            else
            {
                strMsg = string.Format(ConstString.UseMoneyToLottery, m_nConsumeNum * (int)iMulti);
            }

            GameObject ui = Singleton<UIManager>.Instance().ShowConfirmAskUI(strMsg);
            //specifiy my click handler
            ui.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnConfirm;
            ui.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCancel;
        }
        else
        {
            OnConfirm();
        }
    }

    /// <summary>
    /// Sends the request for m_eMsgType: a normal draw from OnReadyToLot or a luck draw from
    /// OnRequestLuckLot. The result itself arrives later through MN_LotStoneResult.
    /// </summary>
    private void OnConfirm()
    {
        string strTip = string.Empty;

        SYSActivityLotteryStone kSys = Singleton<SYSActivitySystem>.Instance().GetAcivity(m_nActivityID) as SYSActivityLotteryStone;

        if (kSys != null)
        {
            strTip = kSys.SendLotRequest((int)m_eMsgType, (int)iMulti);
        }

        if (strTip != null)
        {
            // Out of tickets: offers the shop and returns before m_nOriConsume is updated, so the
            // next attempt asks again.
            if (strTip == ConstString.NoTicket)
            {
                GameObject ui = Singleton<UIManager>.Instance().ShowConfirmAskUI(strTip);
                //specifiy my click handler
                ui.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnShowShopUI;
                ui.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCancel;
                return;
            }
            else
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(strTip);
            }
        }

        // Any other outcome, including a shown notice, records the cost as confirmed.
        m_nOriConsume = m_nConsumeNum;

        refreshUI();
    }

    private void OnCancel()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

    /// <summary>
    /// Collect handler. It sends the reward request, clears the result display and appends
    /// m_strResult to the history, with a newline first unless the label is empty. It then returns
    /// to the first panel in Step.Start.
    /// </summary>
    private void OnRequestReward(GameObject go)
    {
        m_eMsgType = ELotStoneMsgType.ESMT_Reward;
        SYSActivityLotteryStone kSys = Singleton<SYSActivitySystem>.Instance().GetAcivity(m_nActivityID) as SYSActivityLotteryStone;

        if (kSys == null)
        {
            return;
        }

        kSys.SendRewardRequest((int)m_eMsgType, (int)iMulti);

        CloseHideObject();

        if (string.IsNullOrEmpty(Lab_DownReward.text))
        {
            Lab_DownReward.text += (ConstString.ShowReward_Down + " " + m_strResult);
        }
        else
        {
            Lab_DownReward.text += ("\n" + ConstString.ShowReward_Down + " " + m_strResult);
        }

        FirstPanel.SetActive(true);
        SecondPanel.SetActive(false);
        m_eStep = Step.Start;

        refreshUI();
    }

    /// <summary>
    /// Free draw at full luck. It is ignored below the maximum, forces single mode (which stays
    /// selected afterwards) and sends without a confirmation dialog.
    /// </summary>
    private void OnRequestLuckLot(GameObject go)
    {
        m_kFinger.SetActive(false);

        if (m_nLuckPoint < m_nMaxLuckPoint)
        {
            return;
        }

        m_eMsgType = ELotStoneMsgType.ESMT_Luck;

        iMulti = ELotStoneMultiNum.ESMN_OneMulti;
        OnConfirm();

        // Hides the button after OnConfirm, overriding what its refreshUI call set.
        m_kLuckButton.SetActive(false);
    }

    /// <summary>
    /// Started from both Update branches. After half a second the collect button appears, and in
    /// five mode ShowMultiResult reveals the multiplied count.
    /// </summary>
    private IEnumerator ShowLotResult()
    {
        m_eStep = Step.Result;

        yield return new WaitForSeconds(0.5f);

        m_kShowResult.SetActive(true);

        if (iMulti == ELotStoneMultiNum.ESMN_FiveMulti)
        {
            StartCoroutine(ShowMultiResult());
        }
    }

	/// <summary>
	/// Second-panel path. It locks the mode and luck buttons and shows the base count. It then
	/// plays the first panel's index-0 clip (the default slot 0 of GetLuckClip) with the entry
	/// effect and sound. After one second it swaps panels and plays the clip chosen by index.
	/// </summary>
	private IEnumerator EnterSecondPanel(int index, string name, int num)
    {
        m_kLuckButton.SetActive(false);

        m_kLotteryMultiBtn.SetActive(false);

        m_StopWhenPlay.SetActive(true);
        
        Lab_ShowReward.text = ConstString.ShowReward_Center + "[FFFF00]" + name + "[-] X " + num;

        m_First_Animation.animation.Play(GetLuckClip(0).name);
        PlayEffect(ELotPanelFX.ELPFX_EnterLuck);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_LotteryStone, "UIAudio/GoodLuck", false, 1.0f, null);

        yield return new WaitForSeconds(1.0f);

        FirstPanel.SetActive(false);
        SecondPanel.SetActive(true);

        AnimationClip aTmpClip = GetLuckClipSecond(index);
		// Update starts waiting on the second panel only once OnPlayAnimationSecond sets
		// Step.Second.
		OnPlayAnimationSecond(aTmpClip.name);
	}

    /// <summary>
    /// Five-mode reveal: m_kStopResult stays shown through the 3.5 seconds of waits, then the count
    /// after the 'X' is multiplied in place.
    /// </summary>
    private IEnumerator ShowMultiResult()
    {
        m_kStopResult.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        PlayEffect(ELotPanelFX.ELPFX_Multi);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_LotteryStone, "UIAudio/FiveMulti", false, 1.0f, null);

        yield return new WaitForSeconds(2.5f);

        // Relies on the label holding exactly one 'X', the one before the count. With "...[-] X 3"
        // the split gives " 3", int.Parse accepts the leading space, and a multiplier of 5
        // rewrites it as "...[-] X 15".
        string[] strTMP = Lab_ShowReward.text.Split('X');
        int nTmpNum = int.Parse(strTMP[1]);
        nTmpNum *= (int)iMulti;
        Lab_ShowReward.text = strTMP[0] + "X " + nTmpNum.ToString();
        m_kStopResult.SetActive(false);
    }

    /// <summary>
    /// A panel counts as finished when its Animation component is no longer playing; an unknown
    /// panel never finishes.
    /// </summary>
    private bool IsAnimationFinish(EPanelNum eNum)
    {
        switch (eNum)
        {
            case EPanelNum.EPN_One:
                return !m_First_Animation.animation.isPlaying;
            case EPanelNum.EPN_Two:
                return !m_Second_Animation.animation.isPlaying;
        }
        return false;
    }

    private void OnPlayAnimationSecond(string strClipName)
    {
        m_Second_Animation.animation.Play(strClipName);
        PlayEffect(ELotPanelFX.ELPFX_Lottery);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_LotteryStone, "UIAudio/SecondPanel", false, 1.0f, null);
        m_Second_Anim_OutSide.animation.Play();

        // Setting Step.Second here is what makes Update wait for this clip to end.
        m_eStep = Step.Second;
    }

    /// <summary>
    /// Handler for MN_LotStoneResult. The centre label shows the single count, while m_strResult
    /// holds the multiplied one: 3 with a multiplier of 5 is stored as X 15. Panel 1 plays on the
    /// first panel at once, panel 2 goes through EnterSecondPanel, and any other panel number only
    /// updates the labels.
    /// </summary>
    private void OnPlayResultAnimation(int nPanelNum, int nIndex, string strName, int nNum)
    {
        Lab_ShowReward.text = ConstString.ShowReward_Center + "[FFFF00]" + strName + "[-] X " + nNum;

        m_strResult = "[FF0000]" + strName + "[-] X " + (nNum * (int)iMulti);

        switch (nPanelNum)
        {
            case 1:
                m_First_Animation.animation.Play(GetLuckClip(nIndex).name);
                m_eStep = Step.First;
                m_First_Anim_OutSide.animation.Play();
                PlayEffect(ELotPanelFX.ELPFX_Lottery);
                AudioPlayer.Instance().Play(AUDIO_TYPE.AT_LotteryStone, "UIAudio/FirstPanel", false, 1.0f, null);
                break;
            case 2:
                StartCoroutine(EnterSecondPanel(nIndex, strName, nNum));
                break;
        }
    }

    /// <summary>
    /// Maps result indexes 1 to 10 onto slots of m_kFirstPanelClips that are not in index order;
    /// for example, index 3 plays slot 8. Any other index, including the 0 used by
    /// EnterSecondPanel, plays slot 0.
    /// </summary>
    private AnimationClip GetLuckClip(int num)
    {
        switch (num)
        {
            case 1:
                return m_kFirstPanelClips[3];
            case 2:
                return m_kFirstPanelClips[1];
            case 3:
                return m_kFirstPanelClips[8];
            case 4:
                return m_kFirstPanelClips[4];
            case 5:
                return m_kFirstPanelClips[6];
            case 6:
                return m_kFirstPanelClips[9];
            case 7:
                return m_kFirstPanelClips[2];
            case 8:
                return m_kFirstPanelClips[0];
            case 9:
                return m_kFirstPanelClips[7];
            case 10:
                return m_kFirstPanelClips[5];
        }
        return m_kFirstPanelClips[0];
    }

    /// <summary>
    /// Same kind of mapping for the five second-panel clips; for example, index 2 plays slot 4.
    /// Out-of-range indexes fall back to slot 0.
    /// </summary>
    private AnimationClip GetLuckClipSecond(int num)
    {
        switch (num)
        {
            case 1:
                return m_kSecondPanelClips[0];
            case 2:
                return m_kSecondPanelClips[4];
            case 3:
                return m_kSecondPanelClips[3];
            case 4:
                return m_kSecondPanelClips[2];
            case 5:
                return m_kSecondPanelClips[1];
        }
        return m_kSecondPanelClips[0];
    }

    /// <summary>
    /// Eases the bar toward points divided by maximum by 0.005 per frame, so filling from empty to
    /// half takes 100 frames at any frame rate.
    /// </summary>
    private void UpdateLuckPoint()
    {
        float fPercent = (float)m_nLuckPoint / (float)m_nMaxLuckPoint;

        if (m_kLuckPointBar.sliderValue < fPercent)
        {
            m_kLuckPointBar.sliderValue += 0.005f;
        }
        if (m_kLuckPointBar.sliderValue > fPercent)
        {
            m_kLuckPointBar.sliderValue -= .005f;
        }
    }

    /// <summary>
    /// While the luck button is shown, its effect is switched off and on every 3 seconds,
    /// restarting it; otherwise the effect stays off.
    /// </summary>
    private void UpdateLuckBtnFx()
    {
        if (m_kLuckButton.activeSelf)
        {
            m_fTmpTime += Time.deltaTime;
            if (m_fTmpTime >= 3.0f)
            {
                FX_LuckButton.SetActive(false);
                PlayEffect(ELotPanelFX.ELPFX_LuckButton);
                m_fTmpTime = 0.0f;
            }
        }
        else
        {
            FX_LuckButton.SetActive(false);
        }
    }

    /// <summary>
    /// Only switches the chosen effect on; CloseHideObject and UpdateLuckBtnFx switch effects off.
    /// </summary>
    private void PlayEffect(ELotPanelFX eType)
    {
        switch (eType) 
        {
            case ELotPanelFX.ELPFX_Lottery:
                FX_Lottery.SetActive(true);
                break;
            case ELotPanelFX.ELPFX_EnterLuck:
                FX_baoz.SetActive(true);
                break;
            case ELotPanelFX.ELPFX_Multi:
                FX_Count.SetActive(true);
                break;
            case ELotPanelFX.ELPFX_GoldPoint:
                FX_GoldEnd.SetActive(true);
                break;
            case ELotPanelFX.ELPFX_SilverPoint:
                FX_SilverEnd.SetActive(true);
                break;
            case ELotPanelFX.ELPFX_LuckButton:
                FX_LuckButton.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Clears the result state before the next draw. The luck-button effect is left to
    /// UpdateLuckBtnFx.
    /// </summary>
    private void CloseHideObject()
    {
        m_StopWhenPlay.SetActive(false);

        m_kShowResult.SetActive(false);

        FX_Lottery.SetActive(false);
        FX_Count.SetActive(false);
        FX_baoz.SetActive(false);
        FX_GoldEnd.SetActive(false);
        FX_SilverEnd.SetActive(false);
    }
	
	private void OnHelp(GameObject go)
	{
		Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 12);
	}

    /// <summary>
    /// Sets the activity to show and refreshes at once, which reads the activity through
    /// OnChangeConsume.
    /// </summary>
    public void SetActivityID(int nActivityID)
    {
        m_nActivityID = nActivityID;
        refreshUI();
    }

	/// <summary>
	/// Scales the background for a 960x640 design. On screens narrower than 3:2, the scale follows
	/// the UI camera's orthographic size. Otherwise it uses integer math: 1920x1080 gives width
	/// 1920*640/1080 = 1137 and height 1137*640/960 = 758.
	/// </summary>
	void _AdjustBackgroundImage(GameObject bg)
    {
        float scalew = (float)Screen.width / 960;
        float scaleh = (float)Screen.height / 640;

        if (scalew < scaleh)
        {
            // Expects an object named UI_CAMERA_Prefab with a UISingleCamera component in the
            // scene.
            GameObject goCam = GameObject.Find("UI_CAMERA_Prefab");
            UISingleCamera uiscam = goCam.GetComponent("UISingleCamera") as UISingleCamera;
            bg.transform.localScale = new Vector3(960 * uiscam.m_kCam.orthographicSize,
                                    640 * uiscam.m_kCam.orthographicSize, 1);
        }
        else
        {
            int width = Screen.width * 640 / Screen.height;
            int height = width * 640 / 960;
            bg.transform.localScale = new Vector3(width, height, 1);
        }
    }
}
