/*
 * Shows the level panel for one card. ShowCard displays the card, finds its material card, and
 * fills up to five item slots from the challenge rows for that material. RefreshLevelUI then
 * writes the military order, challenge count, item counts and per-slot stage tiles. Compounding
 * asks for confirmation only when every slot's owned count reaches its need, and the request
 * carries the material card ID. Update rereads the counts whenever the repeat dirty flag differs
 * from the value taken when this component was created.
 */
using UnityEngine;

public class UIChallengeLevel : MonoBehaviour 
{
	private const int MAXItemNum=5;
    public int m_nCardID;
    public int nCardType;
    public GameObject m_kPanel;
    public UILabel m_kOrderNum;         
    public UILabel m_kChallengeCount; 
    public GameObject m_kHelpBtn;
    public UILabel m_labCardName;
    private UIRemoteCard nRemotecard;
	public GameObject m_kCompoundBtn;

	private string strTargetCardName;				// 目标卡片名称
	private int nMaterialCardId;					// 材料卡片ID，作为合成协议的参数

    public UILabel[] m_kItemsNum = new UILabel[MAXItemNum];
    private string[] m_strItemsName = new string[MAXItemNum];
    /// <summary>
    /// Owned, needed and challenge row IDs per slot, indexed 0 to 4 in the order ShowCard finds the
    /// matching challenge rows.
    /// </summary>
    private int[] m_nItemsNum = new int[MAXItemNum];
	private int[] m_nNeedItemsNum = new int[MAXItemNum];
	
	public UIChallengeLevelItem[] m_kLevelItems = new UIChallengeLevelItem[MAXItemNum];
    private int[] nLevelIndex = new int[MAXItemNum];
    
    /// <summary>
    /// Read once at construction; Update compares the live flag against this value.
    /// </summary>
    private int m_nRepeatDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ChallengeRepeat);

	void Awake()
	{
		nRemotecard = UICardFactory.GetUIRemoteCard();
		nRemotecard.gameObject.transform.parent = m_kPanel.transform;
		nRemotecard.transform.localPosition = new UnityEngine.Vector3(-295F, -35.0F, -0.5F);
		nRemotecard.transform.localScale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
		UIEventListener.Get(m_kCompoundBtn).onClick += OnConfirm;
		UIEventListener.Get(m_kHelpBtn).onClick += OnHelp;
	}

	void OnConfirm(GameObject kGO)
	{
		// 判断碎片是否足够
		for (int i=0;i<MAXItemNum;i++)
		{
			if (m_nItemsNum[i] < m_nNeedItemsNum[i])
			{
				SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Challenge_ItemNotEnough);
				return;
			}
		}

		string strMsg = string.Format(ConstString.UI_Challenge_Compound, strTargetCardName);
		GameObject objMesBox = Singleton<UIManager>.Instance().ShowConfirmAskUI(strMsg);
		// Confirm sends the compound request; cancel only closes the dialog and leaves this panel
		// open.
		objMesBox.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnSendCompoundRequest;
		objMesBox.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
	}

	// 点击取消合成，不关闭UI
	void OnCloseAskUI()
	{
		Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
	}

	// 确认合成卡牌
	void OnSendCompoundRequest()
	{
		// No request is sent until ShowCard has found a material card ID above 0.
		if (nMaterialCardId <= 0)
		{
			return;
		}
		Singleton<SYSCardSystem>.Instance().Compound(nMaterialCardId);
	}

    // Update is called once per frame
    void Update()
    {
        int nRepeatDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_ChallengeRepeat);
        if (nRepeatDirty != m_nRepeatDirty)
        {
            RefreshLevelUI();
        }
    }

    private void RefreshLevelUI()
    {
        m_kOrderNum.text = SYSInfoSystem.Instance().GetMilitaryOrder().ToString();

        string strChallengeCount = string.Empty;
        if (Singleton<SYSChallengeSystem>.Instance().GetChallengeCount() > 0)
        {
            strChallengeCount = Singleton<SYSChallengeSystem>.Instance().GetChallengeCount().ToString();
        }
        else
        {
            // A count of zero or less is wrapped in NGUI color markup. The label reads count slash
            // 15, for example 4/15.
            strChallengeCount = "[F70909]" + Singleton<SYSChallengeSystem>.Instance().GetChallengeCount().ToString() + "[-]";
        }
        m_kChallengeCount.text = strChallengeCount + "/" + 15;

        // In each slot, a count below its need is wrapped in color markup, so "name: 2/5" shows
        // the 2 colored. Each stage tile gets its challenge row ID, its name and its slot index 0
        // to 4.
        for (int i = 0; i < MAXItemNum; i++)
        {
            m_nItemsNum[i] = Singleton<SYSChallengeSystem>.Instance().GetChallengeItems(nLevelIndex[i]);
            if (m_nItemsNum[i] < m_nNeedItemsNum[i])
            {
                m_kItemsNum[i].text = m_strItemsName[i] + ": " + "[FF0000]" + m_nItemsNum[i] + "[-]" + "/" + m_nNeedItemsNum[i].ToString();
            }
            else
            {
                m_kItemsNum[i].text = m_strItemsName[i] + ": " + m_nItemsNum[i] + "/" + m_nNeedItemsNum[i].ToString();
            }
            m_kLevelItems[i].SetLevelItem(nLevelIndex[i], m_strItemsName[i], i);
        }
    }

	public void DeleteRemoteCard()
	{
		nRemotecard.gameObject.SetActive(false);
	}

    public void ShowCard(int nCardId)
    {
        m_nCardID = nCardId;
        Card kCard = new Card(m_nCardID, 1);//宣言一个card类=》用nId初始化=》得到卡片信息
		if (kCard == null)
		{
			return;
		}
		
		nRemotecard.SetReomoteCard(kCard,null,null,EBigCardDisplayType.DT_Big);
        nRemotecard.gameObject.SetActive(true);

	    #region Name Text
        CSVCard.Item cardItem = CSVCard.Instance().GetItem(m_nCardID);
        if(null == cardItem)
            return;

        nMaterialCardId = cardItem.nMaterialID;
        CSVCard.Item materialCard = CSVCard.Instance().GetItem(nMaterialCardId);
        if(null == materialCard)
            return;
		
        // The material card's nUncommon picks the slot names: 2 uses the JueXing set and 3 the
        // DuoTian set. Any other value leaves the names from the previous call.
        nCardType = materialCard.nUncommon;
        strTargetCardName = materialCard.strName;
		#endregion
		
        switch (nCardType)
        {
            case 2://珂觉醒卡
                {
                    m_strItemsName[0] = ConstString.UI_Challenge_JueXing_Yong;
                    m_strItemsName[1] = ConstString.UI_Challenge_JueXing_Zhi;
                    m_strItemsName[2] = ConstString.UI_Challenge_JueXing_Li;
                    m_strItemsName[3] = ConstString.UI_Challenge_JueXing_Ti;
                    m_strItemsName[4] = ConstString.UI_Challenge_JueXing_Xin;
                }
                break;

            case 3://夺天卡
                {
                    m_strItemsName[0] = ConstString.UI_Challenge_DuoTian_Yong;
                    m_strItemsName[1] = ConstString.UI_Challenge_DuoTian_Zhi;
                    m_strItemsName[2] = ConstString.UI_Challenge_DuoTian_Li;
                    m_strItemsName[3] = ConstString.UI_Challenge_DuoTian_Ti;
                    m_strItemsName[4] = ConstString.UI_Challenge_DuoTian_Xin;
                }
                break;
        }

        int nItemIndex = 0;
        CSVCard.Item kCardItemItem = CSVCard.Instance().GetItem(m_nCardID);
        if (kCardItemItem == null)
        {
            return;
        }
        // Each challenge row for the material fills the next slot in table order, so a material
        // with five rows fills slots 0 to 4. Slots that are not reached keep values from earlier
        // calls.
        foreach (var pair in CSVChallenge.Instance().m_kItems)
        {
            CSVChallenge.Item item = pair.Value;
            if (item.nCardID == kCardItemItem.nMaterialID)
            {
                m_nNeedItemsNum[nItemIndex] = item.nNeedItemNum;
                nLevelIndex[nItemIndex] = item.id;
                nItemIndex++;
            }
        }

        #region Compound Req Text

        CSVCard.Item cardCompoundItem = CSVCard.Instance().GetItem(m_nCardID);
        if (null == cardCompoundItem)
            return;
        CSVCard.Item cardMaterialCompound = CSVCard.Instance().GetItem(cardCompoundItem.nMaterialID);
        if (null == cardMaterialCompound)
            return;
        string strMaterialName = cardMaterialCompound.strName;
        m_labCardName.text = string.Format(ConstString.UI_Challenge_CompoundNeed, strMaterialName);

        // Runs only after the needs and row IDs are filled, because the counts and tiles read
        // them.
        RefreshLevelUI();
        #endregion
    }

	void OnHelp(GameObject go)
	{
		Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP);
	}
}
