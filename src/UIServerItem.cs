/*
 * Displays one server entry: a partition label, a status texture chosen from a state number, and
 * an optional flag texture marking a new server or one holding the player's character. The
 * background sprite switches between button_1 and button_2 on press. A click stores the server id
 * as the connect choice and hands it to UIServerList, which then closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIServerItem : MonoBehaviour
{
    public UILabel m_kLabPartionName;
    public UITexture m_kState;
    public UIServerList m_kServerList;
    public UITexture m_kTexFlag;
    public UISprite m_kBg;

    string m_kServerID = string.Empty;

    /// <summary>
    /// Flag codes passed as serverIndex to SetServerId and SetServerInfo; a value of 0 hides the
    /// flag.
    /// </summary>
    private const int new_flag = 1;
    private const int user_flag = 2;
	
	List<int> kServerList = new List<int>();

    void Start()
    {
    }

    /// <summary>
    /// A value of 0 hides the flag object, and 1 or 2 shows it and loads a texture. Any other value
    /// leaves the flag as it was.
    /// </summary>
    private void SetFlag(int nType)
    {
        switch (nType)
        {
            case 0:
                m_kTexFlag.gameObject.SetActive(false);
                break;
            case new_flag:
                m_kTexFlag.gameObject.SetActive(true);

                RenderUtility.LoadUITexture(m_kTexFlag, "UI/Login/new", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                break;
            case user_flag:
                m_kTexFlag.gameObject.SetActive(true);

                RenderUtility.LoadUITexture(m_kTexFlag, "UI/Login/role", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                break;
            default:
                break;
        }
    }

    public void CancelChecked()
    {
        m_kBg.spriteName = "button_1";
    }

    /// <summary>
    /// Resets only the background, the id and the flag. The label and state texture keep whatever
    /// an earlier SetServerInfo call set.
    /// </summary>
    public void SetServerId( string strServerID,int serverIndex=0)
    {
        CancelChecked();
        m_kServerID = strServerID;
        SetFlag(serverIndex);
    }

    public void SetServerInfo( string strPlat, string strPartion, int nState, string strServerID,int serverIndex=0)
    {
        CancelChecked();

		m_kLabPartionName.text = strPartion;

        string state = GetState(nState);

        // The texture path is UI/Login/ plus the state name; for example, state 2 loads
        // UI/Login/bad.
        RenderUtility.LoadUITexture(m_kState, "UI/Login/" + state,RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);


        m_kServerID = strServerID;
        SetFlag(serverIndex);

        gameObject.SetActive(true);

    }

    /// <summary>
    /// Maps 0 to good, 1 to normal, 2 to bad and 3 to main. Any other number falls back to normal.
    /// </summary>
    private string GetState( int nType )
    {
        string strState = string.Empty;
        switch( nType )
        {
            case 0:
                strState = "good";
                break;
            case 1:
                strState = "normal";
                break;
            case 2:
                strState = "bad";
                break;
            case 3:
                strState = "main";
                break;
            default:
                strState = "normal";
                break;
        }

        return strState;
    }


    void OnClick()
    {
        SYSServerSystem.Instance().SetSelectConnectInfo( m_kServerID );
        m_kServerList.SelectServer( m_kServerID );
    }

    /// <summary>
    /// Pressing shows button_2, and releasing restores button_1, the same sprite that CancelChecked
    /// sets.
    /// </summary>
    public void OnPress( bool isPressed )
    {
        if( isPressed == true )
        {
            m_kBg.spriteName = "button_2";
        }
        else
        {
            m_kBg.spriteName = "button_1";
        }
        
    }

}
