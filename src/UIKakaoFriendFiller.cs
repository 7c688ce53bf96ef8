/*
 * Shows one friend row in an invite list. Fill sets the avatar, truncated name and invite button
 * state from an account and a cooldown end timestamp. Each frame Update hides the placeholder head
 * once the web image finishes, counts the cooldown down on the button label, and refills the row
 * when the Line friend system lists this account as changed. RefreshData refills from the UIData
 * held in Data, and an invite click asks the Line friend system to invite this account.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIKakaoFriendFiller : UIDragBaseItem {
    public CP_ButtonControl m_kBtnInvite = null;
    public UISprite m_kSprBtnBG = null;
    public GameObject m_kDefaultHeadBG = null;
    public UILabel m_kLabName = null;
    public GetWebImage m_kWebImage = null;

    string m_kAccount;
    float m_fDelta;
    int m_nCDTime;

    /// <summary>
    /// Row data held in Data; UpdateLine overwrites its fields from Line invite info but keeps
    /// block.
    /// </summary>
    public class UIData
    {
        public string account;
        public string headUrl;
        public string name;
        public bool block;
        public int cdTime;
    }

    void Awake()
    {
        m_kDefaultHeadBG.SetActive(true);
    }

    // Use this for initialization
    void Start () {
        UIEventListener.Get(m_kBtnInvite.gameObject).onClick += OnInviteClick;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (m_kWebImage.finish)
        {
            m_kDefaultHeadBG.SetActive(false);
        }
        UpdateLeftTime();
        UpdateLine();
	}

    void UpdateLine()
    {
        List<string> kUpdatedReq = Singleton<SYSFriendSystem_Line>.Instance().GetInviteDirty();

        // Only rows whose account is in the changed list refresh; the account is removed from that
        // list after handling, whether or not invite info was found.
        if (kUpdatedReq.Contains(this.m_kAccount))
        {

            SYSFriendSystem_Line.InvitableFriends kRequestAcc = Singleton<SYSFriendSystem_Line>.Instance().GetInvite();

            if(kRequestAcc.friends.ContainsKey(this.m_kAccount))
            {

                SYSFriendSystem_Line.InvitableFriend kInviteApply = kRequestAcc.friends[m_kAccount];

                UIData kData = Data as UIData;
                if (kData == null)
                {
                    return;
                }

                // The account may be replaced by the Line id here, so m_kAccount follows it after
                // Fill.
                kData.account = kInviteApply.line_id;
                kData.name = kInviteApply.line_name;
                kData.headUrl = kInviteApply.line_profile_url;
                kData.cdTime = kInviteApply.invite_cooldown;

                Fill(kData.account, kData.headUrl, kData.name, kData.block, kData.cdTime);
            }

            kUpdatedReq.Remove(this.m_kAccount);
        }
    }

    void OnInviteClick(GameObject go)
    {
        Singleton<SYSFriendSystem_Line>.Instance().InviteFriend(m_kAccount);
    }



    public void Fill(string account, string headUrl, string name, bool block, int cdTime)
    {
        m_kAccount = account;
        if (headUrl != string.Empty)
        {
            m_kWebImage.gameObject.SetActive(true);
            m_kWebImage.url = headUrl;
        }
        else
        {
            m_kWebImage.gameObject.SetActive(false);
            m_kDefaultHeadBG.SetActive(true);
        }

        if (CSVUtility.IsKakao())
        {
            m_kLabName.text = CSVUtility.TruncName(name, 5);
        }
        else
        {
            m_kLabName.text = CSVUtility.TruncName(name, 15);
        }


        // An end time at or before now counts as no cooldown, which gives an enabled button.
        if (cdTime <= CSVUtility.GetTimeStamp())
        {
            cdTime = 0;
        }

        m_nCDTime = cdTime;
        if (m_nCDTime == 0)
        {
            m_kBtnInvite.isEnabled = true;
            m_kBtnInvite.m_kLabel.text = ConstString.CanInvite;
        }
        else
        {
            m_kBtnInvite.isEnabled = false;
            m_kBtnInvite.m_kLabel.text = ConstString.CannotInvite;
        }

    }

    public void SetCD(int time)
    {
        m_nCDTime = time;
    }

    void UpdateLeftTime()
    {
        if (m_nCDTime == 0)
        {
            return;
        }

        int scd = m_nCDTime - CSVUtility.GetTimeStamp();

        // Once the end passes, the button reopens and the cooldown resets to zero, so later frames
        // return early.
        if (scd < 0)
        {
            m_kBtnInvite.isEnabled = true;
            m_kBtnInvite.m_kLabel.text = ConstString.CanInvite;
            m_nCDTime = 0;
            return;
        }
        else
        {
            // On the Line channel the label keeps the CannotInvite text instead of a countdown.
            if ((ChannelType)Singleton<SdkInterface>.Instance().Data.ChannelType >= ChannelType.ChannelType_Line && (ChannelType)Singleton<SdkInterface>.Instance().Data.ChannelType < ChannelType.ChannelType_Line+1)
            {
                return;
            }
            // Splits the remaining seconds; e.g. 90061 gives 1 day, 1 hour and 1 minute, and only
            // those three values go into the label.
            int day = scd / 86400;
            int hour = (scd % (86400 )) / 3600;
            int min = (scd % 3600) / 60;
            int cnt = scd % 60;
            m_kBtnInvite.m_kLabel.text = string.Format(ConstString.InviteCDTime , day, hour, min);
        }

    }

    public string GetAccount()
    {
        return m_kAccount;
    }

    protected override void RefreshData()
    {
        UIData kData = Data as UIData;
        if (kData == null)
        {
            return;
        }

        Fill(kData.account, kData.headUrl, kData.name, kData.block, kData.cdTime);
    }

}
