using ProtoBuf;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// Single-message result screen for small adventures; closing it hands control back to the root
/// through ShowAdventureReturn.
/// </summary>
public class UIAdventureSmall : MonoBehaviour {


    public UIAdventure m_kRoot;
    private sanguoprotocol.SCAdventureResult m_kSCAdventureResult = null;
    public UILabel m_kTitle;
    public GameObject m_kBtn = null;
    public UILabel m_kText;
    public UILabel m_kSenderName;
    public UITexture m_kTextureMain;
    public UILabel  m_kReward;
    public UITexture m_kBg;
    // The title's own text as the prefab gives it, kept before the player name is put in front.
    private string m_strTitle = null;
    // Use this for initialization
    void Start ()
    {
	    UIEventListener.Get(m_kBtn).onClick += OnClick;
	}

    void Update()
    {
        //方便贴图可以自动更新的做法
        m_kBg.MarkAsChanged();
    }

    public void Run(sanguoprotocol.SCAdventureResult kSCAdventureResult)
    {
        m_kSCAdventureResult = kSCAdventureResult;

        // The player name is put in front of the title's own text, so showing the screen again
        // doesn't repeat the name.
        if (m_strTitle == null)
        {
            m_strTitle = m_kTitle.text;
        }
        m_kTitle.text = PlayerData.Instance().GetPlayerName() + m_strTitle; //英雄的XXX

        CSVAdventure.Item adItem =CSVAdventure.Instance().GetItem(m_kSCAdventureResult.nAdventureID);
        CSVAdventureSmall.Item adSmall =CSVAdventureSmall.Instance().GetItem(adItem.nSizeID);

        m_kSenderName.text = adSmall.strSenderName;
        m_kText.text = adSmall.strMsgText;
        RenderUtility.LoadUITexture(m_kTextureMain, adSmall.strSprite,RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT,"UITexture/card_list/who");
        // Always shows reward number 1; this screen has only one reward.
        m_kReward.text = SYSAdventureSystem.GetShowRewardDesc(m_kSCAdventureResult.nAdventureID,1,true);
        gameObject.SetActive(true);
    }

    void OnClick(GameObject kGo)
    {
        Exit();
    }

    void Exit()
    {
        gameObject.SetActive(false);
        m_kRoot.ShowAdventureReturn();
    }

    void OnReturn()
    {
        Exit();
    }
}
