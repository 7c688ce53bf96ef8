/*
 * Single-screen panel for a medium adventure. Run fills the title, the text, an optional
 * background and the reward description from the adventure's tables. A click hides the panel and
 * tells the root to start the reward panel.
 */
using UnityEngine;

public class UIAdventureMedium : MonoBehaviour {
    public UIAdventure m_kRoot;
    sanguoprotocol.SCAdventureResult m_kSCAdventureResult;

    public GameObject m_kBtn;
    public UILabel m_kTitle;
    public UILabel m_kText;
    public UITexture m_kBg;
    public UILabel m_kReward;

    void Start () 
    {
        UIEventListener.Get(m_kBtn).onClick += OnClick;
    }

    void Update () 
    {
	}

    public void Run(sanguoprotocol.SCAdventureResult kSCAdventureResult)
    {
        m_kSCAdventureResult = kSCAdventureResult;

        CSVAdventure.Item advTable = CSVAdventure.Instance().GetItem(m_kSCAdventureResult.nAdventureID);
        m_kTitle.text = advTable.strTitle;

        CSVAdventureMedium.Item mediumTable = CSVAdventureMedium.Instance().GetItem(advTable.nSizeID);
        m_kText.text = mediumTable.strMsgText;

        string strTexturePath = mediumTable.strSprite;
        // An empty path leaves whatever background texture was already there.
        if (strTexturePath != string.Empty)
        {
            RenderUtility.LoadUITexture(m_kBg, strTexturePath, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }

        // Only the reward of entry 1 is described.
        m_kReward.text = SYSAdventureSystem.GetShowRewardDesc(m_kSCAdventureResult.nAdventureID, 1, true);

        this.gameObject.SetActive(true);
    }

    void OnClick(GameObject kGo)
    {
        Exit();
    }

    void Exit()
    {
        this.gameObject.SetActive(false);
        m_kRoot.ShowAdventureReturn();
    }

    void OnReturn()
    {
        Exit();
    }
}
