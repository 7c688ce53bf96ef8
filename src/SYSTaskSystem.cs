/*
 * Tracks story and tutorial progress as an index into the CSVStory table and decides on each
 * Update call whether the dialog UI should be open. GetDialogShow compares the current row's
 * trigger type with scene, UI, NPC distance and battle state; rows whose conversation contains
 * "[[$]]" are completed through TaskFinished without showing UI. For rows marked as save anchors,
 * TaskFinished sends a throttled save to the server instead of advancing, and the server's answer
 * comes back through OnTaskDataUpdate, which sets the index past the finished id. Other rows
 * advance the index locally. It also patches level data from level events and opens UI or battle
 * info when a story id is broadcast.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;
using System;
using sanguoprotocol;

#region SYSTaskSystem
/// <summary>
/// 任务系统
/// </summary>
public class SYSTaskSystem : Singleton<SYSTaskSystem>
{
    /// <summary>
    /// 用来注册事件
    /// </summary>
    private MessageDispatcher.GameEventFunc m_FuncLevelUpdate;
    /// <summary>
    /// Used with m_nLastSendTask so that the same task is not saved again within m_fSendInterval
    /// seconds.
    /// </summary>
    private float m_fLastSendTime = 0.0f;           // 上一次发送时间
    /// <summary>
    /// Highest key in the story table, found in Init.
    /// </summary>
    private int m_nTaskEnd;                         // 游戏引导结束的任务id
    /// <summary>
    /// Set when a save is sent and cleared by OnTaskDataUpdate.
    /// </summary>
    private bool m_bWaitingServer = false;          // 服务器反馈状态
    private bool m_bShowFrontUI;
    private int m_nCurrentTaskIndex = -1;           // 任务状态 -1表明还没有初始化
    /// <summary>
    /// When false, GetDialogShow always returns false, so Update closes any open dialog.
    /// </summary>
    private bool m_bCheckDialog = true;
    private readonly float m_fSendInterval = 6.0f;
    private int m_nLastSendTask = -1;

    public void Init()
    {
        // The delegate is kept in a field so that Exit unregisters the same instance that was
        // registered.
        m_FuncLevelUpdate = new MessageDispatcher.GameEventFunc(OnLevelDataUpdate);
        MessageDispatcher.Instance().RegeditEventFunc(9, m_FuncLevelUpdate);
        MessageHelper.AddListener<int>(MessageName.MN_StoryIDChanged, OnMSGStoryIDChanged);
        m_nCurrentTaskIndex = -1;
        // The maximum starts from the field's current value (0 at first), so a table whose keys
        // are all at or below it leaves it unchanged.
        foreach (KeyValuePair<int, CSVStory.Item> kStoryPair in CSVStory.Instance().m_kItems)
        {
            if (m_nTaskEnd < kStoryPair.Key)
            {
                m_nTaskEnd = kStoryPair.Key;
            }
        }
    }

    public void Exit()
    {
        MessageHelper.RemoveListener<int>(MessageName.MN_StoryIDChanged, OnMSGStoryIDChanged);
        MessageDispatcher.Instance().UnRegeditEventFunc(9, m_FuncLevelUpdate);
        m_FuncLevelUpdate = null;
    }

    public void SetCheckDialog(bool bCheck)
    {
        m_bCheckDialog = bCheck;
    }

    public void OnPlayerEnter()
    {
        // Resets progress to story 0 on entry; OnTaskDataUpdate can then raise it to the server's
        // value.
        m_nCurrentTaskIndex = 0;        // 注意服务器是从0开始的。
    }

    public void Update()
    {
        // An index with no table row, such as -1 or one past the last story, closes the dialog and
        // stops the camera move.
        int nTaskId = Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex();
        CSVStory.Item kStoryItem = CSVStory.Instance().GetItem(nTaskId);
        if (kStoryItem == null)
        {
            if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
            {
                Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Dialog, m_bShowFrontUI);
                MessageHelper.Broadcast<bool>(MessageName.MN_CameraMove, false);
            }
            return;
        }
        if (GetDialogShow())
        {
            // 当满足条件自动进行对话
            if (kStoryItem.strConversation.Contains("[[$]]"))
            {
                // Marker rows never open the dialog; once their show conditions hold, they are
                // finished straight away.
                TaskFinished(Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex());
                return;
            }
            else if (!Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
            {
                if (kStoryItem.strConversation.Contains("[[$]]"))
                {
                    Singleton<DebugOutput>.Instance().Log(" --------- error ---------");
                    Singleton<DebugOutput>.Instance().Log("cur taskId = " + m_nCurrentTaskIndex);
                    Singleton<DebugOutput>.Instance().Log("convsersation = " + kStoryItem.strConversation);
                    Singleton<DebugOutput>.Instance().Log(" --------- error end---------");
                }
                // Opens the dialog only when it is closed, so repeated Update calls do not reopen
                // it.
                Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_Dialog, m_bShowFrontUI,-1,-1);
                MessageHelper.Broadcast<bool>(MessageName.MN_CameraMove, true);
            }
        }
        else if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_Dialog))
        {
            // Show conditions no longer hold, so an open dialog is closed and the camera move is
            // switched off.
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_Dialog, m_bShowFrontUI);
            MessageHelper.Broadcast<bool>(MessageName.MN_CameraMove, false);
        }
    }

    /// <summary>
    /// 任务数据更新创建
    /// </summary>
    public void OnTaskDataUpdate()
    {
        //收到任务更新后，自动滑到最大值
        SCDataMyTasks kTasksData = PlayerData.Instance().GetDataObject<SCDataMyTasks>(DataTypeIndex.DTI_Task);
        // The waiting flag clears on any task update, even when the index is not changed.
        m_bWaitingServer = false;

         // A local index ahead of the server is kept. Example: server finished 5, local 4 becomes
         // 6; local 5 also becomes 6; local 7 stays 7.
         if (m_nCurrentTaskIndex > kTasksData.finishedtaskid)//应该是当前完成不能比服务器晚。
         {
             return;
         }
        m_nCurrentTaskIndex = kTasksData.finishedtaskid + 1;
        Debug.Log("recieve current task id = " + m_nCurrentTaskIndex);
        Singleton<DebugOutput>.Instance().Log("recieve current task id frome server (m_nCurrentTaskIndex + 1) = " + m_nCurrentTaskIndex);

        int nTaskId = Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex();
        CSVStory.Item kStoryItem = CSVStory.Instance().GetItem(nTaskId);
        if (kStoryItem == null)
        {
            return;
        }

        // If the newly reached row is a marker row, it is completed at once, which may send
        // another save.
        if (kStoryItem.strConversation.Contains("[[$]]"))
        {
            TaskFinished(Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex());
            return;
        }
    }

    /// <summary>
    /// 关卡数据更新创建
    /// </summary>
    public void OnLevelDataUpdate()
    {
        SCDataLevels kLevelsData = PlayerData.Instance().GetDataObject<SCDataLevels>(DataTypeIndex.DTI_Level);
        if (kLevelsData == null)
        {
            return;
        }

        GameEvent kEvent = PlayerData.Instance().GetGameEvent();
        if (kEvent.eventtype != 9)
        {
            return;
        }

        // Only normalopen's length is checked. intparam[0] is the level index and values 1 to 3
        // are the open state, normal stars and hell stars.
        if (kEvent.intparam[0] >= kLevelsData.normalopen.Count || kEvent.intparam[0] < 0)
        {
            UnityEngine.Debug.LogError("Out of boundary.");
            return;
        }

        int nIndex = kEvent.intparam[0];
        kLevelsData.normalopen[nIndex] = kEvent.intparam[1];
        kLevelsData.normalstars[nIndex] = kEvent.intparam[2];
        kLevelsData.hellstars[nIndex] = kEvent.intparam[3];
        
        // update player data.
        PlayerData.Instance().SetDataObject(DataTypeIndex.DTI_Level, kLevelsData);
        // Raising the dirty flag after storing lets data watchers see the patched levels.
        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_Level);
    }

    public int GetCurrentTaskIndex()
    {
        return m_nCurrentTaskIndex;
    }

    public void TaskFinished()
    {
        // This overload only increments the index, with no save and no broadcast.
        m_nCurrentTaskIndex++;
        Debug.Log(" + current task id = " + m_nCurrentTaskIndex);
    }

    public int GetNextNPCID()
    {
        // Returns 0 when the current index has no row.
        CSVStory.Item kItem = CSVStory.Instance().GetItem(m_nCurrentTaskIndex);
        if (kItem == null)
        {
            return 0;
        }
        return kItem.nNextNPCID;
    }

    private void OnMSGStoryIDChanged(int nCurID)
    {
        CSVStory.Item kItem = CSVStory.Instance().GetItem(nCurID);
        if (kItem == null)
        {
            return;
        }

        // Open ui,only for tutorial
        if (kItem.nRewardType == (int)ERewardType.RT_OpenUI)
        {
            // nRewardValue is read as a full-screen UI id.
            Singleton<UIManager>.Instance().ShowUI((FULLSCREENUI)kItem.nRewardValue,-1,-1);
        }

        // Show level sequences,only for tutorial level
        if (kItem.nRewardType == (int)ERewardType.RT_Battle)
        {
            Singleton<SYSBattleSystem>.Instance().ShowLocalBattleInfo(kItem.nRewardValue);
        }
    }

    private bool isCloseToDestPos(CSVStory.Item kItem)
    {
        // Distance counts only in the city scene; anywhere else the row is never close.
        if (Singleton<GameGlobalData>.Instance().GetPlayerLocation().m_eType != ELocationType.LT_CityScene)
        {
            return false;
        }

        // A missing row or no next NPC counts as already close.
        if (kItem == null || kItem.nNextNPCID == 0)
        {
            return true;
        }
        CSVNPC.Item NPCItem = CSVNPC.Instance().GetItem(kItem.nNextNPCID);
        Vector3 targetPosition = Vector3.zero;
        // Close means the NPC positions are initialized, this NPC's position is found, and the
        // horizontal distance to the player is under the interaction threshold.
        if (CityHelper.HasInitializedNpc() && CityHelper.GetNpcPosition(NPCItem.id, ref targetPosition))
        {
            float distance = CityHelper.GetHorizontalDistance(Singleton<GameGlobalData>.Instance().GetPlayerPos(), targetPosition);
            if (distance < CityHelper.m_fValidNpcInteractDistance)
            {
                return true;
            }
        }

        return false;
    }

    public bool GetDialogShow()
    {
        // Outside game scenes no dialog is shown.
        int nLevel = (int)Game.Instance().GetCurScene();
        if (!Singleton<SYSSceneHelp>.Instance().IsInGameScene(nLevel))
        {
            return false;
        }

        int storyID = Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex();
        CSVStory.Item kItem = CSVStory.Instance().GetItem(storyID);
        if (kItem == null)
        {
            return false;
        }
        
        bool bShow = false;

        // With checking turned off the result is always false, whatever the row says.
        if (!m_bCheckDialog)
        {
            return false;
        }

        // 点击出发显示
        if (kItem.nTrigerType == (int)ETaskEvent.TE_ClickArmyButton)
        {
            // Army-button rows show only while the BUZHEN UI is open on the row's level.
            if (Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_BUZHEN)
                && kItem.nLocation == Singleton<GameGlobalData>.Instance().GetSelectedLevel())
            {
                bShow = true;
            }
        }
        // 点击NPC显示
        else if (kItem.nTrigerType == (int)ETaskEvent.TE_ClickNPC)
        {
			// NPC rows show when the player is near the next NPC, the main UI is open and no
			// conversation UI is showing.
			if(this.isCloseToDestPos(kItem) && Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_MAIN)
                && !Singleton<UIManager>.Instance().IsUIOpen(FULLSCREENUI.UI_CONVERSATION))
            {
                bShow = true;
            }
        }
        //出征前引导
        else if (kItem.nTrigerType == (int)ETaskEvent.TE_BeforeBattleBeginning)
        {
            // Pre-battle rows need the begin-conversation state, the battle scene and the matching
            // level id.
            if (Singleton<SYSBattleSystem>.Instance().GetCurBattleDialogState() == SYSBattleSystem.BATTLE_CONVERSATION.BC_BATTLE_BEGIN_CONVERSATION
                && (Singleton<GameGlobalData>.Instance().GetPlayerLocation().m_eType == ELocationType.LT_BattleScene)
                && (Singleton<SYSBattleSystem>.Instance().GetCurLevelID() == kItem.nLocation))
            {
                bShow = true;
            }
        }
        // 战斗结束后胜利引导
        else if (kItem.nTrigerType == (int)ETaskEvent.TE_FIGHTING_ENDS_SUCCESS ||
            kItem.nTrigerType == (int)ETaskEvent.TE_Between_ResultPanel_StarsPanel)
        {
            // Both victory trigger types share the same conditions: end-conversation state, a win,
            // the battle scene and the matching level.
            if (Singleton<SYSBattleSystem>.Instance().GetCurBattleDialogState() == SYSBattleSystem.BATTLE_CONVERSATION.BC_BATTLE_END_CONVERSATION
                && (Game.Instance().GetBattlefield().GetBattleResult() == BATTLE_RESULT.BR_WIN)
                && (Singleton<GameGlobalData>.Instance().GetPlayerLocation().m_eType == ELocationType.LT_BattleScene)
                && (Singleton<SYSBattleSystem>.Instance().GetCurLevelID() == kItem.nLocation))
            {
                bShow = true;
            }
        }
        //战后失败引导
        else if (kItem.nTrigerType == (int)ETaskEvent.TE_FIGHTING_ENDS_FAILED)
        {
            // Any result other than a win counts as a failure here.
            if (Singleton<SYSBattleSystem>.Instance().GetCurBattleDialogState() == SYSBattleSystem.BATTLE_CONVERSATION.BC_BATTLE_END_CONVERSATION
                && (Game.Instance().GetBattlefield().GetBattleResult() != BATTLE_RESULT.BR_WIN)
                && (Singleton<GameGlobalData>.Instance().GetPlayerLocation().m_eType == ELocationType.LT_BattleScene)
                && (Singleton<SYSBattleSystem>.Instance().GetCurLevelID() == kItem.nLocation))
            {
                bShow = true;
            }
        }
        return bShow;
    }

    /// <summary>
    /// 从navmap分配NPC到具体的按钮
    /// </summary>
    public void GetNextNpcByTask(out CSVNPC.Item kNPC)
    {
        int storyID = Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex();
        CSVStory.Item kItem = CSVStory.Instance().GetItem(storyID);
        if (kItem == null)
        {
            // kNPC is set on every path; it is null when the current index has no story row.
            kNPC = null;
            return;
        }

        kNPC = CSVNPC.Instance().GetItem(kItem.nNextNPCID);
    }

    public void TaskFinished(int nFinished)
    {
        // 多平台区分
        if (Singleton<SdkInterface>.Instance().Data.Language == RegionLanguage.Thailand
            || Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_English_GooglePlay
            || Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_English)
        {
            // For these channels, the five listed finished ids fire SDK custom events one to five
            // in order.
            if (nFinished == 3)
            {
                Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.SdkCustomEvent1);
            }
            else if (nFinished == 19)
            {
                Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.SdkCustomEvent2);
            }
            else if (nFinished == 71)
            {
                Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.SdkCustomEvent3);
            }
            else if (nFinished == 108)
            {
                Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.SdkCustomEvent4);
            }
            else if (nFinished == 124)
            {
                Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.SdkCustomEvent5);
            }
        }

        CSVStory.Item kItem = CSVStory.Instance().GetItem(nFinished);
        // Broadcasts the current index, not nFinished, before any increment, so
        // OnMSGStoryIDChanged acts on the row as it was when this call began.
        MessageHelper.Broadcast<int>(MessageName.MN_StoryIDChanged, Singleton<SYSTaskSystem>.Instance().GetCurrentTaskIndex());
        // Anchor rows are saved to the server and do not advance here; the index moves when
        // OnTaskDataUpdate arrives. A missing row or non-anchor row advances locally at once.
        if (kItem != null && kItem.nSaveAnchor == 1 )
        {
            // Throttles repeat saves, which matters because Update can call this every frame for a
            // marker row while waiting. Example: a save at 10.0 s is skipped again at 14.0 s and
            // resent at 16.5 s.
            if (m_nLastSendTask == nFinished && Mathf.Abs(m_fLastSendTime - Time.time) < m_fSendInterval)
            {
                return;
            }

            // save record
            CSTaskFinished kTask = new CSTaskFinished();
            kTask.prototype = 19;
            kTask.storyid = nFinished;
            Game.Instance().GetNetMsgSender().Send(kTask, ProtocolType.CS_TASK_FINISHED);
            m_bWaitingServer = true;
            MessageHelper.Broadcast<int>(MessageName.MN_StoryFinishMsgSend, nFinished);

            Debug.Log(" -> save task id = " + nFinished);
            Singleton<DebugOutput>.Instance().Log(" -> save task id = " + nFinished);

            // Records the time and id that the throttle above compares against.
            m_fLastSendTime = Time.time;
            m_nLastSendTask = nFinished;
        }
        else
        {
            m_nCurrentTaskIndex++;
            Singleton<DebugOutput>.Instance().Log(" -> m_nCurrentTaskIndex++ = " + m_nCurrentTaskIndex);
        }
    }

    public int GetTaskEnd()
    {
        return m_nTaskEnd;
    }
    public bool GetWaitingState()
    {
        // True from a save send until the next task data update.
        return m_bWaitingServer;
    }
}
#endregion
