/*
 * Pops up a story panel whenever the current task index changes. Update polls the task system
 * outside scene loading, looks up the text for the new index and shows it. The panel hides itself
 * after INTERVAL seconds or when its background is clicked.
 */
using UnityEngine;

public class UIOnGoingStory : MonoBehaviour {

    //===========================================================
    //CONST
    //===========================================================
    private const float INTERVAL = 2.0f;

    //===========================================================
    //PUBLIC
    //===========================================================
    public UILabel              m_kRewardLabel;
    public UILabel              m_kTitleLabel;
    public GameObject           m_kBtnBG;
    public GameObject           m_kPanel;
    // PRIVATE  
    private int                 m_nOldTaskID = -1;

	void Start () {
        UIEventListener.Get(m_kBtnBG).onClick += OnClickBG; 
	}
	
	void Update () {
        if (Game.Instance().IsLoadingScene())
        {
            return;
        }
        // m_nOldTaskID starts at -1, so the first polled index other than -1 triggers a refresh.
        if(m_nOldTaskID != Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex())
        {
            UpdateStoryContent();
            m_nOldTaskID = Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex();
        }
	}

    void OnClickBG(GameObject go)
    {
        Close();
    }

    void UpdateStoryContent()
    {
        int nTaskId = Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex();
        CSVOnGoingStory.Item kItem = CSVOnGoingStory.Instance().GetItem(nTaskId);
        if (kItem != null)
        {
            SetData(kItem.sTitle,kItem.sContent);
        }
        else
        {
            // A task with no story row hides the panel instead of showing stale text.
            m_kPanel.SetActive(false);
        }
    }

    private void SetData(string strTitle,string strText)
    {
        m_kRewardLabel.text = strText;
        m_kTitleLabel.text = strTitle;
        m_kPanel.SetActive(true);
        // Close cancels this repeating invoke on its first run, so the panel hides once, INTERVAL
        // seconds after showing.
        InvokeRepeating("Close", INTERVAL, INTERVAL);
    }

    private void Close()
    {
        CancelInvoke("Close");
        m_kPanel.SetActive(false);
    }
}
