/*
 * Shows how many have joined an activity, with a join button that is hidden when SetData gets no
 * activity; OnJoin joins the stored activity id and opens its full-screen UI.
 */
using UnityEngine;

public class UIGuildYellowBattleItem : MonoBehaviour
{
	public GameObject m_kBtnJoin;
	public UILabel m_kJoinCount;
	int nActivityId;
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(m_kBtnJoin).onClick += OnJoin;
	}
	
	public void SetData(SYSActivityYellowBattle kYellwoActivity,int nCount)
	{
		m_kJoinCount.text = ConstString.UI_GuildJoinNum + ": " + nCount;
		if (kYellwoActivity == null)
		{
            m_kBtnJoin.SetActive(false);
			return ;
		}
		// OnJoin uses the stored id, and the button only shows after the id is set.
		nActivityId = kYellwoActivity.m_iAcivityID;
        m_kBtnJoin.SetActive(true);
	}
    
    public void OnJoin(GameObject kGo)
    {
		Singleton<SYSActivitySystem>.Instance().JoinActivity(nActivityId);
		GameObject uiObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Activity_YellowBattle, -1, -1);
    }
}
