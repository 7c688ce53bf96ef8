/*
 * Runs the screen for repeated card draws. Start builds the panel, creates a UILotteryShow that
 * holds the cards, and subscribes to the draw-response message. When the IsKakao check passes, it
 * also clones the draw button into a share button. Each round follows one order. The show calls
 * OnLotteryCard to send the request, and OnLotteryCardFinish passes the real card and decoys back
 * to it for display. The show's finish callback Active then restores the buttons or closes the
 * screen, and OnCardLotteryAgainClick turns the cards face down for the next round. Update polls
 * the assets dirty flag to redraw the meter and currency, and keeps the share button in step with
 * the draw button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILotteryCard : MonoBehaviour
{
    //--------------免费抽卡--------------
    public GameObject m_kBtnLotteryAgain;	//抽卡按钮
	public GameObject m_kBtnChangeMode;		// 抽卡方式
	public GameObject m_kLabelTopLottery;
	public GameObject m_kLabelPromptSelect;
    public GameObject m_kLabelTopLotteryText;
	public GameObject m_kPanelMain;         //主框架,挂在上面的都会被Show出来
    public UILabel m_kLabelGodValue1;
    public UILabel m_kLabelGodValue2;

    // 代币
    public UITexture m_kTexCoin;		//代币
    public GameObject m_kShowCoin;      //代币展示区域
    public UILabel m_kCoinNum;          //代币数量
    public GameObject m_kBtnBuy;        //购买按钮

    /// <summary>
    /// Last seen assets dirty flag; Update refreshes the UI only when the current flag differs from
    /// this value.
    /// </summary>
    int m_assetsDirtyFlag;
    /// <summary>
    /// Draw type read once in Start; OnShowCoin picks the currency from it and Active uses it to
    /// decide whether another draw is possible.
    /// </summary>
    int m_nLotType;
	
	//--------------每次抽卡动作管理------
	private UILotteryShow m_kUILotteryCardItem;			//抽卡动作的类
	
	public GameObject m_kFx;
	/// <summary>
	/// Null when the last request was sent; otherwise it holds the error text, which also blocks
	/// OnCardLotteryAgainClick from starting a new round.
	/// </summary>
	string m_sErrLottery = null;			//抽卡的错误信息

    /// <summary>
    /// Real card from the latest result. It is cleared whenever a new round starts or the mode
    /// changes, so OnKakaoFlaunt and the share-button check in Update only act on the card being
    /// shown.
    /// </summary>
    private Card m_kKakaoCard;              //我闪了之后才能清
    private GameObject m_kBtnKakaoFlaunt;
    /// <summary>
    /// Share panel loaded on first use by OnSelectOK and later reshown by reactivating it.
    /// </summary>
    UIKakaoFlaunt m_kKakaoFlaunt;

    /// -------------------------------------
    /// <summary>
    /// 返回
    /// </summary>
    void OnTitleReturn()
    {
        //还原界面
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_LOTTERY_CARD);
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_CardShopRefreshFlag); // 回到卡商店后刷新下卡商店的物品
	}

	// Use this for initialization
	void Start () 
	{
        // The share button is a copy of the draw button placed 200 units to its right. Each child
        // label gets the share text and loses its LabelLocalizeMgr, so that component no longer
        // manages the text.
        if (CSVUtility.IsKakao())
        {
            m_kBtnKakaoFlaunt = NGUITools.AddChild(m_kBtnLotteryAgain.transform.parent.gameObject, m_kBtnLotteryAgain);
            for (int i = 0; i < m_kBtnKakaoFlaunt.transform.childCount; ++i)
            {
                Transform t = m_kBtnKakaoFlaunt.transform.GetChild(i);
                if(t.GetComponent<UILabel>() != null)
                {
                    t.GetComponent<UILabel>().text = ConstString.UI_KAKAOFLAUNT_BUTTON;
                    Destroy(t.GetComponent<LabelLocalizeMgr>());
                }
            }

            Vector3 temp = m_kBtnLotteryAgain.transform.localPosition;
            temp.x += 200;
            m_kBtnKakaoFlaunt.transform.localPosition = temp;
            UIEventListener.Get(m_kBtnKakaoFlaunt).onClick += OnKakaoFlaunt;
        }

        //添加界面
        GameObject kUIObject = ResourceMgr.LoadUIResources("UI/UI_LOTTERY_BASE_Prefab");
        UIManager.AddChild(m_kPanelMain, kUIObject);

		//添加抽卡的3张卡片表现
		InitCard();
        Singleton<UIManager>.Instance().AddTitleToPanel(m_kPanelMain, 0);

		//针对按钮的监听
		UIEventListener.Get(m_kBtnLotteryAgain).onClick += OnCardLotteryAgainClick;
		UIEventListener.Get(m_kBtnChangeMode).onClick += OnLotteryCardChange;
        UIEventListener.Get(m_kBtnBuy).onClick += OnShowShopUI;

        // 消息监听
        MessageHelper.AddListener<Card, List<Card>>(MessageName.MN_LotteryCardRsp, new MessageHandler<Card, List<Card>>(OnLotteryCardFinish));

        m_assetsDirtyFlag = 0;

        // 货币显示
        m_nLotType = Singleton<SYSLotteryCard>.Instance().GetLotType();
        OnShowCoin(m_nLotType);
	}

    void OnShowShopUI(GameObject go)
    {
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_SHOP);
    }
    /// <summary>
    /// 显示货币
    /// </summary>
    void OnShowCoin(int type)
    {
        // b_Open only decides whether the buy button is hidden; this method never shows it again,
        // so once hidden it stays hidden on this screen.
        bool b_Open = SYSInfoSystem.Instance().IsOpened(1000);

        if (type == 2)
        {
            m_kShowCoin.SetActive(true);
            RenderUtility.LoadUITexture(m_kTexCoin, "Common/ResouceIcon/Small/icon_small_coin_silver_Tex");
            m_kCoinNum.text = SYSInfoSystem.Instance().GetSilverCoin().ToString();

            if (!b_Open)
            {
                m_kBtnBuy.SetActive(false);
            }
        }
        else if (type == 4 || type == 5 || type == 6 || type == 7)
        {
            m_kShowCoin.SetActive(true);
            RenderUtility.LoadUITexture(m_kTexCoin, "Common/ResouceIcon/Small/icon_small_coin_gold_Tex");
            m_kCoinNum.text = SYSInfoSystem.Instance().GetGoldCoin().ToString();

            if (!b_Open)
            {
                m_kBtnBuy.SetActive(false);
            }
        }
        else
        {
            m_kShowCoin.SetActive(false);
        }
    }

    void OnDestroy()
    {
        // 消息移除
        MessageHelper.RemoveListener<Card, List<Card>>(MessageName.MN_LotteryCardRsp, new MessageHandler<Card, List<Card>>(OnLotteryCardFinish));
        if (m_kKakaoFlaunt != null)
        {
            Destroy(m_kKakaoFlaunt.gameObject);
            m_kKakaoFlaunt = null;
        }
        if (m_kBtnKakaoFlaunt != null)
        {
            Destroy(m_kBtnKakaoFlaunt.gameObject);
            m_kBtnKakaoFlaunt = null;
        }
    }
	
	/// <summary>
	/// 初始化一张卡
	/// </summary>
	
	void InitCard()
	{
		//获得新的卡
		m_kUILotteryCardItem = UICardFactory.GetUILotteryCardItem(false);
		
		// A null factory result leaves no clicker or finish callback wired, so no draw request can
		// start from this screen.
		if (null == m_kUILotteryCardItem)
			return;
		
		//设置点击事件
		m_kUILotteryCardItem.AddToPanel(m_kPanelMain);
		// The clicker's bool result reports whether the request was sent; Active is run when the
		// show signals it has finished.
		m_kUILotteryCardItem.SetClicker(OnLotteryCard);
        m_kUILotteryCardItem.SetFinishDealer(Active);
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets) != m_assetsDirtyFlag)
        {
            m_assetsDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);
            refreshUI();
        }
        // Acts only while a result card exists and the two buttons' visibility differs. The share
        // button then follows the draw button, but only if the card row has nUncommon at most 1
        // and nQuality above 3. For example, quality 4 with uncommon 0 shows it, while quality 3
        // keeps it hidden.
        if (m_kBtnKakaoFlaunt != null && m_kBtnKakaoFlaunt.activeSelf != m_kBtnLotteryAgain.activeSelf && m_kKakaoCard != null)
        {
            CSVCard.Item item = CSVCard.Instance().GetItem(m_kKakaoCard.GetCsvId());
            m_kBtnKakaoFlaunt.SetActive(m_kBtnLotteryAgain.activeSelf && item != null && item.nUncommon <= 1 && item.nQuality > 3);
        }
	}

    void refreshUI()
    {
        // The meter value is split into whole hundreds and a remainder. For example, 250 gives 2
        // for the formatted label, "50/100 ", a fill of 0.5 and an effect width of 120 × 0.5 = 60.
        int nLotteryValue = SYSInfoSystem.Instance().GetGodLotteryValue();
        UISlider kSlider = m_kLabelTopLottery.GetComponentInChildren<UISlider>();
        if (kSlider != null)
        {
            m_kLabelGodValue1.text = string.Format(ConstString.CardLotteryGodValue, nLotteryValue / 100);
            m_kLabelGodValue2.text = nLotteryValue % 100 + "/100 ";
            UIFilledSprite kSprite = kSlider.GetComponentInChildren<UIFilledSprite>();
            if (kSprite != null)
            {
                kSprite.fillAmount = (float)(nLotteryValue % 100) / 100.0f;
                m_kFx.transform.localScale = new Vector3(120 * kSprite.fillAmount, m_kFx.transform.localScale.y, m_kFx.transform.localScale.z);
            }
        }

        // 货币显示
        OnShowCoin(m_nLotType);
    }

    /// <summary>
    /// Restores the buttons, then checks whether drawing can go on. Type 1 closes the screen when
    /// no free draws remain. Type 3 closes it when the meter holds less than one draw's cost; for
    /// example, 150 with nResCount 200 gives less than 1. A missing type row leaves the screen
    /// open.
    /// </summary>
    void Active()
    {
        m_kBtnLotteryAgain.SetActive(true);
        m_kBtnChangeMode.SetActive(true);
        m_kLabelPromptSelect.SetActive(false);

        // 先检测能不能继续抽卡了
        if (m_nLotType == 1)
        {
            //普通用户---------->返回转盘
            if (SYSInfoSystem.Instance().GetFreeLotteryCount() < 1)
            {
                OnTitleReturn();
            }
        }
        else if (m_nLotType == 3)
        {
            CSVLotteryType.Item item = CSVLotteryType.Instance().GetItem(m_nLotType);
            if (item == null)
            {
                return;
            }
            if (SYSInfoSystem.Instance().GetGodLotteryValue() / item.nResCount < 1)
            {
                OnTitleReturn();
            }
        }
    }

	/// <summary>
	/// 更换抽卡方式
	/// </summary>
	void OnLotteryCardChange(GameObject lotteryBtn)
	{
        // Going back to the card shop drops the shown card and panel reference, and raises the
        // shop refresh flag so the shop reloads its items.
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_LOTTERY_CARD);
        Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_CARD_SHOP);
        m_kKakaoCard = null;
        m_kKakaoFlaunt = null;
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_CardShopRefreshFlag);
	}

    /// <summary>
    /// 抽卡处理
    /// </summary>
	void OnCardLotteryAgainClick(GameObject btn)
	{

        //必须通过判断--------->继续抽卡
        if (m_sErrLottery == null)
        {
            m_kUILotteryCardItem.TurnBackCards();               //卡牌提示回到卡背
        }
        //不能通过判断
        else
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(m_sErrLottery);

            return;
        }

        // Hiding both buttons and showing the selection prompt puts the round in its
        // waiting-for-a-pick state; Active or a failed OnLotteryCard restores them.
        m_kBtnLotteryAgain.SetActive(false);
        m_kBtnChangeMode.SetActive(false);
        m_kLabelPromptSelect.SetActive(true);
        // With the card cleared, OnKakaoFlaunt does nothing until the next result arrives. With
        // the panel reference dropped, the next OnSelectOK loads a fresh panel.
        m_kKakaoCard = null;
        m_kKakaoFlaunt = null;
    }

    void OnKakaoFlaunt(GameObject go)
    {
        if (m_kKakaoCard == null)
        {
            return;
        }
        // On a mobile data connection the player must confirm before the image is downloaded;
        // other connections go straight ahead, and cancelling does nothing.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_KAKAO_FLAUNT_QUERY, OnSelectOK, OnCancel);
        }
        else
        {
            OnSelectOK();
        }
    }

    void OnSelectOK()
    {
        // The first call for a round loads the panel and starts the download. Later calls only
        // reshow that panel, without downloading, until a new round or mode change clears the
        // reference.
        if (m_kKakaoFlaunt == null)
        {
            GameObject kUIObject = ResourceMgr.LoadUIResources("UI/UI_KAKAOFlaunt_Prefab");
            m_kKakaoFlaunt = kUIObject.GetComponent<UIKakaoFlaunt>();
        }
        else
        {
            m_kKakaoFlaunt.gameObject.SetActive(true);
            return;
        }
        StartCoroutine(_flauntCard(m_kKakaoCard.GetCsvId()));
    }

    void OnCancel()
    {

    }

    /// <summary>
    /// Downloads an image named by the card id, so id 1203 requests UI_KAKAOFLAUNT_URL +
    /// "1203.png". Any download error ends the coroutine quietly, and a missing card row leaves the
    /// panel hidden. The code passed to Fill depends on the SDK channel type.
    /// </summary>
    IEnumerator _flauntCard(int csvid)
    {
        float time = Time.time;
        WWW www = new WWW(ConstString.UI_KAKAOFLAUNT_URL + csvid.ToString() + ".png");
		yield return www;
		
		while ( !www.isDone  )
		{
			yield return null;
		}
		
		if(www.error != null && www.error.Length > 0 )
		{
			yield break;
		}

        CSVCard.Item item = CSVCard.Instance().GetItem(csvid);		
		if( item != null )
		{
            if (Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_Kakao_Kakao)
            {
                m_kKakaoFlaunt.Fill("hero", item.strName, "2941", www.bytes);
            }
            else
            {
                m_kKakaoFlaunt.Fill("hero", item.strName, "2446", www.bytes);
            }
			m_kKakaoFlaunt.gameObject.SetActive(true);
            Debug.Log("flaunt success." + csvid);
		}
    }

	/// <summary>
	/// 抽卡动作开始
	/// </summary>
	bool OnLotteryCard(GameObject lotteryBtn)
	{	
		//发送请求
		m_sErrLottery = MessageDispatcher.Instance().FireSendLotteryRequest();
		//发送请求失败
		if (null != m_sErrLottery)
		{
			// FireSendLotteryRequest returns null on success or an error text. On failure the
			// notice is shown, the buttons are restored and false goes back to the caller.
			SYSInfoSystem.Instance().AddUIMessageNotice(m_sErrLottery);
			m_kBtnLotteryAgain.SetActive(true);
			m_kBtnChangeMode.SetActive(true);
			m_kLabelPromptSelect.SetActive(false);
			
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// -发送抽卡请求插入结果
	/// --1.卡片显示
	/// --2.购买按钮处理
	/// </summary>
	public void OnLotteryCardFinish(Card realCard,List<Card> lieCards)
	{
		if (null != m_kUILotteryCardItem)
		{
            // The last argument tells the show whether the real card is already collected; the
            // card is then kept for the share button.
            m_kUILotteryCardItem.LotteryCardsShow(realCard , lieCards, true, Singleton<SYSCardSystem>.Instance().Collected(realCard.GetCsvId()));
            m_kKakaoCard = realCard;
		}
		

	}
}
