/*
 * Shows five lottery cards face down, lets the player reveal them one by one or all at once, and
 * then draws again. Awake builds a remote card view under each m_kRealCard slot and gathers all
 * their UIWidgets for fading. Start fills the views from SYSLotteryCard's show cards and plays the
 * card-back sequence. Indices of unrevealed cards live in m_lnClicks, and emptying it sets
 * isAllSelect. A redraw sends a request, polls SYSLotteryCard's dirty counter until it changes,
 * fades the old cards, reloads them and replays ShowBack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFiveCardsBack : MonoBehaviour
{
    /// <summary>
    /// Card data per slot, in the order of SYSLotteryCard's show cards, so index i matches
    /// m_kRealCard[i] and m_lbNew[i].
    /// </summary>
    private List<Card> m_Cards = new List<Card>();
    /// <summary>
    /// Slots not yet revealed. updateCards fills it with 0..4, OnCardClick removes one index per
    /// reveal, and revealing all clears it.
    /// </summary>
    private List<int> m_lnClicks = new List<int>();
    private List<bool> m_lbNew = new List<bool>();
    /// <summary>
    /// Last seen SYSLotteryCard dirty value. getNewCards waits until the system's value differs
    /// from this, so it is captured in Awake before any request is sent.
    /// </summary>
    private int m_nDirty = -1;
    /// <summary>
    /// Starting at -1 makes the first Update refresh the progress and coin display unless the asset
    /// flag itself is -1.
    /// </summary>
    private int m_assetsDirtyFlag = -1;

    private const int m_kCardsNumber = 5;
    UIRemoteCard[]                 m_kCardList = new UIRemoteCard[m_kCardsNumber];

    public GameObject[] m_kFX_Kapai_b = new GameObject[m_kCardsNumber];
    public GameObject[] m_kFX_Kapai_y = new GameObject[m_kCardsNumber];
    public GameObject[] m_kFX_Kapai_in = new GameObject[m_kCardsNumber];
    public GameObject[] m_kFX_Kapai_in2 = new GameObject[m_kCardsNumber];
    public GameObject[] m_kFX_CardSelect = new GameObject[m_kCardsNumber];
    public GameObject[] m_kRealCard = new GameObject[m_kCardsNumber];
    public UITexture[] m_kCardBackShow = new UITexture[m_kCardsNumber];
    public UITexture[] m_kCardBackFire = new UITexture[m_kCardsNumber];
    public GameObject m_kAnchor;

    public GameObject m_kBtn_LotteryMode;
    public GameObject m_kTxt_openAll;
    public GameObject m_kTxt_oneMore;
    public GameObject m_kProgressFx;

    public GameObject m_kLabelTopLottery;
    public UILabel m_kLabelGodValue1;
    public UILabel m_kLabelGodValue2;
    public UITexture m_kTexCoin;
    public GameObject m_kShowCoin;
    public UILabel m_kCoinNum;
    public GameObject m_kBtnBuy;

    /// <summary>
    /// Every UIWidget under all five slots, filled by traverseNode; fades and alpha resets act on
    /// all of them together.
    /// </summary>
    private List<UIWidget> _allCardsUIWidget = new List<UIWidget>();
    private List<Card> _fivecards = new List<Card>();

    /// <summary>
    /// True once every card is revealed; decides whether the mode button reveals the rest or buys
    /// another draw.
    /// </summary>
    bool isAllSelect = false;
    bool bShowFiveCardsBack = false;
    bool bHideFiveReadCards = false;
    bool m_kCardListExist = false;
    /// <summary>
    /// Set after the first redraw result arrives; from then on the cost confirmation dialog is
    /// skipped.
    /// </summary>
    bool m_bPromptCostMoney = false;

    private UILotteryShow m_kLotteryShow;
    /// <summary>
    /// Blocks card clicks and the mode button while the single-card show plays; OnSingleShowFinish
    /// clears it.
    /// </summary>
    private bool m_bSingleCardShowing = false;

    void Awake()
    {
        m_nDirty = Singleton<SYSLotteryCard>.Instance().GetDirty();
        //建牌
            for (int i = 0; i < m_kCardsNumber; i++)
            {

                if (m_kCardListExist==false)
                {
                    // Each slot gets its own card view, parented under the clickable slot object
                    // and scaled down to fit it.
                    UIRemoteCard kCard = UICardFactory.GetUIRemoteCard();
                    m_kCardList[i] = kCard;
                    m_kCardList[i].gameObject.SetActive(true);

                    UIManager.AddChild(m_kRealCard[i], m_kCardList[i].gameObject);
                    m_kCardList[i].transform.localScale = new Vector3(0.4325307f, 0.4325307f, 1.0f);

                    // The click handler is attached to the slot rather than the card view, and
                    // OnCardClick matches the clicked object by reference.
                    UIEventListener.Get(m_kRealCard[i]).onClick += OnCardClick;

                    // Runs after the card view is added so the card's own widgets are included in
                    // the fades.
                    traverseNode(m_kRealCard[i].transform);
                }
            }

        m_kLotteryShow = UICardFactory.GetUILotteryCardItem(true);
        m_kLotteryShow.AddToPanel(m_kAnchor);
        // A z of -300 places the single-card show in front of the five slots.
        m_kLotteryShow.transform.localPosition = new Vector3(0, 0, -300);
        m_kLotteryShow.SetFinishDealer(OnSingleShowFinish);

        OnShowCoin(Singleton<SYSLotteryCard>.Instance().GetLotType());
        UIEventListener.Get(m_kBtnBuy).onClick += OnShowShopUI;
    }

    void OnSingleShowFinish()
    {
        m_bSingleCardShowing = false;
    }

    // Use this for initialization
    void Start()
     {
         Singleton<UIManager>.Instance().AddTitleToPanel(m_kAnchor, 0, false);
         m_kBtn_LotteryMode.SetActive(false);
         // Only an exact count of five fills and shows the cards; with any other count the mode
         // button stays hidden and gets no click handler.
         if (Singleton<SYSLotteryCard>.Instance().GetShowCards().Count == m_kCardsNumber)
         {
             updateCards();
             ShowBack();
             UIEventListener.Get(m_kBtn_LotteryMode).onClick += OnLotteryCardModeClick;
         }
         
    }

    void Update()
    {
        // Redraws only when the player's base-asset flag changes, then remembers the new value.
        if (PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets) != m_assetsDirtyFlag)
        {
            m_assetsDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);
            refreshUI();
            OnShowCoin(Singleton<SYSLotteryCard>.Instance().GetLotType());
        }
    }

    void OnDisable()
    {
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_CardShopRefreshFlag);
    }
    //退出抽牌界面关闭全屏界面
    void OnDestroy()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_FiveCards);
    }

    //返回
    void OnTitleReturn()
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_FiveCards);
    }
    void OnShowCoin(int type)
    {
        // isOpen is used only to hide the buy button; nothing here activates it again.
        bool isOpen = SYSInfoSystem.Instance().IsOpened(1000);
        if (type == 2)//银币抽牌
        {
            m_kShowCoin.SetActive(true);
            RenderUtility.LoadUITexture(m_kTexCoin, "Common/ResouceIcon/Small/icon_small_coin_silver_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            m_kCoinNum.text = SYSInfoSystem.Instance().GetSilverCoin().ToString();
            if (!isOpen)
            {
                m_kBtnBuy.SetActive(false);
            }
        }
        else if (type == 4 || type == 5 || type == 6 || type == 7)//金币抽牌
        {
            m_kShowCoin.SetActive(true);
            RenderUtility.LoadUITexture(m_kTexCoin, "Common/ResouceIcon/Small/icon_small_coin_gold_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            m_kCoinNum.text = SYSInfoSystem.Instance().GetGoldCoin().ToString();
            if (!isOpen)
            {
                m_kBtnBuy.SetActive(false);
            }
        }
        else
        {
            m_kShowCoin.SetActive(false);
        }
    }

    void OnShowShopUI(GameObject go)
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_SHOP, -1, -1);
    }

    // Btns
    void OnLotteryCardModeClick(GameObject btn)
    {
        // Ignored while a single card is still being shown.
        if (m_bSingleCardShowing)
            return;

        // First press reveals every remaining card at once.
        if (isAllSelect == false)
        {
            m_kBtn_LotteryMode.SetActive(false);

            for (int i = 0; i < m_lnClicks.Count; ++i)
            {
                int n = m_lnClicks[i];
                m_kFX_Kapai_b[n].SetActive(false);
                m_kFX_Kapai_y[n].SetActive(false);
                m_kFX_CardSelect[n].SetActive(true);
                m_kCardList[n].gameObject.SetActive(true);
                m_kCardBackFire[n].gameObject.GetComponent<UITexCutoff>().PlayAnimation(0.8f);
            }
            m_lnClicks.Clear();
            foreach (var v in _allCardsUIWidget)
            {
                // Adding 1 - a gives alpha 1 whatever the current value, e.g. a = 0.3 becomes 0.3
                // + 0.7 = 1.
                v.color = SetAlphaChange(v.color, 1 - v.color.a);
            }
            // isAllSelect is set before the two-second delay ends, so showBtn_LotteryMode then
            // shows the one-more text.
            Invoke("showBtn_LotteryMode", 2);
            isAllSelect = true;
            Singleton<SYSLotteryCard>.Instance().ShowCardsComplete();
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_NPC, "UIAudio/Lottery/open", false, 1f, null);
        }
        else
        {
            int lotType = Singleton<SYSLotteryCard>.Instance().GetLotType();
            int cost = 0;
            CSVLotteryType.Item lotTypeRes = CSVLotteryType.Instance().GetItem(lotType);
            if (lotTypeRes == null)
            {
                Debug.LogError("UnExist Lottery type:" + lotType);
                return;
            }
            // A cost is computed only when the held coins are below GetLotTimes(). For example,
            // nResCount 10, lot times 5 and 3 silver give a cost of 50; with enough coins the cost
            // stays 0 and no prompt appears.
            if (lotType == 2)
            {
                if (SYSInfoSystem.Instance().GetSilverCoin() < Singleton<SYSLotteryCard>.Instance().GetLotTimes())
                    cost = lotTypeRes.nResCount * Singleton<SYSLotteryCard>.Instance().GetLotTimes();
            }
            else if (lotType == 4 || lotType == 5 || lotType == 6 || lotType == 7)
            {
                if (SYSInfoSystem.Instance().GetGoldCoin() < Singleton<SYSLotteryCard>.Instance().GetLotTimes())
                    cost = lotTypeRes.nResCount * Singleton<SYSLotteryCard>.Instance().GetLotTimes();
            }

            // The confirm callback repeats the else branch, so a draw starts only after the player
            // accepts.
            if (m_bPromptCostMoney == false && cost != 0)
            {
                string strCost = string.Format(ConstString.UI_FiveCard_CostPrompt, cost);
                Singleton<UIManager>.Instance().ShowConfirmAskUI(strCost, () =>
                    {
                        if (tryBuyOne())
                        {
                            m_kBtn_LotteryMode.SetActive(false);
                            StartCoroutine(getNewCards());

                            // Colliders are off while the old cards fade; ShowBack turns them on
                            // again 1.3 s after it starts.
                            DisableCards();
                        }
                    }, null);
            }
            else
            {
                if (tryBuyOne())
                {
                    m_kBtn_LotteryMode.SetActive(false);
                    StartCoroutine(getNewCards());

                    DisableCards();
                }
            }
        }
    }

    //card点击
    void OnCardClick(GameObject go)
    {
        for (int i = 0; i < m_kRealCard.Length; ++i)
        {
            // A slot reacts only if no single show is running, it is active, it is the clicked
            // object and it is still unrevealed.
            if (m_bSingleCardShowing == false && m_kRealCard[i].gameObject.activeSelf && m_kRealCard[i] == go && m_lnClicks.Contains(i))
            {
                m_lnClicks.Remove(i);
                // Revealing the last card has the same effect as the reveal-all button.
                if (m_lnClicks.Count == 0)
                {
                    Singleton<SYSLotteryCard>.Instance().ShowCardsComplete();
                    Invoke("showBtn_LotteryMode", 2);
                    isAllSelect = true;
                }
                m_kFX_Kapai_b[i].SetActive(false);
                m_kFX_Kapai_y[i].SetActive(false);
                m_kFX_CardSelect[i].SetActive(true);
                m_kCardList[i].gameObject.SetActive(true);
                m_kCardBackFire[i].gameObject.GetComponent<UITexCutoff>().PlayAnimation(0.8f);
                // Restores full alpha on the widgets of all five slots, not only the clicked one.
                foreach (UIWidget uw in _allCardsUIWidget)
                {
                    uw.color = new Color(uw.color.r, uw.color.g, uw.color.b, 1.0f);
                }
                AudioPlayer.Instance().Play(AUDIO_TYPE.AT_NPC, "UIAudio/Lottery/open", false, 1f, null);

                m_bSingleCardShowing = true;
                // Relies on updateCards having filled m_Cards and m_lbNew in slot order.
                m_kLotteryShow.LotteryCardsShow(m_Cards[i], null, true, m_lbNew[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Card backs fade from 0 to 1 over 3 s, and each slot starts 0.015 s after the one before it
    /// (slot 4 at 0.06 s). After 1 s the backs are swapped for the fire textures, and clicks are
    /// enabled at 1.3 s.
    /// </summary>
    void ShowBack()
    {
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_NPC, "UIAudio/Lottery/appear", false, 1f, null);
        int cnt = m_kCardBackShow.Length;
        for (int i = 0; i < cnt; ++i)
        {
            TweenAlpha tweenAlpha = TweenAlpha.Begin(m_kCardBackShow[i].gameObject, 1.5f, 0f);
            // The duration that Begin sets is overwritten on the next lines.
            tweenAlpha.delay = i * 0.015f;
            tweenAlpha.duration = 3.0f;
            tweenAlpha.from = 0.0f;
            tweenAlpha.to = 1.0f;
            m_kCardBackShow[i].gameObject.SetActive(true);
            m_kCardBackFire[i].gameObject.SetActive(false);
            StartCoroutine(ShowFxIn(i));
        }
        Invoke("showFx_CardQuality", 1f);
        Invoke("OnTweenFinished", 1f);
        Invoke("EnableCards", 1.3f);
    }

    void EnableCards()
    {
        for (int i = 0; i < m_kCardsNumber; ++i)
        {
            m_kRealCard[i].GetComponent<Collider>().enabled = true;
        }
    }

    void DisableCards()
    {
        for (int i = 0; i < m_kCardsNumber; ++i)
        {
            m_kRealCard[i].GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// Swaps the card backs for fully drawn fire textures. The button text follows isAllSelect,
    /// which resetFiveCardsState has set to false before a redraw.
    /// </summary>
    void OnTweenFinished()
    {
        for (int i = 0; i < m_kCardsNumber; i++)
        {
            m_kRealCard[i].SetActive(true);
        }
        foreach (var v in m_kCardBackFire)
        {
            v.gameObject.GetComponent<UITexCutoff>().SetPercent(1f);
            v.gameObject.SetActive(true);
        }
        foreach (var v in m_kCardBackShow)
        {
            v.gameObject.SetActive(false);
        }
        showFx_CardQuality();
        showBtn_LotteryMode();
    }
    /// <summary>
    /// Starts slot i's intro effect after 0.015 * i + 0.1 s, e.g. 0.145 s for slot 3. Turning it
    /// off and back on restarts it if it is already active.
    /// </summary>
    private IEnumerator ShowFxIn(int i)
    {
        yield return new WaitForSeconds(0.015f * i + 0.1f);
        m_kFX_Kapai_in[i].SetActive(false);

        m_kFX_Kapai_in[i].SetActive(true);
    }

    /// <summary>
    /// Each frame lowers the alpha of every widget above zero by 0.02. The loop ends on the first
    /// frame that finds any widget at or below zero, about 50 frames when starting from 1.
    /// </summary>
    private IEnumerator HideRealCards()
    {
        bool hide = false;
        while (hide == false)
        {
            foreach (var w in _allCardsUIWidget)
            {
                if (w.color.a > 0)
                {
                    w.color = SetAlphaChange(w.color, -0.02f);
                }
                else
                {
                    hide = true;
                }
            }
            yield return null;
        }

        // Reloads data and resets effects only once the fade ends, then waits a second before the
        // backs appear.
        updateCards();
        resetFiveCardsState();
        yield return new WaitForSeconds(1);
        ShowBack();
    }

    void showBtn_LotteryMode()
    {
        if (isAllSelect == false)
        {
            m_kTxt_openAll.SetActive(true);
            m_kTxt_oneMore.SetActive(false);
        }
        else
        {
            m_kTxt_openAll.SetActive(false);
            m_kTxt_oneMore.SetActive(true);
        }
        m_kBtn_LotteryMode.SetActive(true);
    }

    bool tryBuyOne()
    {
        // A null error string means the request was sent. Otherwise a notice is shown and false
        // stops callers from waiting for a result.
        string strErrorMsg = MessageDispatcher.Instance().FireSendLotteryRequest();
        if (strErrorMsg != null)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(strErrorMsg);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Polls every frame until the lottery system's dirty value moves past the one stored at the
    /// last draw.
    /// </summary>
    IEnumerator getNewCards()
    {
        //等待结果数据
        while (m_nDirty == Singleton<SYSLotteryCard>.Instance().GetDirty())
        {
            yield return null;
        }
        m_bPromptCostMoney = true;
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_NPC, "UIAudio/Lottery/disappear", false, 1f, null);
        m_nDirty = Singleton<SYSLotteryCard>.Instance().GetDirty();

        for (int i = 0; i < m_kCardsNumber; ++i)
        {
            // Switching off then on restarts the outgoing effect on every slot.
            m_kFX_Kapai_in2[i].SetActive(false);
            m_kFX_Kapai_in2[i].SetActive(true);
        }
        StartCoroutine(HideRealCards());
    }

    /// <summary>
    /// Quality 4 turns on the y effect and quality 5 the b effect; every other quality shows
    /// neither.
    /// </summary>
    void showFx_CardQuality()
    {
        for (int i = 0; i < m_Cards.Count; i++)
        {
            Card card = m_Cards[i];
            m_kFX_Kapai_y[i].SetActive(false);
            m_kFX_Kapai_b[i].SetActive(false);

            if (card.Quality() == 4)
            {
                m_kFX_Kapai_y[i].SetActive(true);
            }
            else if (card.Quality() == 5)
            {
                m_kFX_Kapai_b[i].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Hides all per-slot effects and textures and sets isAllSelect to false, so the next button
    /// press reveals the cards again.
    /// </summary>
    void resetFiveCardsState()
    {
        for (int i = 0; i < m_kCardsNumber; i++)
        {
            m_kFX_Kapai_b[i].SetActive(false);
            m_kFX_Kapai_y[i].SetActive(false);
            m_kFX_Kapai_in[i].SetActive(false);
            m_kFX_CardSelect[i].SetActive(false);
            m_kCardBackShow[i].gameObject.SetActive(false);
            m_kCardBackFire[i].gameObject.SetActive(false);
        }
        m_kTxt_openAll.SetActive(true);
        m_kTxt_oneMore.SetActive(false);
        isAllSelect = false;
    }

    void updateCards()
    {
        // With any count other than five, the previous cards and reveal list are kept unchanged.
        if (Singleton<SYSLotteryCard>.Instance().GetShowCards().Count != m_kCardsNumber)
        {
            return;
        }

        int index = 0;
        m_Cards.Clear();
        m_lnClicks.Clear();
        m_lbNew.Clear();
        foreach (var v in Singleton<SYSLotteryCard>.Instance().GetShowCards())
        {
            // Card views stay hidden until their slot is revealed; the view and m_Cards each get
            // their own Card built from the same values.
            m_kCardList[index].gameObject.SetActive(false);
            m_kCardList[index].SetReomoteCard(new Card(v.cardId, v.cardLevel, v.cardAdv), null, null, EBigCardDisplayType.DT_Big);
            m_Cards.Add(new Card(v.cardId, v.cardLevel, v.cardAdv));
            m_lnClicks.Add(index);
            m_lbNew.Add(v.newCard);
            index++;
        }
    }

    /// <summary>
    /// Hundreds of the god value go to the first label and the remainder to the second and to the
    /// bar. For example, 257 gives 2, "57/100", fill 0.57 and an effect x scale of 120 * 0.57 =
    /// 68.4. Nothing changes if no slider is found.
    /// </summary>
    void refreshUI()
    {
        int sGodValue = SYSInfoSystem.Instance().GetGodLotteryValue();
        UISlider kSilderCom = m_kLabelTopLottery.GetComponentInChildren<UISlider>();
        if (kSilderCom != null)
        {
            m_kLabelGodValue1.text = string.Format(ConstString.CardLotteryGodValue, sGodValue/100);
            m_kLabelGodValue2.text = sGodValue % 100 + "/100 ";
            {
                UIFilledSprite progressSprite = kSilderCom.gameObject.GetComponentInChildren<UIFilledSprite>();
                if (progressSprite != null)
                {
                    progressSprite.fillAmount = (sGodValue % 100) / 100.0f;
                    m_kProgressFx.transform.localScale = new Vector3(120 * progressSprite.fillAmount, m_kProgressFx.transform.localScale.y, m_kProgressFx.transform.localScale.z);
                }
            }
        }
    }
    /// <summary>
    /// Depth-first walk that includes t itself, so nested widgets at any depth are collected.
    /// </summary>
    void traverseNode(Transform t)
    {
        if (t.GetComponent<UIWidget>() != null)
        {
            _allCardsUIWidget.Add(t.GetComponent<UIWidget>());
        }
        for (int i = 0; i < t.childCount; i++)
        {
            traverseNode(t.GetChild(i));
        }
    }

    /// <summary>
    /// Adds a to the alpha without clamping, so repeated fades can push it below zero.
    /// </summary>
    Color SetAlphaChange(Color c, float a)
    {
        return new Color(c.r, c.g, c.b, c.a + a);
    }
}
