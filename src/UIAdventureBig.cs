/*
 * Plays a big adventure as a click-driven state machine. It opens with a prologue. For each entry
 * of the result list it shows a message, runs the lantern and gives an outcome line, and it ends
 * with closing text. Each button click advances one state, and the current entry index selects
 * 1-based text and reward rows. After the last entry, the end state exits back to the root, which
 * starts the reward panel.
 */
using UnityEngine;

public class UIAdventureBig : MonoBehaviour 
{
    public UIAdventure m_kRoot;

    sanguoprotocol.SCAdventureResult m_kSCAdventureResult;

    enum BigAdventureState
    {
        BAS_PROLOGUE,
        BAS_MESSAGE,
        BAS_LANTERN,
        BAS_RESULT,
        BAS_END,
    }

    /// <summary>
    /// Reset by Run, so a new adventure starts again from the prologue.
    /// </summary>
    BigAdventureState m_eCurState = BigAdventureState.BAS_PROLOGUE;

    /// <summary>
    /// Zero-based index into the result list; table lookups use this value plus one.
    /// </summary>
    int m_nCurIndex = 0;

    public UILantern m_kLantern;
    public GameObject m_kBtn;
    public UILabel m_kTopText;
    public UILabel m_kBottomText;

    void Start()
    {
        UIEventListener.Get(m_kBtn).onClick += OnClick;
    }

    /// <summary>
    /// OnClick reads the stored result, so this must run before any click.
    /// </summary>
    public void Run(sanguoprotocol.SCAdventureResult kSCAdventureResult)
    {
        m_kSCAdventureResult = kSCAdventureResult;
        m_eCurState = BigAdventureState.BAS_PROLOGUE;
        m_nCurIndex = 0;

        CSVAdventure.Item advTable = CSVAdventure.Instance().GetItem(m_kSCAdventureResult.nAdventureID);
        CSVAdventureBig.Item bigTable = CSVAdventureBig.Instance().GetItem(advTable.nSizeID);
        m_kTopText.text = advTable.strTitle;
        m_kBottomText.text = bigTable.strPrologue;

        this.gameObject.SetActive(true);
        // The lantern stays hidden until the click that leaves the message state.
        m_kLantern.SetActive(false);
    }

    void ShowMessage()
    {
        
    }

    void OnClick(GameObject kGo)
    {
        if (m_eCurState == BigAdventureState.BAS_PROLOGUE) // 序曲
	    {
            On_BAS_PROLOGUE();
	    }
        else if (m_eCurState == BigAdventureState.BAS_MESSAGE) // 信息
        {
            On_BAS_MESSAGE();
        }
        else if (m_eCurState == BigAdventureState.BAS_LANTERN) // 灯笼
        {
            On_BAS_LANTERN();
        }
        else if (m_eCurState == BigAdventureState.BAS_RESULT) // 结果
        {
            On_BAS_RESULT();
        }
        else if (m_eCurState == BigAdventureState.BAS_END) // 结尾
        {
            On_BAS_END();
        }
    }

    void On_BAS_PROLOGUE()
    {
        m_kBottomText.text = SYSAdventureSystem.GetMsgText(m_kSCAdventureResult.nAdventureID, m_nCurIndex + 1);
        m_eCurState = BigAdventureState.BAS_MESSAGE;
    }

    void On_BAS_MESSAGE()
    {
        // Entry states map to the lantern flags. Superior sets both true, General sets only
        // bContain, and No clears both; any other value keeps both true.
        m_kBottomText.text = SYSAdventureSystem.GetRewardDesc(m_kSCAdventureResult.nAdventureID, m_nCurIndex + 1);

        bool bContain = true;
        bool bFind = true;
        if (m_kSCAdventureResult.nAdventureResultList[m_nCurIndex] == (int)SYSAdventureSystem.ESelectState.ESS_Superior)
        {
            bContain = bFind = true;
        }
        else if (m_kSCAdventureResult.nAdventureResultList[m_nCurIndex] == (int)SYSAdventureSystem.ESelectState.ESS_General)
        {
            bContain = true;
            bFind = false;
        }
        else if (m_kSCAdventureResult.nAdventureResultList[m_nCurIndex] == (int)SYSAdventureSystem.ESelectState.ESS_No)
        {
            bContain = bFind = false;
        }
        // The lantern's start and end counts come from config row 0.
        int nCount = CSVAdventureBigConfig.Instance().GetItem(0).nBeginID;
        int nFinalCount = CSVAdventureBigConfig.Instance().GetItem(0).nEndID;

        m_kLantern.SetActive(true);

        string strItemName = SYSAdventureSystem.GetRewardName(m_kSCAdventureResult.nAdventureID, m_nCurIndex + 1);

        // The lantern keeps running until the next click calls Stop.
        m_kLantern.Run(bContain, bFind, 5, nCount, nFinalCount, 0.1f, strItemName);

        m_eCurState = BigAdventureState.BAS_LANTERN;
    }

    void On_BAS_LANTERN()
    {
        m_kLantern.Stop();
        // The outcome text depends on this entry's state; a value matching neither branch leaves
        // the reward description in place.
        if (m_kSCAdventureResult.nAdventureResultList[m_nCurIndex] == (int)SYSAdventureSystem.ESelectState.ESS_Superior
            || m_kSCAdventureResult.nAdventureResultList[m_nCurIndex] == (int)SYSAdventureSystem.ESelectState.ESS_No)
        {
            m_kBottomText.text = ConstString.Congratulations + m_kLantern.GetCurName() + ConstString.Got + SYSAdventureSystem.GetRewardName(m_kSCAdventureResult.nAdventureID, m_nCurIndex + 1);
        }
        else if (m_kSCAdventureResult.nAdventureResultList[m_nCurIndex] == (int)SYSAdventureSystem.ESelectState.ESS_General)
        {
            m_kBottomText.text = ConstString.Regret;
        }

        m_eCurState = BigAdventureState.BAS_RESULT;
    }

    /// <summary>
    /// With two entries, the index becomes 1 after the first outcome and the next message shows.
    /// After the second outcome it becomes 2, equal to the count, so the end text shows and the
    /// next click exits.
    /// </summary>
    void On_BAS_RESULT()
    {
        m_nCurIndex++;
        if (m_nCurIndex >= m_kSCAdventureResult.nAdventureResultList.Count)
        {
            m_kLantern.SetActive(false);
            CSVAdventure.Item advTable = CSVAdventure.Instance().GetItem(m_kSCAdventureResult.nAdventureID);
            CSVAdventureBig.Item bigTable = CSVAdventureBig.Instance().GetItem(advTable.nSizeID);
            m_kBottomText.text = bigTable.strEnd;
            m_eCurState = BigAdventureState.BAS_END;
        }
        else
        {
            m_kLantern.SetActive(false);
            m_kBottomText.text = SYSAdventureSystem.GetMsgText(m_kSCAdventureResult.nAdventureID, m_nCurIndex + 1);
            m_eCurState = BigAdventureState.BAS_MESSAGE;
        }
    }

    void On_BAS_END()
    {
        Exit();
    }

    /// <summary>
    /// This panel hides before handing control back, so only the reward panel is left showing.
    /// </summary>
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
