/*
 * Fills one guild flag row with server name, guild, ready time and creator. Passing null hides the
 * row, and RefreshUI uses that for unused pool slots.
 */
using UnityEngine;
using sanguoprotocol;

public class UICupCountryNoticeItem : MonoBehaviour
{
    public UILabel m_kLabServer;
    public UILabel m_kLabGuildName;
    public UILabel m_kLabTime;
    public UILabel m_kLabName;

    public void SetData(CCGuildFlag data)
    {
        if (data == null)
        {
            gameObject.SetActive(false);
            return;
        }

        m_kLabServer.text = Singleton<SYSCupCountrySystem>.Instance().GetServerName(data.serverId);  
        m_kLabGuildName.text = data.guildName;
        m_kLabTime.text = data.readyTime;
        m_kLabName.text = data.creatorName;
        
        gameObject.SetActive(true);
    }
}
