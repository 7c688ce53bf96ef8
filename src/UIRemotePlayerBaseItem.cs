/*
 * One row in the remote player list. It shows the player's name, power-level title, core warrior
 * portrait, and the card name with a skill line under it. Clicking the row passes the stored
 * player id to the owning UIRemotePlayers panel, which requests that player's detailed info. When
 * detailed info is already cached, its full warrior card is used for the portrait. Otherwise the
 * portrait is built from the CSV id alone.
 */
using UnityEngine;

public class UIRemotePlayerBaseItem : MonoBehaviour
{
    public UIRemotePlayers      m_kPanelBase;
    public UILabel              m_kLabPlayerName;
    public UILabel              m_kLabZhanliLevel;
    public UILabel              m_kLabCardName;


    private UIPortraitById      m_kPortrait;
    private uint                m_uiPlayerID;
    private SYSRemotePlayerSystem.RemotePlayerDetailedInfo m_kPlayerInfo;
    void Start()
    {

    }

    void OnClick()
    {
        // m_uiPlayerID is set only in FillRemotePlayerBaseItem, so a click before filling sends 0.
        m_kPanelBase.OnReqRemotePlayerDetailedInfo(m_uiPlayerID);
    }
    public void FillRemotePlayerBaseItem(SYSRemotePlayerSystem.RemotePlayer kRemotePlayer)
    {
        m_uiPlayerID = kRemotePlayer.playerid;
        m_kLabPlayerName.text = kRemotePlayer.playername;
        m_kLabZhanliLevel.text = SYSInfoSystem.Instance().GetZhanliLevelTitle(kRemotePlayer.zhanLevel);

        // This can be null when the player's details haven't been fetched yet. In that case the
        // loop below is skipped and the portrait falls back to SetId.
        SYSRemotePlayerSystem.RemotePlayerDetailedInfo kDetailedInfo = Singleton<SYSRemotePlayerSystem>.Instance().GetRemotePlayerDetailedInfo(m_uiPlayerID);

        // Display Core Warrior Portrait
        if( null == m_kPortrait )
        {
            // The portrait is created once and reused on later fills. It is parented to this row
            // and placed 200 units to the left, slightly in front.
            m_kPortrait = UICardFactory.GetUIPortraitById();
            m_kPortrait.transform.parent = this.gameObject.transform;
            m_kPortrait.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
            m_kPortrait.transform.localPosition = new Vector3( -200.0f, 0, -5.0f );
        }

        // A core warrior card id of 0 means there is none, so the portrait is hidden and the card
        // name cleared.
        if( 0 == kRemotePlayer.coreWarriorCardId )
        {
            m_kPortrait.gameObject.SetActive( false );
            m_kLabCardName.text = string.Empty;
        }
        else
        {
            Card kCard = null;
            if( null != kDetailedInfo )
            {
                // Looks for the warrior card whose CSV id matches the core warrior id, skipping
                // empty slots. The first match wins.
                for( int i = 0; i < kDetailedInfo.m_kWarriorCards.Length; ++i )
                {
                    if( null != kDetailedInfo.m_kWarriorCards[ i ] )
                    {
                        if( kDetailedInfo.m_kWarriorCards[ i ].GetCsvId() == kRemotePlayer.coreWarriorCardId )
                        {
                            kCard = kDetailedInfo.m_kWarriorCards[i];
                            break;
                        }
                    }
                }
            }
            
            if( kCard != null)
            {
                m_kPortrait.SetCard( kCard );
            }
            else
            {
                m_kPortrait.SetId( kRemotePlayer.coreWarriorCardId );
            }
            
            m_kPortrait.gameObject.SetActive( true );
            // Names
            CSVCard.Item kCardItem = CSVCard.Instance().GetItem( kRemotePlayer.coreWarriorCardId );
            // Without a CSV entry the method stops here, so the name label keeps the text it had
            // before this fill.
            if( null == kCardItem )
            {
                return;
            }

            // The NGUI colour tag tints only the prefix text. The [-] tag restores the label's own
            // colour before the card name.
            m_kLabCardName.text = "[fed655]" + ConstString.CharInfContent24 + "[-]" + kCardItem.strName;

            // Skills
            SYSBattleSystem.CSVSkillItem kSkillItem = Singleton<SYSBattleSystem>.Instance().GetCSVSkill( kRemotePlayer.coreWarriorSkillId );
            if( null != kSkillItem )
            {
                // For Thai, English and Vietnamese the second line shows the skill name. Every
                // other language shows the skill's brief text.
                switch( Singleton<SdkInterface>.Instance().Data.Language )
                {
                    // Skill Name
                    case RegionLanguage.Thailand:
                    case RegionLanguage.English:
                    case RegionLanguage.Vietnam:
                        m_kLabCardName.text = m_kLabCardName.text + "\n" + string.Format( ConstString.FriendTroopSkillDesFormat, ConstString.FriendSkill, kSkillItem.strName );
                        break;
                    // Skill Descrption
                    default:
                        m_kLabCardName.text = m_kLabCardName.text + "\n" + string.Format( ConstString.FriendTroopSkillDesFormat, ConstString.FriendSkill, kSkillItem.strBrife );
                        break;
                }
            }
        }
    }
}
