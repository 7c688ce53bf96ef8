using System.Collections.Generic;
using sanguoprotocol;
using Xunit;

/// <summary>
/// Story tasks (SYSTaskSystem): the server's task data names the last task finished; an automatic
/// task ("[[$]]") is finished at once, a save anchor is saved on the server, any other task only
/// advances locally. The story of CSVStory from the start's task 1 (its dialogs never open here:
/// the city's NPCs are scene objects, and the battle's need a battle).
/// </summary>
[Collection("Game")]
public class TaskTests
{
    GameRun m_kRun;

    public TaskTests(GameRun kRun)
    {
        m_kRun = kRun;
    }

    SYSTaskSystem Tasks
    {
        get { return Singleton<SYSTaskSystem>.Instance(); }
    }

    void PushFinished(int nFinished)
    {
        SCDataMyTasks kTasks = new SCDataMyTasks();
        kTasks.finishedtaskid = nFinished;
        m_kRun.Server.Push((int)ProtocolType.SC_DATA_MYTASKS, kTasks);
    }

    List<int> SavedTasks()
    {
        List<int> kIds = new List<int>();
        foreach (CSTaskFinished kTask in m_kRun.Received<CSTaskFinished>(ProtocolType.CS_TASK_FINISHED))
        {
            kIds.Add(kTask.storyid);
        }
        return kIds;
    }

    /// <summary>
    /// As a player entering anew: the task index starts over from what the server sends (the
    /// start's task data, none finished).
    /// </summary>
    void RestoreTasks()
    {
        Tasks.OnPlayerEnter();
        PushFinished(0);
        Assert.True(m_kRun.RunUntil(delegate() { return Tasks.GetCurrentTaskIndex() == 1; }));
    }

    [Fact]
    public void TheStoryGoesOnFromTheStartsTaskAndAnAutomaticSaveAnchorIsSavedToo()
    {
        m_kRun.Login();
        try
        {
            // none finished at the start: task 1, the emperor's audience
            Assert.Equal(1, Tasks.GetCurrentTaskIndex());
            CSVNPC.Item kNPC;
            Tasks.GetNextNpcByTask(out kNPC);
            Assert.Equal("Emperor Xian", kNPC.strName);

            // its dialog ends: saved; the server's answer leads to task 2, automatic and saved too
            Tasks.TaskFinished(1);
            Assert.True(m_kRun.RunUntil(delegate() { return Tasks.GetCurrentTaskIndex() == 3; }), "the saved tasks did not come back from the server");
            Assert.Contains(1, SavedTasks());
            Assert.Contains(2, SavedTasks());
            Assert.False(Tasks.GetWaitingState());
            // task 3 leads to the city gate, the campaign's first level
            Tasks.GetNextNpcByTask(out kNPC);
            Assert.Equal((int)ENPCProperty.NT_Level, kNPC.iType);
        }
        finally
        {
            RestoreTasks();
        }
    }

    [Fact]
    public void OtherTasksAdvanceLocallyTheIndexNeverGoesBackAndASaveIsSentOnceWhileWaiting()
    {
        m_kRun.Login();
        try
        {
            // 4 is automatic but no save anchor: finished locally, never sent.
            PushFinished(3);
            Assert.True(m_kRun.RunUntil(delegate() { return Tasks.GetCurrentTaskIndex() == 5; }));
            Assert.DoesNotContain(4, SavedTasks());

            // task data behind the local index (an older save) leaves the index where it is
            PushFinished(2);
            m_kRun.Frames(10);
            Assert.Equal(5, Tasks.GetCurrentTaskIndex());

            // the dialog of save anchor 5 ends twice before the answer: one save only
            int nSaved = SavedTasks().Count;
            Tasks.TaskFinished(5);
            Tasks.TaskFinished(5);
            Assert.True(Tasks.GetWaitingState());
            Assert.True(m_kRun.RunUntil(delegate() { return Tasks.GetCurrentTaskIndex() == 6; }));
            m_kRun.Frames(5);
            Assert.Equal(nSaved + 1, SavedTasks().Count);
        }
        finally
        {
            RestoreTasks();
        }
    }

    [Fact]
    public void ALevelEventUpdatesThatLevelsStarsAndALevelOutOfRangeIsIgnored()
    {
        m_kRun.Login();
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataObject(DataTypeIndex.DTI_Level) != null; }));
        SCDataLevels kLevels = PlayerData.Instance().GetDataObject<SCDataLevels>(DataTypeIndex.DTI_Level);
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Level);

        PushLevelEvent(kLevels.normalopen.Count, 1, 3, 3);
        PushLevelEvent(0, 1, 3, 2);
        Assert.True(m_kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Level) != nFlag; }));

        Assert.Equal(nFlag + 1, PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Level));
        Assert.Equal(3, kLevels.normalstars[0]);
        Assert.Equal(2, kLevels.hellstars[0]);

        PushLevelEvent(0, 1, 0, 0);
        Assert.True(m_kRun.RunUntil(delegate() { return kLevels.normalstars[0] == 0 && kLevels.hellstars[0] == 0; }));
    }

    void PushLevelEvent(int nIndex, int nOpen, int nStars, int nHellStars)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = (int)EGameEvent.GE_Level;
        kEvent.intparam = new List<int>(new int[] { nIndex, nOpen, nStars, nHellStars });
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kEvent);
    }
}
