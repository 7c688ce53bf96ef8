/*
 * Runs one adventure result through its panels. The message panel shows the opening text, and its
 * return picks the small, medium or big panel by adventure size. ShowAdventureReturn starts the
 * reward panel, and the medium and big panels call it on exit. RewardReturned starts a second
 * message pass whose return closes the adventure UI. The result is held here so every panel reads
 * the same data.
 */
using UnityEngine;

public class UIAdventure : MonoBehaviour
{
    public UIAdventureMsg m_kMsg;
    public UIAdventureReward m_kReward;
    public UIAdventureBig m_kBig;
    public UIAdventureMedium m_kMedium;
    public UIAdventureSmall m_kSmall;

    sanguoprotocol.SCAdventureResult m_kCurrentAdventureResult;

	void Start ()
    {
    }
	
	void Update ()
    {
	}

    /// <summary>
    /// The result is stored before the message panel runs because every later callback reads it.
    /// </summary>
    public void RunAdventure(sanguoprotocol.SCAdventureResult kAdventureResult)
    {
        m_kCurrentAdventureResult = kAdventureResult;
        m_kMsg.Run(m_kCurrentAdventureResult, UIAdventureMsg.AdventureMsgType.AMT_MESSAGE);
    }

    /// <summary>
    /// The message panel calls this on exit with the type it was showing; that type decides between
    /// a size panel and closing.
    /// </summary>
    public void ShowMsgReturned(UIAdventureMsg.AdventureMsgType eAMT)
    {
        if (eAMT == UIAdventureMsg.AdventureMsgType.AMT_MESSAGE)
        {
            CSVAdventure.Item advTable = CSVAdventure.Instance().GetItem(m_kCurrentAdventureResult.nAdventureID);
            // A size matching none of the three cases shows nothing further.
            if (advTable.nSize == (int)AdventureSize.ADVENTURE_SMALL_SIZE) // 小事件
            {
                m_kSmall.Run(m_kCurrentAdventureResult);
            }
            else if (advTable.nSize == (int)AdventureSize.ADVENTURE_MEDIUM_SIZE) // 中事件
            {
                m_kMedium.Run(m_kCurrentAdventureResult);
            }
            else if (advTable.nSize == (int)AdventureSize.ADVENTURE_BIG_SIZE) // 大事件
            {
                m_kBig.Run(m_kCurrentAdventureResult);
            }
        }
        else if (eAMT == UIAdventureMsg.AdventureMsgType.AMT_PLAYER_REWARD)
        {
            Singleton<UIManager>.Instance().CloseAdventureUI(m_kCurrentAdventureResult);
        }
    }

    /// <summary>
    /// On exit, the second message pass reaches the close branch of ShowMsgReturned.
    /// </summary>
    public void RewardReturned()
    {
        m_kMsg.Run(m_kCurrentAdventureResult, UIAdventureMsg.AdventureMsgType.AMT_PLAYER_REWARD);
    }

    public void ShowAdventureReturn()
    {
        m_kReward.Run(m_kCurrentAdventureResult);
    }

    enum BigAdventureState
    {
        BAS_SHOW_MESSAGE,
        BAS_SELECTION,
        BAS_SELECTED,
    }
}
