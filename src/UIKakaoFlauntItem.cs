/*
 * Shows one friend row in the flaunt list: Fill stores the account and shows avatar, name and
 * score. Update enables the send button only while the friend system reports no send in progress
 * and a zero cooldown.
 */
using UnityEngine;

public class UIKakaoFlauntItem : MonoBehaviour {

    public CP_ButtonControl m_kButton = null;
    public UILabel m_kZhanli = null;
    public UILabel m_kName = null;
    public GetWebImage m_kHead = null;

    string m_kAcccount;

    public void Fill(string account,string headurl,string name,int zhanli)
    {
        m_kAcccount = account;

        if (headurl != string.Empty)
        {
            m_kHead.url = headurl;
        }

        m_kName.text = name;
        m_kZhanli.text = zhanli.ToString();
    }

    void Update()
    {
        int cd = Singleton<SYSFriendSystemKK>.Instance().m_nFlauntTime;

        if (!Singleton<SYSFriendSystemKK>.Instance().m_bFlauntSending && cd == 0)
        {
            m_kButton.isEnabled = true;
            m_kButton.m_kLabel.text = ConstString.UI_KAKAOFLAUNT_BUTTON;
        }
        else
        {
            m_kButton.isEnabled = false;
            if (cd != 0)
            {
                // The cooldown is an end timestamp; e.g. an end of 1000 at time 990 shows "10s",
                // and a past end is clamped to "0s".
                int delta = cd - CSVUtility.GetTimeStamp();

                if (delta < 0)
                {
                    delta = 0;
                }

                m_kButton.m_kLabel.text = delta.ToString() + "s";
            }
        }
    }

    public string GetAccount()
    {
        return m_kAcccount;
    }
}
