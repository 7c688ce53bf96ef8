using UnityEngine;
using sanguoprotocol;

/// <summary>
/// One guild flag over a city: the guild's name in the colour of the viewer's side (own faction or
/// enemy); an empty slot hides itself.
/// </summary>
public class UICupCountryMarkItem : MonoBehaviour
{
    public UILabel m_kLabGuildName;
    public UISprite m_kSprFlag;
    public Color m_kMyColor = Color.green;
    public Color m_kEnemyColor = Color.red;

    private int m_nIndex = 0;

    public void SetData(CCGuildFlag kFlag, bool bMyFaction, int nIndex)
    {
        m_nIndex = nIndex;
        if (kFlag == null)
        {
            gameObject.SetActive(false);
            return;
        }

        if (m_kLabGuildName != null)
        {
            m_kLabGuildName.text = kFlag.guildName;
            m_kLabGuildName.color = bMyFaction ? m_kMyColor : m_kEnemyColor;
        }
        if (m_kSprFlag != null)
        {
            m_kSprFlag.color = bMyFaction ? m_kMyColor : m_kEnemyColor;
        }
        gameObject.SetActive(true);
    }

    public int GetIndex()
    {
        return m_nIndex;
    }
}
