using UnityEngine;

/// <summary>
/// After the login: the player's record (SC_USER, kept by PlayerData) decides where the start goes
/// on. A player without a character goes to the character creation scene; one with a character,
/// or once the new one is made, enters the city.
/// </summary>
public partial class Game
{
    int m_nUserDirtyFlag = 0;

    void UpdateLogin()
    {
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_User);
        if (nFlag == m_nUserDirtyFlag)
        {
            return;
        }
        m_nUserDirtyFlag = nFlag;
        // The frames the client sends carry the player's id.
        m_iUID = (int)PlayerData.Instance().GetPlayerID();

        if (m_eCurScene != ELevel.LVL_Start && m_eCurScene != ELevel.LVL_CharCreate)
        {
            return;
        }
        // Data that was still on its way when the link was closed (a logout) takes no one anywhere.
        if (!m_kConnector.IsConnected())
        {
            return;
        }
        if (string.IsNullOrEmpty(PlayerData.Instance().GetPlayerName()))
        {
            if (m_eCurScene != ELevel.LVL_CharCreate)
            {
                Debug.Log("No character yet: character creation");
                LoadScene(ELevel.LVL_CharCreate, true, true, 0);
            }
            return;
        }
        Debug.Log("Player " + PlayerData.Instance().GetPlayerName() + " enters the city");
        Singleton<SdkInterface>.Instance().EnterGame(SYSServerSystem.Instance().GetEntryServerID(), PlayerData.Instance().GetPlayerID().ToString(), PlayerData.Instance().GetPlayerName());
        LoadScene(ELevel.LVL_Town, true, true, 1);
    }
}
