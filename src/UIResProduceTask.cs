/*
 * Keeps two lists side by side, the built rows and the tasks they show, matched by index. SetData
 * fills the task list with tasks under way first and free tasks after, destroys the old rows and
 * clones one row per task. RefreshTimes then writes each row's time text and buttons, and Update
 * runs it again once a second. Button clicks look up their row's index in the row list and act on
 * the task at that index, so both lists must keep the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// Task board of the resource screen: the free tasks and the tasks under way, one row each with
/// its quality frame, duration (or time left) and a talk line. A free task's start button sends
/// it out with the system's recommended cards; a task whose time is up shows its reward button;
/// the refresh button asks for new tasks, the close button hides the board. It rebuilds when the
/// task list changes.
/// </summary>
public class UIResProduceTask : MonoBehaviour
{
    public UIGrid m_kGrid;
    public GameObject m_kItemTemplate;      // a UITexture frame, "Time" and "State" labels, "Start" and "Reward" buttons
    public UILabel m_kLabTalk;
    public UILabel m_kLabRefreshCount;
    public GameObject m_kBtnRefresh;
    public GameObject m_kBtnClose;

    private List<GameObject> m_kItems = new List<GameObject>();
    private List<ResTask> m_kTasks = new List<ResTask>();
    /// <summary>
    /// Seconds gathered since the last RefreshTimes. It is reset to zero rather than reduced by
    /// one, so any time past the second is dropped.
    /// </summary>
    private float m_fTick = 0f;

    void Start()
    {
        if (m_kBtnRefresh != null) UIEventListener.Get(m_kBtnRefresh).onClick += OnRefresh;
        if (m_kBtnClose != null) UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        MessageHelper.AddListener(MessageName.MN_ResState_Update, OnStateUpdate);
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_ResState_Update, OnStateUpdate);
    }

    void OnStateUpdate()
    {
        // A hidden board is not rebuilt here. It gets the current list on the next SetData call,
        // which also shows it.
        if (gameObject.activeSelf) SetData();
    }

    void Update()
    {
        m_fTick += Time.deltaTime;
        if (m_fTick >= 1f)
        {
            m_fTick = 0f;
            RefreshTimes();
        }
    }

    public void SetData()
    {
        gameObject.SetActive(true);
        SysResProduce kSys = Singleton<SysResProduce>.Instance();
        // Tasks under way come before free tasks, and rows are built in this order, so row i shows
        // m_kTasks[i].
        m_kTasks = kSys.GetResTaskByType(ETaskShowType.ETST_Process);
        m_kTasks.AddRange(kSys.GetResTaskByType(ETaskShowType.ETST_Free));

        if (m_kLabTalk != null)
        {
            m_kLabTalk.text = kSys.GetRandomTalk(ETaskShowType.ETST_Free);
        }
        if (m_kLabRefreshCount != null)
        {
            m_kLabRefreshCount.text = kSys.GetCurRefreshCount().ToString();
        }

        // Old rows are destroyed before the template check. With no template or grid the board
        // ends up with no rows, while the labels above are still updated.
        foreach (GameObject kOld in m_kItems)
        {
            Destroy(kOld);
        }
        m_kItems.Clear();
        if (m_kItemTemplate == null || m_kGrid == null)
        {
            return;
        }
        m_kItemTemplate.SetActive(false);

        foreach (ResTask kTask in m_kTasks)
        {
            GameObject kItem = NGUITools.AddChild(m_kGrid.gameObject, m_kItemTemplate);
            kItem.SetActive(true);
            CSVResProductTask.Item kCsv = CSVResProductTask.Instance().GetItem(kTask.iCsvTaskId);
            UITexture kFrame = kItem.GetComponentInChildren<UITexture>();
            if (kFrame != null && kCsv != null)
            {
                RenderUtility.LoadUITexture(kFrame, kSys.GetTexNameByTaskQuality(kCsv.nQuality), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
            }
            UT_UIHelper.HookChildClick(kItem, "Start", OnStart);
            UT_UIHelper.HookChildClick(kItem, "Reward", OnReward);
            m_kItems.Add(kItem);
        }
        m_kGrid.Reposition();
        RefreshTimes();
    }

    private void RefreshTimes()
    {
        SysResProduce kSys = Singleton<SysResProduce>.Instance();
        for (int i = 0; i < m_kItems.Count && i < m_kTasks.Count; ++i)
        {
            ResTask kTask = m_kTasks[i];
            // A start time of zero or less marks a free task. Only started tasks count their time
            // down, and Reward shows only for a started task with exactly zero seconds left.
            bool bStarted = kTask.iStartTime > 0;
            long nLeft = kSys.GetTaskResetTime(kTask.iCsvTaskId, kTask.iStartTime);
            bool bDone = bStarted && nLeft == 0;

            string strTime;
            if (!bStarted)
            {
                CSVResProductTask.Item kCsv = CSVResProductTask.Instance().GetItem(kTask.iCsvTaskId);
                strTime = (kCsv != null) ? kSys.GetTaskNeedTimeDesc(kCsv.nLastTime) : string.Empty;
            }
            else
            {
                // Seconds left shown as hours:minutes:seconds. For example, 3725 gives 01:02:05,
                // since 3725/3600 = 1, 3725/60 = 62, 62%60 = 2 and 3725%60 = 5. Hours are not
                // wrapped at 24.
                strTime = string.Format("{0:D2}:{1:D2}:{2:D2}", nLeft / 3600, (nLeft / 60) % 60, nLeft % 60);
            }
            UT_UIHelper.SetChildText(m_kItems[i], "Time", strTime);
            // A started task shows neither button until its time reaches zero.
            UT_UIHelper.SetChildActive(m_kItems[i], "Start", !bStarted);
            UT_UIHelper.SetChildActive(m_kItems[i], "Reward", bDone);
        }
    }

    private void OnStart(GameObject kGo)
    {
        int nIndex = UT_UIHelper.IndexOfItem(m_kItems, kGo);
        // A clicked object that is not one of the rows gives -1 and is ignored.
        if (nIndex < 0 || nIndex >= m_kTasks.Count)
        {
            return;
        }
        int nTaskID = m_kTasks[nIndex].iCsvTaskId;
        int nCondMap = 0;
        List<int> kCards = new List<int>();
        // The system fills kCards (and nCondMap) by ref with the recommended cards for this task.
        Singleton<SysResProduce>.Instance().ResTaskGetRcommendCards(nTaskID, ref nCondMap, ref kCards);
        // With no recommended cards, a notice shows and no request is sent.
        if (kCards.Count == 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_ResProduceNotice03);
            return;
        }
        Singleton<SysResProduce>.Instance().OnReqStartTask(kCards, nTaskID);
    }

    private void OnReward(GameObject kGo)
    {
        int nIndex = UT_UIHelper.IndexOfItem(m_kItems, kGo);
        if (nIndex >= 0 && nIndex < m_kTasks.Count)
        {
            // Time left is not checked here, because the button is visible only when RefreshTimes
            // found the task done.
            Singleton<SysResProduce>.Instance().OnReqTaskReward(m_kTasks[nIndex].iCsvTaskId);
        }
    }

    private void OnRefresh(GameObject kGo)
    {
        // The board redraws only when the state-update message arrives and calls SetData.
        Singleton<SysResProduce>.Instance().OnReqRefreshTaskList();
    }

    private void OnClose(GameObject kGo)
    {
        // Update stops while the object is inactive, and OnStateUpdate skips rebuilds, so a hidden
        // board does no work.
        gameObject.SetActive(false);
    }
}
