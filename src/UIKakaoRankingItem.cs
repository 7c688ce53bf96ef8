/*
 * One SDK-friend row. Fill sets the name, power, picture and the send, request and receive
 * buttons. Update counts cooldowns down, swaps the placeholder for the loaded picture and applies
 * pending SYSFriendSystem_Line changes. A row is filled either directly by its owner or through
 * RefreshData from a UIData. The send and receive handlers here act only for channel types from
 * PID_LINEANDRIOD to PID_LINEKOREANIOS.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIKakaoRankingItem : UIDragBaseItem {
	public UILabel m_kName;
	public UILabel m_kZhanli;
	public CP_ButtonControl m_kSend;
	public CP_ButtonControl m_kRequire;
	public CP_ButtonControl m_kGet;
	public CP_ButtonControl m_kFight;
	public GetWebImage m_kHead;
	public GameObject m_kDefault;
	public GameObject m_kPrompt;
	public GameObject m_kGroup;
	/// <summary>
	/// Row data read by RefreshData. sendcd and reqcd are cooldown end timestamps, and times is
	/// passed as Fill's times.
	/// </summary>
	public class UIData
	{
		public string account;
		public string name;
		public string headurl;
		public int nzhanli;
		public bool sameserver;
		public int sendcd;
		public int reqcd;
		public int times;
	}

	/// <summary>
	/// Cooldown end timestamps. A value of 0 means no cooldown, and Update then leaves the button
	/// alone.
	/// </summary>
	private int m_nRequireCD;
	private int m_nSendCD;
	public string account
	{
		get; set;
	}
	

	void Awake()
	{
		// The placeholder stays visible until the web image reports finish.
		m_kDefault.SetActive(true);
	}
	void Start()
	{
		UIEventListener.Get(m_kSend.gameObject).onClick += OnSendClick;
		UIEventListener.Get(m_kGet.gameObject).onClick += OnGetClick;
	}
	void Update () 
	{
		if(m_kHead.finish)
		{
			m_kDefault.SetActive(false);
		}
		{
			UpdateReq();
			UpdateSend();
		}
		UpdateLine();
	}
	/// <summary>
	/// When SYSFriendSystem_Line lists this account as dirty, refills the row from the friend info
	/// and removes the account from the dirty list. Power is set to 0, which hides the fight
	/// button.
	/// </summary>
	void UpdateLine()
	{
		List<string> dirty = Singleton<SYSFriendSystem_Line>.Instance().GetFriendDirty();
		if(dirty.Contains(account))
		{
			SYSFriendSystem_Line.AppFriends frinedf = Singleton<SYSFriendSystem_Line>.Instance().GetFriend();
			if(frinedf.friends.ContainsKey(account))
			{
                SYSFriendSystem_Line.FriendInfo info = frinedf.friends[account];
                UIData data = Data as UIData;
				if(data == null) return;
				data.account = info.line_id;
				data.name = info.line_name;
				data.headurl = info.line_profile_url;
				data.nzhanli = 0;
				data.sameserver = true;
				data.reqcd = 0;
				data.sendcd = info.send_cooldown;
				data.times = info.receive_cooldown;
				
				Fill(data.name, data.headurl, data.nzhanli, data.sameserver, 
				     data.sendcd, data.reqcd, data.times, false);
				account = data.account;
			}
			dirty.Remove(account);
		}
	}
	public void SetReqCD(int reqcd)
	{
		m_nRequireCD = reqcd;
		if(m_kRequire != null)
		{
			m_kRequire.isEnabled = false;
		}
	}
	public void Fill(string name, string headurl, int nzhanli,
	                 bool sameserver, int sendcd, int reqcd, int times, bool block)
	{
		// When IsKakao is true, names are cut to 10 and power is shown. Otherwise names are cut to
		// 15 and power is hidden.
		if(CSVUtility.IsKakao())
		{
			m_kName.text = CSVUtility.TruncName(name, 10);
			m_kZhanli.text = ConstString.PowerWithColon + nzhanli.ToString();
		}
		else
		{
			m_kName.text = CSVUtility.TruncName(name, 15);
			if(m_kZhanli != null)
			{
				m_kZhanli.gameObject.SetActive(false);
			}
		}
		
		if(m_kFight != null)
		{
			// A power of 0 hides the fight button.
			if(0 == nzhanli)
			{
				m_kFight.gameObject.SetActive(false);
			}
			else
			{
				m_kFight.gameObject.SetActive(true);
			}
		}
		
		// headurl
		if(headurl != string.Empty)
		{
			m_kHead.gameObject.SetActive(true);
			m_kHead.url = headurl;
		}
		else
		{
			m_kDefault.SetActive(true);
			m_kHead.gameObject.SetActive(false);
		}
		
		// group
		if(sameserver)
		{
			m_kPrompt.SetActive(false);
			m_kGroup.SetActive(true);
			// send
			if(CSVUtility.IsKakao())
			{
				// A non-zero sendcd disables the button and shows the time left. UpdateSend
				// re-enables the button once that time runs out.
				if(0 != sendcd)
				{
					m_nSendCD = sendcd;
					m_kSend.isEnabled = false;
					m_kSend.m_kLabel.text = caculatetime(sendcd);
				}
				else
				{
					m_nSendCD = 0;
					m_kSend.m_kLabel.text = ConstString.UI_KAKAORANKING_SEND;
					m_kSend.isEnabled = true;
				}
			}
			else
			{
				m_kSend.isEnabled = (0 == sendcd) ? true : false;
				m_kSend.m_kLabel.text = ConstString.SENDGIFT;
			}
			// require
			if(CSVUtility.IsKakao())
			{
				if(0 != reqcd)
				{
					m_nRequireCD = reqcd;
					m_kRequire.isEnabled = false;
					m_kRequire.m_kLabel.text = caculatetime(reqcd);
				}
				else
				{
					m_nRequireCD = 0;
					m_kRequire.m_kLabel.text = ConstString.UI_KAKAORANKING_REQUIRE;
					m_kRequire.isEnabled = true;
				}
			}
			
			//get
			if(CSVUtility.IsKakao())
			{
				m_kGet.m_kLabel.text = ConstString.UI_KAKAORANKING_GET + times.ToString();
				// With IsKakao, receive is enabled only while gifts are waiting. Otherwise it is
				// enabled when times is 0.
				if(0 == times)
				{
					m_kGet.isEnabled = false;
				}
				else
				{
					
					m_kGet.isEnabled = true;
				}
			}
			else
			{
				m_kGet.m_kLabel.text = ConstString.RECEIVEGIFT;
				m_kGet.isEnabled = (0 == times) ? true : false;
			}
		}
		else
		{
			m_kPrompt.SetActive(true);
			m_kGroup.SetActive(false);
		}
		
	}
	private void UpdateReq()
	{
		if(0 == m_nRequireCD) return;
		if(m_kRequire != null)
		{
			string time = caculatetime(m_nRequireCD);
			if(time == string.Empty)
			{
				m_nRequireCD = 0;
				m_kRequire.m_kLabel.text = ConstString.UI_KAKAORANKING_REQUIRE;
				m_kRequire.isEnabled = true;
			}
			else
			{
				m_kRequire.m_kLabel.text = time;
			}
		}
	}
	private void UpdateSend()
	{
		if(0 == m_nSendCD) return;
		string time = caculatetime(m_nSendCD);
		if(time == string.Empty)
		{
			m_nSendCD = 0;
			m_kSend.m_kLabel.text = ConstString.UI_KAKAORANKING_SEND;
			m_kSend.isEnabled = true;
		}
		else
		{
			m_kSend.m_kLabel.text = caculatetime(m_nSendCD);
		}
		
	}
	/// <summary>
	/// Formats the time left until timestamp cd as hours:minutes, with minutes counted from 1.
	/// Returns empty once the current timestamp reaches cd. Example: cd 3,700 seconds ahead gives
	/// 3,699 left, hour 1 and minute 1 + 1, so 1:2, while 60 seconds ahead gives 0:1.
	/// </summary>
	private string caculatetime(int cd)
	{
		int nRestCD =  cd - CSVUtility.GetTimeStamp() - 1;
		if(nRestCD < 0) return string.Empty;
		string str = string.Empty;
		int nHour = nRestCD / 3600;
		str = nHour.ToString();
		str += ConstString.Colon;
		int nMinute = (nRestCD % 3600) / 60;
		str += (nMinute + 1).ToString();
		return str;
	}
	/// <summary>
	/// Override of UIDragBaseItem that fills the row from Data when it is a UIData. Any other value
	/// leaves the row unchanged.
	/// </summary>
	protected override void RefreshData()
	{	
		UIData data = Data as UIData;
		if(data == null) return;
		Fill(data.name, data.headurl, data.nzhanli, data.sameserver, 
		     data.sendcd, data.reqcd, data.times, false);
		account = data.account;
	}

	void OnSendClick(GameObject go)
	{
		// Acts only when the SDK channel type lies within the enum range PID_LINEANDRIOD to
		// PID_LINEKOREANIOS inclusive, so the order of that enum matters.
		if((int)Singleton<SdkInterface>.Instance().Data.ChannelType < (int)FG_ChannelID.PID_LINEANDRIOD ||
		   (int)Singleton<SdkInterface>.Instance().Data.ChannelType > (int)FG_ChannelID.PID_LINEKOREANIOS)
		{
			return;
		}
		Singleton<SYSFriendSystem_Line>.Instance().SendGift(account);
	}
	void OnGetClick(GameObject go)
	{
		if((int)Singleton<SdkInterface>.Instance().Data.ChannelType < (int)FG_ChannelID.PID_LINEANDRIOD ||
		   (int)Singleton<SdkInterface>.Instance().Data.ChannelType > (int)FG_ChannelID.PID_LINEKOREANIOS)
		{
			return;
		}
		Singleton<SYSFriendSystem_Line>.Instance().ReceiveGift(account);
	}
}
