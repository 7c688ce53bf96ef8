/*
 * Shows one card tile in a challenge grid. SetCardID puts a portrait and name on the tile and
 * activates it, and a click sends the card ID up the hierarchy to ShowLevelPanel. ID 0 marks a
 * locked slot: it shows a placeholder portrait, and clicking it shows only a not-open notice.
 */
using UnityEngine;

public class UIChallengeBaseItem : MonoBehaviour
{
    public int m_kCardID;
    public UILabel m_kCardName;
   
    private UIPortraitById kChallengeCard;

    // Use this for initialization
	void Awake () 
    {
		
	}
    void Start()
    {
        UIEventListener.Get(base.gameObject).onClick += OnShowLevelPanel;
    }
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    void OnShowLevelPanel(GameObject kGo)
    {
		if (m_kCardID == 0)
		{
			SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Challenge_NotOpen);
			return;
		}
        base.SendMessageUpwards("ShowLevelPanel", m_kCardID);
    }

    public void SetCardID(int nId)
    {
        m_kCardID = nId;
        // The portrait is created once per tile and reused. Each call re-parents it and resets its
        // scale and position.
        if (kChallengeCard == null)
            kChallengeCard = UICardFactory.GetUIPortraitById();

        kChallengeCard.transform.parent = base.gameObject.transform;
        kChallengeCard.transform.localScale = new Vector3(1, 1, 1);
        kChallengeCard.transform.localPosition = new Vector3(0, 0, 0);

        if (nId != 0)
        {
            Card kCard = new Card(nId, 1);//宣言一个card类=》用nId初始化=》得到卡片信息
            kChallengeCard.SetCard(kCard);
            kChallengeCard.gameObject.SetActive(true);
            m_kCardName.text = "[EE5F00]" + kCard.Name() + "[-]";
        }
        else
        {
            ECardQuality nCardQuality;
            // The placeholder is Gold when the player owns no diamond card, and Diamond otherwise.
            int sear = Singleton<SYSCardSystem>.Instance().GetDiamondCard().Count;
            if (sear < 1)
				nCardQuality = ECardQuality.CQ_Gold;
			else
				nCardQuality = ECardQuality.CQ_Diamond;
            kChallengeCard.SetDefaultCard((int)nCardQuality);
            kChallengeCard.gameObject.SetActive(true);
            m_kCardName.text = ConstString.UI_Challenge_SecretCard;
        }
        this.gameObject.SetActive(true);
    }

    
}
