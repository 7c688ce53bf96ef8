/*
 * Shows one friend row: name, card and friend skill, received gift count, zhanli title, portrait,
 * online state and last login, with the row greyed when offline. UIFriend binds each pooled row
 * with Init and then SetData. A click on the row reports its player ID, index and name back
 * through SetSelectFriend, and SetSelectData swaps the highlight sprite.
 */
using UnityEngine;
using sanguoprotocol;

public class UIFriendBaseItem : MonoBehaviour {

    public UILabel m_kLabPlayerName;
    public UILabel m_kLabZhanliLevel;
    public UILabel m_kLabGiftCount;
    public UILabel m_kLabCardName;
    public UILabel m_kLabLastLogin;
    private UIPortraitById m_kHead;
    public UISprite m_kSprState;
    public UISprite m_kSprSelect;
    private int m_iPlayerID;
    private int m_iIndex;
    private const int Max_Gift_Count = 3;
    private string m_strName;
    private UIFriend m_kUIFriend;

	// Use this for initialization
	void Start () {
	
	}
	void OnDestroy(){
		m_kUIFriend = null;
	}
    public void Init(UIFriend rFriend, int iIndex)
    {
        m_kUIFriend = rFriend;
        m_iIndex = iIndex;
    }

    public void SetData(FriendData rData)
    {
        // The ID is reset first, so a null row or an unknown card leaves it at 0, which the
        // owner's buttons reject.
        m_iPlayerID = 0;
		if (rData == null)
			return;

        m_strName = rData.strName;

        m_kLabPlayerName.text = m_strName;
		// On a LAN connection the player ID is appended to the name.
		if (SYSServerSystem.Instance().BeConnectLan) {
			m_kLabPlayerName.text += rData.iPlayerID;
		}

       
		// The portrait is created once per row and kept hidden until the data below is complete.
		if (m_kHead == null)
		{
			m_kHead = UICardFactory.GetUIPortraitById();
			m_kHead.gameObject.SetActive(false);
			m_kHead.transform.parent=gameObject.transform;
			m_kHead.transform.localScale = new Vector3(1,1,1);
			m_kHead.transform.localPosition = new Vector3 (-180,0,-5);
		}

        CSVCard.Item cCard = CSVCard.Instance().GetItem(rData.iCardID);
        // An unknown card stops here, leaving the portrait hidden and the row's active state
        // unchanged.
        if (cCard == null)
            return;
            
        m_kLabCardName.text = string.Format(ConstString.UI_FRIEND_FriendCard, cCard.strName);

		SYSBattleSystem.CSVSkillItem rFriendTroop = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(rData.iSkill);
		if (rFriendTroop != null)
			m_kLabCardName.text += '\n' + string.Format(ConstString.FriendTroopSkillDesFormat,ConstString.FriendSkill, rFriendTroop.strName);

		// Received gifts are shown over a fixed 3, e.g. "2/3".
		m_kLabGiftCount.text = rData.iReciveGiftCount.ToString() + "/" + Max_Gift_Count;
        m_kHead.SetId(rData.iCardID);
        m_iPlayerID = rData.iPlayerID;

        m_kLabZhanliLevel.text = SYSInfoSystem.Instance().GetZhanliTitle(rData.iZhanli);
        // Online rows get white labels, a normal portrait and the online sprite; offline rows get
        // grey 0.6 labels, a grey portrait and the offline sprite. Inactive child labels are
        // recoloured too.
        if (rData.bOnLine > 0)
        {
            m_kHead.SetGray(false);
            m_kSprState.spriteName = "friend_btm_01";

            UILabel [] rArray =  gameObject.GetComponentsInChildren<UILabel>(true);
            if (rArray != null)
            {
                for (int i = 0; i < rArray.Length; ++i)
                {
                    rArray[i].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
            }
        }
        else
        {
            m_kHead.SetGray(true);
            m_kSprState.spriteName = "friend_btm_02";

            UILabel[] rArray = gameObject.GetComponentsInChildren<UILabel>(true);
            if (rArray != null)
            {
                for (int i = 0; i < rArray.Length; ++i)
                {
                    rArray[i].color = new Color(0.6f, 0.6f, 0.6f, 1.0f);
                }
            }
        }
		UIPortrait UIP = m_kHead.GetComponent<UIPortrait> ();
		if (UIP == null)
			return;
		UIP.SetTopListFx (false);
		// The top-list effect is shown only for rank 1 in the zhanli ranking.
		if (rData.iRankType >= 0 && rData.iRankType == (int)RankType.RankType_Zhanli && rData.iRankNum == 1)
			UIP.SetTopListFx (true);
        m_kHead.gameObject.SetActive(true);

        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, -5);

        string strLastLogin = string.Empty;
        if (rData.bOnLine > 0)
        {
            strLastLogin = "[00BB00]" + ConstString.UI_Friend_LastLogin01 + "[-]";
        }
        else
        {
            uint LastOnlineTime = (uint)rData.iLastOnlineTime;
            // A time of 0 gives no text. Otherwise the minutes since that time are formatted, with
            // a callback note added when nCanCallReturn is set.
            if (LastOnlineTime == 0)	
            {
                strLastLogin = string.Empty;
            }
            else
            {
                int iTimeDifferentInMinute = Singleton<UT_TimeSystem>.Instance().GetServerTimeSpan(LastOnlineTime);

                strLastLogin = string.Format(ConstString.UI_FRIEND_LAST_LOGIN, UTF8String.GetTimeDes(iTimeDifferentInMinute), rData.nCanCallReturn ? ConstString.UI_PLAYRE_RETURN_CAN_CALLBACK : string.Empty);
            }
        }

        m_kLabLastLogin.text = strLastLogin;
        gameObject.SetActive(true);
    }

    void OnClick()
    {
        if (m_kUIFriend != null)
        {
            m_kUIFriend.SetSelectFriend(m_iPlayerID, m_iIndex, m_strName);
        }
    }

    public void SetSelectData(bool bSelect)
    {
        if (bSelect)
        {
            m_kSprSelect.spriteName = "friend_btm_bg_03";
        }
        else
        {
            m_kSprSelect.spriteName = "friend_btm_bg_04";
        }
    }
    
}
