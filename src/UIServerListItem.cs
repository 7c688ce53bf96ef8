/*
 * Shows one server entry in a server list. SetServerInfo fills the platform, partition and state
 * labels and stores the server id. SetCharInfo adds a character marker. A click passes the stored
 * id to SYSServerSystem as the selected connection. The state background acts as a highlight: it
 * is hidden on Start and OnEnable, shown while pressed, and shown again by a click.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UIServerListItem : MonoBehaviour
{
	public UISprite m_kSprStateBG;
	public GameObject m_kLine;
	public UILabel m_kLabPlatformName;
	public UILabel m_kLabPartionName;
	public UILabel m_kLabState;
	public UILabel m_kLabLevel;
	public UISprite m_kSprCharType;

	UIServerList m_kRoot = null;
	string m_kServerID = string.Empty;
	
	// Use this for initialization
	void Start () 
	{
		m_kSprStateBG.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void SetServerInfo(UIServerList kRoot)
	{
		m_kRoot = kRoot;
	}
	
	public void SetServerInfo(string strPlat, string strServerID, string strPartion, int nState)
	{
		m_kLabPlatformName.text = strPlat;
		m_kLabPartionName.text = strPartion;
		m_kLabState.text = UTF8String.GetNetState(nState);
		m_kServerID = strServerID;
	}

	public void SetCharInfo(string strKey)
	{
		string strLevel = string.Empty;
		
		// The character config JSON is parsed into a string-to-string map, and the value stored
		// under strKey becomes strLevel. If the key is absent or parsing yields null, strLevel
		// stays empty.
		string jsargs = Singleton<ConfigSystem>.Instance().GetCharInfo(ConfigSystem.ConfigType.CharacterInfo);
		Dictionary<string,string> CharacterInfo = new Dictionary<string, string>();
		CharacterInfo = JsonMapper.ToObject<Dictionary<string,string>>(jsargs);
		if(CharacterInfo != null)
		{
			foreach (KeyValuePair<string,string> Info in CharacterInfo)
			{	
				if(Info.Key == strKey)
				{
					strLevel = Info.Value;
				}
			}
		}
		
		string spriteName = string.Empty;
		
		// Values "0" to "5" each select one of six head sprites; for example, "4" gives
		// W2_mani_head. Any other value, including an empty one, falls through to the text label
		// below instead.
		if( strLevel == "0" )
		{
			spriteName = "M1_mani_head";
		}
		else if( strLevel == "1" )
		{
			spriteName = "M2_mani_head";
		}
		else if( strLevel == "2" )
		{
			spriteName = "M3_mani_head";
		}
		else if( strLevel == "3" )
		{
			spriteName = "W1_mani_head";
		}
		else if( strLevel == "4" )
		{
			spriteName = "W2_mani_head";
		}
		else if( strLevel == "5" )
		{
			spriteName = "W3_mani_head";
		}
		
		if( spriteName != string.Empty )
		{
			m_kSprCharType.spriteName = spriteName;
			m_kSprCharType.gameObject.SetActive(true);
		}
		else
		{
			m_kLabLevel.text = ConstString.UI_Server_HasChar;
			m_kLabLevel.gameObject.SetActive(true);
		}
		
	}
	
	void OnEnable()
	{
		m_kSprStateBG.gameObject.SetActive(false);	
	}
	
	void OnPress(bool isPressed) 
	{
		if(isPressed)
		{
			m_kSprStateBG.gameObject.SetActive(true);	
		}
		else
		{
			m_kSprStateBG.gameObject.SetActive(false);	
		}
	}
	
	/// <summary>
	/// The selection uses whatever id was last given to SetServerInfo, which is still empty if only
	/// the root overload was called.
	/// </summary>
	void OnClick() 
	{
		SYSServerSystem.Instance().SetSelectConnectInfo(m_kServerID);
		m_kSprStateBG.gameObject.SetActive(true);
	}
}
