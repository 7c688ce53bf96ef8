/*
 * SetData fills every label from one ranking entry and keeps that entry for GetData. A null entry
 * goes to SetEmpty, which blanks the same labels, hides the content and the self marker, and
 * clears the stored entry. SetEmpty leaves the row's own active state unchanged.
 */
using UnityEngine;

/// <summary>
/// One row of a ranking board: rank, player name, guild and server, power, and the board's own
/// columns (param1 to param3); the player's own row is marked. An empty row shows nothing.
/// </summary>
public class UITopRankItem : MonoBehaviour
{
    public UILabel m_kLabRank;
    public UILabel m_kLabName;
    public UILabel m_kLabGuild;
    public UILabel m_kLabZhanli;
    /// <summary>
    /// Matched by position to param1, param2 and param3. Labels past the third are not written by
    /// SetData but are blanked by SetEmpty.
    /// </summary>
    public UILabel[] m_kLabParams = new UILabel[3];
    public GameObject m_kObjSelf;
    public GameObject m_kContent;

    private SYSRankingSystem.TopListItem m_kData;

    public void SetData(SYSRankingSystem.TopListItem kItem, ERankType eType)
    {
        m_kData = kItem;
        if (kItem == null)
        {
            SetEmpty();
            return;
        }
        if (m_kContent != null)
        {
            m_kContent.SetActive(true);
        }
        UT_UIHelper.SetText(m_kLabRank, kItem.rank.ToString());
        UT_UIHelper.SetText(m_kLabName, kItem.playername);
        UT_UIHelper.SetText(m_kLabGuild, kItem.guildName);
        UT_UIHelper.SetText(m_kLabZhanli, kItem.maxZhanli.ToString());
        string[] arrParams = new string[] { kItem.param1, kItem.param2, kItem.param3 };
        for (int i = 0; i < m_kLabParams.Length && i < arrParams.Length; ++i)
        {
            // A null param shows as empty text.
            UT_UIHelper.SetText(m_kLabParams[i], arrParams[i] ?? string.Empty);
        }
        if (m_kObjSelf != null)
        {
            // The marker shows only when the entry's player id equals the local player's id.
            m_kObjSelf.SetActive(kItem.playerID == PlayerData.Instance().GetPlayerID());
        }
        // Only SetData activates the row. SetEmpty never hides or shows it.
        gameObject.SetActive(true);
    }

    public void SetEmpty()
    {
        m_kData = null;
        if (m_kContent != null)
        {
            m_kContent.SetActive(false);
        }
        UT_UIHelper.SetText(m_kLabRank, string.Empty);
        UT_UIHelper.SetText(m_kLabName, string.Empty);
        UT_UIHelper.SetText(m_kLabGuild, string.Empty);
        UT_UIHelper.SetText(m_kLabZhanli, string.Empty);
        for (int i = 0; i < m_kLabParams.Length; ++i)
        {
            UT_UIHelper.SetText(m_kLabParams[i], string.Empty);
        }
        if (m_kObjSelf != null)
        {
            m_kObjSelf.SetActive(false);
        }
    }

    public SYSRankingSystem.TopListItem GetData()
    {
        return m_kData;
    }
}
