/*
 * Fills a list entry for a challenge material. For RT_ChallengeItems, RefreshData finds the card
 * whose material is this item, writes up to five owned-over-needed labels from matching
 * CSVChallenge rows, and shows that card's portrait and name. A click asks for confirmation and
 * then opens the boss challenge screen on that card.
 */
using UnityEngine;

public class UIPlayerResCardItem : UIDragBaseItem
{
	/// <summary>
	/// RefreshData casts the base Data to this type.
	/// </summary>
	public class ResourceItemData
	{
		public ERewardType	rewardType;
		public int			iCsvID;
	}
	
	private ERewardType	m_eRewardType;
	private int			m_iItemCsvID;
	/// <summary>
	/// Set by TryGetCardIdByMaterialId, 0 when no card matches; OnConfirm opens the challenge for
	/// it.
	/// </summary>
	private int			m_nCardID;
	
	public GameObject m_kIconPos;
	public UILabel m_kLabCardName;
	private UIPortraitById kChallengeCard;

	private const int CHALLENGE_ITEM_COUNT = 5;
	public UILabel[]	m_kLabChallenge = new UILabel[CHALLENGE_ITEM_COUNT];

	void Start()
	{
        UIEventListener.Get(gameObject).onClick += OnItemClicked;
	}

	protected override void RefreshData()
	{
		ResourceItemData vData = Data as ResourceItemData;
		m_eRewardType = vData.rewardType;
		m_iItemCsvID = vData.iCsvID;
        
		// Other reward types leave the entry unchanged.
		if (m_eRewardType == ERewardType.RT_ChallengeItems)
		{
			if (!TryGetCardIdByMaterialId(m_iItemCsvID, out m_nCardID))
				return;
			
			CSVCard.Item cardItem = CSVCard.Instance().GetItem(m_nCardID);
			if(cardItem == null)
				return;

			// The material id is itself a CSVCard row; its nUncommon picks the set of five label
			// names.
			CSVCard.Item challengeItem = CSVCard.Instance().GetItem(m_iItemCsvID);
			string[] ChallengeName = new string[5];
			// Values other than 2 or 3 leave the names null, which string.Format writes as empty
			// text.
			switch(challengeItem.nUncommon)
			{
				case 2:
                    ChallengeName[0] = ConstString.UI_Challenge_JueXing_Yong;
                    ChallengeName[1] = ConstString.UI_Challenge_JueXing_Zhi;
                    ChallengeName[2] = ConstString.UI_Challenge_JueXing_Li;
                    ChallengeName[3] = ConstString.UI_Challenge_JueXing_Ti;
                    ChallengeName[4] = ConstString.UI_Challenge_JueXing_Xin;
					break;
				case 3:
                    ChallengeName[0] = ConstString.UI_Challenge_DuoTian_Yong;
                    ChallengeName[1] = ConstString.UI_Challenge_DuoTian_Zhi;
                    ChallengeName[2] = ConstString.UI_Challenge_DuoTian_Li;
                    ChallengeName[3] = ConstString.UI_Challenge_DuoTian_Ti;
                    ChallengeName[4] = ConstString.UI_Challenge_DuoTian_Xin;
					break;
			}
			int nIndex = 0;
			// Takes up to five CSVChallenge rows, in m_kItems enumeration order, whose nCardID
			// equals the material id; label i gets the i-th match.
			foreach (System.Collections.Generic.KeyValuePair<int, CSVChallenge.Item> item in CSVChallenge.Instance().m_kItems)
            {
				CSVChallenge.Item cssv = item.Value;
				if (cssv.nCardID == m_iItemCsvID && nIndex < CHALLENGE_ITEM_COUNT)
				{
					int nNeedNum = cssv.nNeedItemNum;
					int nOwnerNum = Singleton<SYSChallengeSystem>.Instance().GetChallengeItems(cssv.id);
        
					// Owned below needed gets one color tag, otherwise another; 3 owned of 10
					// gives the name, the tag, then 3[-]/10.
					if(nOwnerNum < nNeedNum)
					{
						m_kLabChallenge[nIndex].text = string.Format("{0} {1}{2}[-]/{3}",ChallengeName[nIndex],"[F64848]",nOwnerNum,nNeedNum);
					}
					else
					{
						m_kLabChallenge[nIndex].text = string.Format("{0} {1}{2}[-]/{3}",ChallengeName[nIndex],"[3AD534]",nOwnerNum,nNeedNum);
					}
					nIndex ++;
				}
			}
			
			// The portrait is fetched once, then on each refresh it is reparented at the icon
			// origin with unit scale.
			if (kChallengeCard == null)
			{
                kChallengeCard = UICardFactory.GetUIPortraitById();
			}
			kChallengeCard.transform.parent = m_kIconPos.transform;
			kChallengeCard.transform.localScale = new Vector3(1f, 1f, 1f);
            kChallengeCard.transform.localPosition = new Vector3(0f, 0f, 0f);

			// Shows the card found from the material, not the material row itself.
			Card card = new Card(m_nCardID, 1, 0);
			kChallengeCard.SetCard(card);


			kChallengeCard.gameObject.SetActive(true);
			m_kLabCardName.text = "[FEDC6F]" + cardItem.strName + "[-]";
		}
    }

	/// <summary>
	/// Scans all cards and returns the first whose nMaterialID matches, so with duplicates the
	/// enumeration order decides which card is returned.
	/// </summary>
	private bool TryGetCardIdByMaterialId(int nMaterialId, out int nCardId)
	{
		nCardId = 0;
		foreach(System.Collections.Generic.KeyValuePair<int, CSVCard.Item> item in CSVCard.Instance().m_kItems)
		{
			CSVCard.Item cssv = item.Value;
			if(nMaterialId == cssv.nMaterialID)
			{
				nCardId = cssv.id;
				return true;
			}
		}
		return false;
	}

    void OnItemClicked(GameObject kgo)
    {
        Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_PlayerResource_AskChallenge, OnConfirm, null);
    }

    void OnConfirm()
    {
        UIChallenge uiChallenge = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BOSS_CHALLENGE, -1, -1).GetComponent<UIChallenge>();
        uiChallenge.ShowLevelPanel(m_nCardID);
        uiChallenge.SetUICloseStyle(true);
    }
}
