/*
 * Fills one row of the character list with a server's name, the player's character name and a
 * combat-power title, all looked up by server id. A click records that server as the connect
 * target and passes it to UIServerList.
 */
using UnityEngine;

public class UIServerCharDetailListItem : MonoBehaviour 
{
    public UILabel m_kLabServerName;
    public UILabel m_kLabPlayerName;
    public UILabel m_kLabZhanli;
    public UIServerList m_kServerList;


    private string m_ServerID;
    public void SetData(string serverId)
	{
        m_ServerID = serverId;

        SYSServerSystem.ServerCharDetail serverCharDetail = SYSServerSystem.Instance().GetServerCharDetailById(serverId);
        string platNameId = SYSServerSystem.Instance().GetServerNameByID(serverId);
        string prefix = ConstString.UI_Server_Char_Detail_Nochar;

        m_kLabServerName.text = platNameId;
        // When the server has no character detail, the name label shows the no-character text and
        // the power label is left empty.
        m_kLabPlayerName.text = (serverCharDetail == null) ? prefix : serverCharDetail.CharName;
        m_kLabZhanli.text = (serverCharDetail == null) ? string.Empty : SYSInfoSystem.Instance().GetZhanliTitle(serverCharDetail.ZhanLi);

        gameObject.SetActive(true);
	}

    private void OnClick()
    {
        SYSServerSystem.Instance().SetSelectConnectInfo(m_ServerID);
        m_kServerList.SelectServer(m_ServerID);
    }
}
