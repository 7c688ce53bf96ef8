/*
 * A dialog that spends one of three resources to raise a city's chengfang. RefreshUI must run
 * first, because it loads the city's CSV row and caches arrResZc. Picking a resource button sets
 * m_SelectRes, and the add and minus buttons change the step count m_ZhuChengStall. OnBuyRes opens
 * a confirm dialog showing the total cost. The matching _buyResN checks the player's stock, sets
 * m_selectResType and calls zhucheng, which sends ReqZhuCheng. OnCloseUI then resets the selection
 * state.
 */
using UnityEngine;
using sanguoprotocol;

public class UICupCountryZhuChengSelect : MonoBehaviour
{
	public GameObject  thisPanel;
	
	public UILabel m_kCityName;
	
	public UILabel m_kChengFang;
	
	public UILabel m_kIncreaseChengFang;
	
	public GameObject m_kBtnAdd;
	
	public GameObject m_kBtnMinus;

	public GameObject[] m_kUsedRes;
	
	public UILabel[] m_kZhuChengRes;
	
	public GameObject[] m_kCannotUseTexture;
	
	public GameObject[] m_kSelectedTexture;

    public GameObject m_kBtnZhuCheng;

    public GameObject m_kBtnClose;

	private sanguoprotocol.CCCity m_CityInfo = null;

	private CSVCupCountryCitys.Item m_CityItem = null;
	/// <summary>
	/// Holds pairs per resource i: element 2i is the cost per step and element 2i+1 is the
	/// chengfang gained per step. A cost of zero marks the resource as unusable.
	/// </summary>
	private int[] m_ResZc = null;

	private int m_ResTypeCount 	= 3;

	/// <summary>
	/// The number of steps being bought. It starts at 1 and the minus button never lets it fall
	/// below 1.
	/// </summary>
	private int m_ZhuChengStall = 1;

	/// <summary>
	/// The index 0 to 2 of the chosen resource. The value 3 means nothing is chosen, and every
	/// action button refuses to act in that state.
	/// </summary>
	private int m_SelectRes  	= 3;

	private int[] cityKey 		= new int[2];
    /// <summary>
    /// This value is set only inside the _buyResN handlers, just before zhucheng sends it.
    /// </summary>
    private eCCResType m_selectResType = eCCResType.E_CC_RES_COUNT;


    void Start()
    {
        UIEventListener.Get(m_kUsedRes[0]).onClick += OnBuyByRes0;
        UIEventListener.Get(m_kUsedRes[1]).onClick += OnBuyByRes1;
        UIEventListener.Get(m_kUsedRes[2]).onClick += OnBuyByRes2;

        UIEventListener.Get(m_kBtnAdd).onClick += OnIncreaseChengFang;

        UIEventListener.Get(m_kBtnMinus).onClick += OnMinusChengFang;

        UIEventListener.Get(m_kBtnZhuCheng).onClick += OnBuyRes;

        UIEventListener.Get(m_kBtnClose).onClick += OnCloseUI;
    }

    /// <summary>
    /// Resets the step count and the selection so the next opening starts clean. The gain label is
    /// rewritten later by RefreshUI.
    /// </summary>
    private void OnCloseUI(GameObject go)
    {
        foreach (GameObject img in m_kSelectedTexture)
        {
            img.SetActive (false);
        }
        
        m_ZhuChengStall = 1;
        m_SelectRes     = 3;
        m_selectResType = eCCResType.E_CC_RES_COUNT;
        
        thisPanel.SetActive (false);
    }
    
    private void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }
    
    /// <summary>
    /// Returns the gain per step for the selected resource, read from its odd slot in arrResZc, or
    /// 0 when nothing is selected. For example, if resource 1 is selected and arrResZc is
    /// {10,5,8,4,0,0}, the result is 4.
    /// </summary>
    private int getIncreaseNum()
    {
        if (m_SelectRes < 0 || m_SelectRes >= 3)
		{
			return 0;
		}
        
		return m_CityItem.arrResZc[m_SelectRes * 2 + 1];
	}
	
	/// <summary>
	/// The gain is capped at the room left below nCfMax. With a gain of 5 and 12 points of room:
	/// step 2 shows 10. Step 3 would give 15, which exceeds 12, but 15−5=10 is still below 12, so
	/// the step stays 3 and 12 is shown. Step 4 would give 20, and 20−5=15 is at least 12, so the
	/// step drops back to 3.
	/// </summary>
	void OnIncreaseChengFang(GameObject go)
	{
		if (m_SelectRes == 3)
        {
			Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_ZhuCheng_ResNotSelect);

			return;
		}
		m_ZhuChengStall++;
		// Whatever is parsed here is replaced on the next line, but the label text must still
		// parse as an int.
		int baseNum = int.Parse(m_kIncreaseChengFang.text);
		baseNum = getIncreaseNum() * m_ZhuChengStall;

        int nGodCfSub = m_CityItem.nCfMax - m_CityInfo.chengfang;
        if( baseNum > nGodCfSub)
        {
            if( baseNum - getIncreaseNum() >= nGodCfSub)
            {
                m_ZhuChengStall--;
            }

            baseNum = nGodCfSub;
        }
        m_kIncreaseChengFang.text = string.Empty + baseNum;

        _refreshNeedRes();
    }

    /// <summary>
    /// This shows gain × step without the cap from OnIncreaseChengFang. From a capped step 3 with a
    /// gain of 5, the result is step 2 showing 10.
    /// </summary>
    void OnMinusChengFang(GameObject go)
    {
        if (m_SelectRes == 3)
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_ZhuCheng_ResNotSelect);

            return ;
        }
        m_ZhuChengStall--;
        if (m_ZhuChengStall == 0)
        {
            m_ZhuChengStall = 1;
        }
        int baseNum = int.Parse(m_kIncreaseChengFang.text);
        baseNum = getIncreaseNum() * m_ZhuChengStall;
        m_kIncreaseChengFang.text = string.Empty + baseNum;

        _refreshNeedRes();
    }

    /// <summary>
    /// The cost shown is the even slot for the chosen resource times the step count, so a cost of
    /// 10 at step 3 reads 30. Paying happens only when the confirm handler fires.
    /// </summary>
    void OnBuyRes(GameObject go)
    {
        if (m_SelectRes == 3)
        {
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_ZhuCheng_ResNotSelect);

            return ;
        }

        if (m_SelectRes == 0)
        {
            GameObject askObj = Singleton<UIManager>.Instance().ShowConfirmAskUI(StringHelper.SafeStringFormat(ConstString.UI_CupCountry_ZhuChengCostMessage,
                new object[] { string.Empty + (m_ResZc[0] * m_ZhuChengStall) + ConstString.UI_CupCountry_Tie }));
            askObj.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += _buyRes0;
            askObj.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
        }
        else if (m_SelectRes == 1)
        {
            GameObject askObj = Singleton<UIManager>.Instance().ShowConfirmAskUI(StringHelper.SafeStringFormat(ConstString.UI_CupCountry_ZhuChengCostMessage,
                new object[] { string.Empty + (m_ResZc[2] * m_ZhuChengStall) + ConstString.UI_CupCountry_Mu }));
            askObj.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += _buyRes1;
            askObj.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
        }
        else if (m_SelectRes == 2)
        {
            GameObject askObj = Singleton<UIManager>.Instance().ShowConfirmAskUI(StringHelper.SafeStringFormat(ConstString.UI_CupCountry_ZhuChengCostMessage,
                new object[] { string.Empty + (m_ResZc[4] * m_ZhuChengStall) + ConstString.UI_CupCountry_LC 
            }));
            askObj.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += _buyRes2;
            askObj.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
        }
    }
    /// <summary>
    /// A resource whose cost is zero cannot be chosen. The shown gain here is step × gain, not
    /// capped to the room left.
    /// </summary>
    void OnBuyByRes2(GameObject go)
    {
        if (m_ResZc[4] == 0)
        {
            return ;
        }
        m_SelectRes = 2;
        foreach(GameObject img in m_kSelectedTexture)
        {
            img.SetActive(false);
        }
        
        m_kSelectedTexture[2].SetActive(true);
        m_kIncreaseChengFang.text = (m_ZhuChengStall * getIncreaseNum()).ToString();
    }

    void _buyRes2()
    {
        sanguoprotocol.CCPlayer playerInfo = Singleton<SYSCupCountrySystem>.Instance().getMyselfInfo();

        if (playerInfo == null)
        {
            return ;
        }

        // resource[i] is compared with m_ResZc[2i] × steps, so resource 2 pairs with slot 4.
        if (playerInfo.resource[2] >= (m_ResZc[4] * m_ZhuChengStall))
        {
            m_selectResType = eCCResType.E_CC_RES_SHI;
            zhucheng();
            OnCloseUI(null);
        }
        else
        {
			// On a shortfall the dialog stays open, and a pay effect message is broadcast along
			// with the notice.
			MessageHelper.Broadcast(MessageName.MN_CC_SHOWPAYFX);
            Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_LCNotEnough);
        }
    }

    void OnBuyByRes1(GameObject go)
    {
        if (m_ResZc[2] == 0)
        {
            return ;
        }
        m_SelectRes = 1;
        foreach(GameObject img in m_kSelectedTexture)
        {
            img.SetActive(false);
        }
        
        m_kSelectedTexture[1].SetActive(true);
        m_kIncreaseChengFang.text = (m_ZhuChengStall * getIncreaseNum()).ToString();
    }

    void _buyRes1()
    {
        sanguoprotocol.CCPlayer playerInfo = Singleton<SYSCupCountrySystem>.Instance().getMyselfInfo();

        if (playerInfo == null)
        {
            return;
        }

        if (playerInfo.resource[1] >= (m_ResZc[2] * m_ZhuChengStall))
        {
            m_selectResType = eCCResType.E_CC_RES_MU;
            zhucheng();
            OnCloseUI(null);
        }
        else
        {
			MessageHelper.Broadcast(MessageName.MN_CC_SHOWPAYFX);

			Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_MuNotEnough);
        }
    }

    void OnBuyByRes0(GameObject go)
    {
        if (m_ResZc[0] == 0)
        {
            return ;
        }
        m_SelectRes = 0;
        foreach(GameObject img in m_kSelectedTexture)
        {
            img.SetActive(false);
        }
        
        m_kSelectedTexture[0].SetActive(true);
        m_kIncreaseChengFang.text = (m_ZhuChengStall * getIncreaseNum()).ToString();
    }

    void _buyRes0()
    {
        sanguoprotocol.CCPlayer playerInfo = Singleton<SYSCupCountrySystem>.Instance().getMyselfInfo();

        if (playerInfo == null)
        {
            return ;
        }

        if (playerInfo.resource[0] >= (m_ResZc[0] * m_ZhuChengStall))
        {
            m_selectResType = eCCResType.E_CC_RES_TIE;
            zhucheng();
            OnCloseUI(null);
        }
        else
        {
			MessageHelper.Broadcast(MessageName.MN_CC_SHOWPAYFX);			
			Singleton<UIManager>.Instance().ShowMessageUI(ConstString.UI_CupCountry_TieNotEnough);
        }
    }

    /// <summary>
    /// m_selectResType must be set before this call, and OnCloseUI must follow it, because that
    /// method resets the step and the type. Next(1, 4) returns 1 to 3, so one of three voice clips
    /// ending in 01, 02 or 03 is played.
    /// </summary>
    private void zhucheng()
    {
        if (cityKey[0] == cityKey[1])
        {
            Singleton<SYSCupCountrySystem>.Instance().ReqZhuCheng(m_ZhuChengStall, (int)m_selectResType);
        }
        
        System.Random ro = new System.Random();
        int random = ro.Next(1, 4);
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "CupCountry/voice/zhucheng/cc_zhucheng0" + random, false, 1f, null);

		MessageHelper.Broadcast(MessageName.MN_CC_OnDragCloseCityInfo);
    }

	/// <summary>
	/// The step resets to 1, but the resource choice is kept. After OnCloseUI has reset the choice
	/// to 3, the gain shows 0. selectCity must be non-null and must have a CSV row.
	/// </summary>
	public void RefreshUI(sanguoprotocol.CCCity selectCity)
	{
        m_ZhuChengStall = 1;
		m_CityInfo  =  selectCity;
		m_CityItem  = CSVCupCountryCitys.Instance().GetItem(selectCity.csvID);
		m_ResZc     = m_CityItem.arrResZc;
		
		m_kCityName.text = m_CityItem.strName;
		
		// The current value is wrapped in an NGUI colour tag, and [-] ends the colour.
		m_kChengFang.text = ConstString.UI_CupCountry_ChengFang + ":[fedc6f]" + StringHelper.NumberShorthand(selectCity.chengfang) + "[-] / " + StringHelper.NumberShorthand(m_CityItem.nCfMax);

		m_kIncreaseChengFang.text = getIncreaseNum().ToString();
		int nSubCf = m_CityItem.nCfMax - m_CityInfo.chengfang;
		// For example, a gain of 5 with nCfMax 100 and chengfang 97 shows 3.
		if(getIncreaseNum() > nSubCf)
		{
			m_kIncreaseChengFang.text = string.Empty + nSubCf;
		}
		_refreshNeedRes();
	}

    /// <summary>
    /// For each resource, a zero cost shows the cannot-use overlay and a blank label. Otherwise the
    /// label shows cost × steps, for example 10 × 3 = 30.
    /// </summary>
    private void _refreshNeedRes()
    {
        for (int i = 0; i < m_ResTypeCount; i++)
        {
            if (m_ResZc[i * 2] == 0)
            {
                m_kCannotUseTexture[i].SetActive(true);
                m_kZhuChengRes[i].text = string.Empty;
            }
            else
            {
                m_kCannotUseTexture[i].SetActive(false);
                m_kZhuChengRes[i].text = string.Empty + (m_ResZc[i * 2] * m_ZhuChengStall);
            }
        }
    }
}
