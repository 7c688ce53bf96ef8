/*
 * Gives the game one shared place where senders and listeners meet without holding references to
 * each other. A single lazily created instance exposes one event per notification, each paired
 * with a Fire method that calls the current subscribers synchronously or does nothing when there
 * are none. Two further channels route by integer key: game events map an id to an EventHandler
 * whose callbacks take no arguments, and messages map a type to a MsgHandler whose callbacks
 * receive the type and a MemoryStream. Nothing is queued, so a listener must be registered before
 * the matching Fire, ProcessEvent or ProcessMsg call to see it, and should unregister with the
 * same delegate it added.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class MessageDispatcher
{
    /// <summary>
    /// Each delegate and event pair below follows one pattern: the delegate fixes the argument
    /// list, the event holds the subscribers, and a Fire method further down invokes them. Outside
    /// code can only add or remove handlers with += and -=, because only this class may invoke an
    /// event, which is why every event needs a public Fire method.
    /// </summary>
    public delegate void OnCameraMove(bool bNear);
    public event OnCameraMove m_kOnCameraMoveEvent;

    public delegate void OnClearUI();
    public event OnClearUI m_kOnClearUI;

    public delegate void OnCameraYRot(float fTargetYRot);
    public event OnCameraYRot m_kOnCameraYRot;

    public delegate void PlayerGoto(CSVNPC.Item kNPC);
    public event PlayerGoto m_kPlayerGotoEvent;

    public delegate void ExitBattlefield();
    public event ExitBattlefield m_kExitBattlefield;

    public delegate void BattlefieldCamTargetChange(Transform kTrans);
    public event BattlefieldCamTargetChange m_kBattlefieldCamTargetChange;

    public delegate void EventCameraFinish();
    public event EventCameraFinish m_kEvnetCameraFihish;

    public delegate void BattlePause(bool bPaused);
    public event BattlePause m_kBattlePause;

    public delegate void BattleResultUIClose();
    public event BattleResultUIClose m_kBattleResultUIClose;

    public delegate void BattleLotteryUIClose();
    public event BattleLotteryUIClose m_kBattleLotteryUIClose;

    public delegate void BattleActivityFinish();
    public event BattleActivityFinish m_kBattleActivityFinish;

    public delegate void BattlefieldShowAroundCamFinished();
    public event BattlefieldShowAroundCamFinished m_kBattlefieldShowAroundCamFinished;

    public delegate void ObjectFadeBlack(FadeBlackCtrl.FadeOP eFadeOp);
    public event ObjectFadeBlack m_kObjectFadeBlack;

    public delegate void CreateCharReturned(int nResult);
    public event CreateCharReturned m_kCreateCharReturned;

    public delegate void StoryIDChanged(int nCurID);
    public event StoryIDChanged m_kStoryIDChanged;

    public delegate void StoryFinish(int nFinishID);
    public event StoryFinish m_kStoryFinish;

    public delegate void StoryFinishMsgSend(int nFinishID);
    public event StoryFinishMsgSend m_kStoryFinishMsgSend;

    public delegate void SoldireDead(int nWarriorGlobalIndex, int nUnit);
    public event SoldireDead m_kSoldireDead;

    public delegate void UITuituItemSelected(int nLevel);
    public event UITuituItemSelected m_kUITuituItemSelected;

    public delegate void SetSelectedLevelItem(int nCurSelectedLevel, int nCurTaskLevel);
    public event SetSelectedLevelItem m_kSetSelectedLevelItem;

    public delegate void TuituStatusChanged(int id, int status);
    public event TuituStatusChanged m_kTuituStatusChanged;

    public delegate void JoystickDrag(Vector2 vPos);
    public event JoystickDrag m_kJoystickDrag;

    public delegate void FinishedAdventure(sanguoprotocol.SCAdventureResult kAdventureResult);
    public event FinishedAdventure m_kFinishedAdventure;

    public delegate void CurrentFullscreenUIChanged(FULLSCREENUI eFullscreenUI);
    public event CurrentFullscreenUIChanged m_kCurrentFullscreenUIChanged;

    public delegate void SceneChanged(ELevel eLevel);
    public event SceneChanged m_kSceneChanged;

    public delegate void StoryTypeChanged(bool bIsTalking);
    public event StoryTypeChanged m_kStoryTypeChanged;

    public delegate void LevelLoadedPercent(float fPercent);
    public event LevelLoadedPercent m_kLevelLoadedPercent;

    public delegate void ShadowPoolDestroy();
    public event ShadowPoolDestroy m_kShadowPoolDestroy;

    public delegate void UIShowOpenUnit(int iIndex, int iID);
    public event UIShowOpenUnit m_kShowOpenUnitUI;

    public delegate void UIStartPlunderPVP();
    public event UIStartPlunderPVP m_kStartPlunderPVP;

    public delegate void EventHarvestRes(int iUnitIndex, int iGetRes, int iUnExpectedRes, int iEventFlag);
    public event EventHarvestRes m_kEventHarvestRes;

    public delegate void BattleFrameChanged(int nCurFrame);
    public event BattleFrameChanged m_kBattleFrameChanged;

    public delegate void BuduiWarriorTabSelected(int nSelIndex);
    public event BuduiWarriorTabSelected m_kBuduiWarriorTabSelected;

    public delegate void BuduiFollowerBtnSelected(ETroopRoles eRole);
    public event BuduiFollowerBtnSelected m_kBuduiFollowerBtnSelected;

    public delegate void HPMoraleChanged(int nGlobalIndex, float fHp, float fMorale);
    public event HPMoraleChanged m_kHPMoraleChanged;

    public delegate void BuZhenObjClick(int nIndex, EMiliType eType);
    public event BuZhenObjClick m_kBuZhenObjClick;

    public delegate void ZhanfaSelect(int nIndex);
    public event ZhanfaSelect m_kZhanfaSelect;

    public delegate void RequestSkillCast(int nCasterID);
    public event RequestSkillCast m_kRequestSkillCast;

    public delegate void BattlefieldWarriorBtnClick(int nBtnIndex, bool bCanCastSkill);
    public event BattlefieldWarriorBtnClick m_kBattlefieldWarriorBtnClick;

    public delegate void SelectWarriorHandler(bool selected);
    public event SelectWarriorHandler SelectWarriorEvent;

    public delegate void CardSelectChange();
    public event CardSelectChange m_CardSelectChange;

    public delegate void TaskLevelOpen(int level);
    public event TaskLevelOpen m_TaskLevelOpen;

    public delegate void LotteryTypeChange(int type);
    public event LotteryTypeChange m_LotteryTypeChange;

    /// <summary>
    /// Unlike the other events, this delegate returns a value; when several handlers are
    /// subscribed, the multicast call yields only the string from the last one added and the
    /// earlier results are discarded.
    /// </summary>
    public delegate string SendLotteryRequest();
    public event SendLotteryRequest m_SendLotteryRequest;

    public delegate string SendLotteryStoneRequest(int msgType, int multi);
    public event SendLotteryStoneRequest m_SendLotteryStoneRequest;

    public delegate void SendLotRewardRequest(int msgType, int multi);
    public event SendLotRewardRequest m_SendLotRewardRequest;

    public delegate void LotteryStoneRsp(int panelnum, int index, string name, int num);
    public event LotteryStoneRsp m_LotteryStoneRsp;

    public delegate void HideLotStonePanel();
    public event HideLotStonePanel m_HideLotStonePanel;

    public delegate void LotteryCardRsp(Card realCard, Card[] lieCards);
    public event LotteryCardRsp m_LotteryCardRsp;

    public delegate void ClearMoneyState(int err);
    public delegate void BattlePKFinish();
	public delegate void BattlePKResultFinish();
    public event ClearMoneyState m_ClearMoneyState;

	public event BattlePKFinish m_BattlePKFinish;
	/// <summary>
	/// This event uses the BattlePKFinish delegate type, so its handlers take no arguments, exactly
	/// like those of m_BattlePKFinish.
	/// </summary>
	public event BattlePKFinish m_BattlePKResultFinish;

    public delegate void ActivityPromptFinish();
    public event ActivityPromptFinish m_ActivityPromptFinish;

    public delegate void CityPlayerContinue();
    public event CityPlayerContinue m_kCityPlayerContinue;
	
	public delegate void ScreenChange();
	public event ScreenChange m_kScreenChange;

    /// <summary>
    /// Holds the single dispatcher; it stays null until the first Instance call creates it.
    /// </summary>
    private static MessageDispatcher ms_kInstance = null;

    /// <summary>
    /// The constructor is private, so every caller goes through Instance and all of them share the
    /// same subscriber lists.
    /// </summary>
    private MessageDispatcher()
    {
    }

    /// <summary>
    /// Creates the dispatcher on first use and returns that same object afterwards, so a
    /// subscription made through one caller's reference is seen by every Fire call made through
    /// another's.
    /// </summary>
    public static MessageDispatcher Instance()
    {
        if (ms_kInstance == null)
        {
            ms_kInstance = new MessageDispatcher();
        }

        return ms_kInstance;
    }

    void OnMyMove(bool bNear)
    {
    }

    /// <summary>
    /// The null check makes firing with no subscribers a silent no-op. With subscribers, each runs
    /// synchronously on the caller's thread in the order it was added, and an exception from one
    /// skips the rest and propagates to the caller. The Fire methods below share this behaviour
    /// unless noted.
    /// </summary>
    public void FireCameraMove(bool bNear)
    {
        if (m_kOnCameraMoveEvent != null)
        {
            m_kOnCameraMoveEvent(bNear);
        }
    }

    public void FireOnClearUI()
    {
        if (m_kOnClearUI != null)
        {
            m_kOnClearUI();
        }
    }

    public void FireCameraYRot(float fTargetYRot)
    {
        if (m_kOnCameraYRot != null)
        {
            m_kOnCameraYRot(fTargetYRot);
        }
    }

    /// <summary>
    /// kNPC is passed on exactly as received, null included, so handlers must cope with whatever
    /// the caller supplies.
    /// </summary>
    public void FirePlayerGoto(CSVNPC.Item kNPC)
    {
        if (m_kPlayerGotoEvent != null)
        {
            m_kPlayerGotoEvent(kNPC);
        }
    }

    public void FireExitBattlefield()
    {
        if (m_kExitBattlefield != null)
        {
            m_kExitBattlefield();
        }
    }

    public void FireBattlefieldCamTargetChange(Transform kTrans)
    {
        if (m_kBattlefieldCamTargetChange != null)
        {
            m_kBattlefieldCamTargetChange(kTrans);
        }
    }

    public void FireEventCameraFinish()
    {
        if (m_kEvnetCameraFihish != null)
        {
            m_kEvnetCameraFihish();
        }
    }

    /// <summary>
    /// Differs from the other Fire methods: with no subscriber it writes an error to Unity's
    /// console instead of returning silently, so a pause request made before any listener registers
    /// shows up in the log.
    /// </summary>
    public void FireBattlePause(bool bPaused)
    {
        if (m_kBattlePause != null)
        {
            m_kBattlePause(bPaused);
        }
        else
        {
            Debug.LogError("can't fire BattlePause right now");
        }        
    }

    public void FireBattleResultUIClose()
    {
        if (m_kBattleResultUIClose != null)
        {
            m_kBattleResultUIClose();
        }
    }

    public void FireBattleLotteryUIClose()
    {
        if (m_kBattleLotteryUIClose != null)
        {
            m_kBattleLotteryUIClose();
        }
    }

    public void FireBattleActivityFinish()
    {
        if (m_kBattleActivityFinish != null)
        {
            m_kBattleActivityFinish();
        }
    }

    public void FireBattlefieldShowAroundCamFinished()
    {
        if (m_kBattlefieldShowAroundCamFinished != null)
        {
            m_kBattlefieldShowAroundCamFinished();
        }
    }

    public void FireObjectFadeBlack(FadeBlackCtrl.FadeOP eFadeOp)
    {
        if (m_kObjectFadeBlack != null)
        {
            m_kObjectFadeBlack(eFadeOp);
        }
    }

    public void FireCreateCharReturned(int nResult)
    {
        if (m_kCreateCharReturned != null)
        {
            m_kCreateCharReturned(nResult);
        }
    }

    public void FireStoryIDChanged(int nCurID)
    {
        if (m_kStoryIDChanged != null)
        {
            m_kStoryIDChanged(nCurID);
        }
    }

    public void FireStoryFinish(int nFinishID)
    {
        if (m_kStoryFinish != null)
        {
            m_kStoryFinish(nFinishID);
        }
    }

    public void FireStoryFinishMsgSend(int nFinishID)
    {
        if (m_kStoryFinishMsgSend != null)
        {
            m_kStoryFinishMsgSend(nFinishID);
        }
    }

    public void FireSoldireDead(int nWarriorGlobalIndex, int nUnit)
    {
        if (m_kSoldireDead != null)
        {
            m_kSoldireDead(nWarriorGlobalIndex, nUnit);
        }
    }

    public void FireUITuituItemSelected(int nLevel)
    {
        if (m_kUITuituItemSelected != null)
        {
            m_kUITuituItemSelected(nLevel);
        }
    }

    public void FireSetSelectedLevelItem(int nCurSelectedLevel, int nCurTaskLevel)
    {
        if (m_kSetSelectedLevelItem != null)
        {
            m_kSetSelectedLevelItem(nCurSelectedLevel, nCurTaskLevel);
        }
    }

    public void FireTuituStatusChanged(int id, int status)
    {
        if (m_kTuituStatusChanged != null)
        {
            m_kTuituStatusChanged(id, status);
        }
    }

    public void FireJoystickDrag(Vector2 kPos)
    {
        if (m_kJoystickDrag != null)
        {
            m_kJoystickDrag(kPos);
        }
    }

    public void FireFinishedAdventure(sanguoprotocol.SCAdventureResult kAdventureResult)
    {
        if (m_kFinishedAdventure != null)
        {
            m_kFinishedAdventure(kAdventureResult);
        }
    }

    public void FireCurrentFullscreenUIChanged(FULLSCREENUI eFullscreenUI)
    {
        if (m_kCurrentFullscreenUIChanged != null)
        {
            m_kCurrentFullscreenUIChanged(eFullscreenUI);
        }
    }

    public void FireSceneChanged(ELevel eLevel)
    {
        if (m_kSceneChanged != null)
        {
            m_kSceneChanged(eLevel);
        }
    }

    public void FireStoryTypeChanged(bool bIsTalking)
    {
        if (m_kStoryTypeChanged != null)
        {
            m_kStoryTypeChanged(bIsTalking);
        }
    }

    /// <summary>
    /// fPercent is forwarded as given; this method neither clamps it nor checks its range.
    /// </summary>
    public void FireLevelLoadedPercent(float fPercent)
    {
        if (m_kLevelLoadedPercent != null)
        {
            m_kLevelLoadedPercent(fPercent);
        }
    }

    public void FireShadowPoolDestroy()
    {
        if (m_kShadowPoolDestroy != null)
        {
            m_kShadowPoolDestroy();
        }
    }

    public void FireShowOpenUnitUI(int iIndex, int iID)
    {
        if (m_kShowOpenUnitUI != null)
        {
            m_kShowOpenUnitUI(iIndex, iID);
        }
    }

    /// <summary>
    /// Despite lacking the Fire prefix, this only raises m_kStartPlunderPVP like the other Fire
    /// methods and starts nothing by itself.
    /// </summary>
    public void StartPlunderPVP()
    {
        if (m_kStartPlunderPVP != null)
        {
            m_kStartPlunderPVP();
        }
    }

    /// <summary>
    /// The four integers are passed through unchanged.
    /// </summary>
    public void FireEventHarvestRes(int iUnitIndex, int iGetRes, int iUnExpectedRes, int iEventFlag)
    {
        if (m_kEventHarvestRes != null)
        {
            m_kEventHarvestRes(iUnitIndex, iGetRes, iUnExpectedRes, iEventFlag);
        }
    }

    public void FireBattleFrameChanged(int nCurFrame)
    {
        if (m_kBattleFrameChanged != null)
        {
            m_kBattleFrameChanged(nCurFrame);
        }
    }

    public void FireBuduiWarriorTabSelected(int nSelIndex)
    {
        if (m_kBuduiWarriorTabSelected != null)
        {
            m_kBuduiWarriorTabSelected(nSelIndex);
        }
    }

    public void FireBuduiFollowerBtnSelected(ETroopRoles eRole)
    {
        if (m_kBuduiFollowerBtnSelected != null)
        {
            m_kBuduiFollowerBtnSelected(eRole);
        }
    }

    public void FireHPMoraleChanged(int nGlobalIndex, float fHp, float fMorale)
    {
        if (m_kHPMoraleChanged != null)
        {
            m_kHPMoraleChanged(nGlobalIndex, fHp, fMorale);
        }
    }

    public void FireBuZhenObjClick(int nIndex, EMiliType eType)
    {
        if (m_kBuZhenObjClick != null)
        {
            m_kBuZhenObjClick(nIndex, eType);
        }
    }

    public void FireZhanfaSelect(int nIndex)
    {
        if (m_kZhanfaSelect != null)
        {
            m_kZhanfaSelect(nIndex);
        }
    }

    public void FireRequestSkillCast(int nCasterID)
    {
        if (m_kRequestSkillCast != null)
        {
            m_kRequestSkillCast(nCasterID);
        }
    }

    public void FireBattlefieldWarriorBtnClick(int nBtnIndex, bool bCanCastSkill)
    {
        if (m_kBattlefieldWarriorBtnClick != null)
        {
            m_kBattlefieldWarriorBtnClick(nBtnIndex, bCanCastSkill);
        }
    }


    /// <summary>
    /// Named like a handler but it is the sending side: calling it raises SelectWarriorEvent for
    /// every subscriber.
    /// </summary>
    public void OnSelectWarrior(bool selected)
    {
        if (SelectWarriorEvent != null)
            SelectWarriorEvent(selected);

    }

    public void FireCardSelectChange()
    {
        if (m_CardSelectChange != null)
        {
            m_CardSelectChange();
        }
    }

    public void FireTaskLevelOpen(int level)
    {
        if (m_TaskLevelOpen != null)
        {
            m_TaskLevelOpen(level);
        }
    }

    public void FireLotteryTypeChange(int type)
    {
        if (m_LotteryTypeChange != null)
        {
            m_LotteryTypeChange(type);
        }
    }

    /// <summary>
    /// Returns the string from the last subscribed handler, or the fixed text "Null Dispatcher"
    /// when none is subscribed, so a caller cannot tell a missing listener from a handler that
    /// returns that same text.
    /// </summary>
    public string FireSendLotteryRequest()
    {
        if (m_SendLotteryRequest != null)
        {
            return m_SendLotteryRequest();
        }

        return "Null Dispatcher";
    }

    /// <summary>
    /// Passes msgType and multi straight to the subscribers and returns the last one's string; with
    /// no subscriber the fallback "Lottery Stone Error" comes back instead, so the result is
    /// non-null unless a handler itself returns null.
    /// </summary>
    public string FireSendLotteryStoneRequest(int msgType, int multi)
    {
        if (m_SendLotteryStoneRequest != null)
        {
            return m_SendLotteryStoneRequest(msgType, multi);
        }

        return "Lottery Stone Error";
    }

    public void FireSendLotRewardRequest(int msgType, int multi)
    {
        if (m_SendLotRewardRequest != null)
        {
            m_SendLotRewardRequest(msgType, multi);
        }
    }

    public void FireLotStoneResult(int panelnum, int index, string name, int num)
    {
        if (m_LotteryStoneRsp != null)
        {
            m_LotteryStoneRsp(panelnum, index, name, num);
        }
    }

    public void FireLotStoneHidePanel()
    {
        if (m_HideLotStonePanel != null)
        {
            m_HideLotStonePanel();
        }
    }

    /// <summary>
    /// lieCards is handed over by reference, so a handler that changes the array's elements changes
    /// the caller's array as well.
    /// </summary>
    public void FireLotteryCardRsp(Card realCard, Card[] lieCards)
    {
        if (m_LotteryCardRsp != null)
        {
            m_LotteryCardRsp(realCard, lieCards);
        }
    }

    /// <summary>
    /// err is forwarded untouched; with no subscriber the value is dropped without any log.
    /// </summary>
    public void FireClearMoneyState(int err)
    {
        if (m_ClearMoneyState != null)
        {
            m_ClearMoneyState(err);
        }
    }

	/// <summary>
	/// Raises m_BattlePKFinish only; subscribers of m_BattlePKResultFinish are reached through
	/// FireBattlePKResultFinish, even though both events share one delegate type.
	/// </summary>
	public void FireBattlePKFinish()
	{
		if(m_BattlePKFinish != null)
		{
			m_BattlePKFinish();
		}
	}

	public void FireBattlePKResultFinish()
	{
		if(m_BattlePKResultFinish != null)
		{
			m_BattlePKResultFinish();
		}
	}

    public void FireActivityPromptFinish()
    {
        if (m_ActivityPromptFinish != null)
        {
            m_ActivityPromptFinish();
        }
    }

   /////////////////////////////////// 游戏事件部分 //////////////////////////////////////////////////////////
    public delegate void GameEventFunc();
    /// <summary>
    /// Wraps the multicast list of GameEventFunc callbacks for a single event id; the dispatcher
    /// keeps one instance per id in ms_kEventHashtable.
    /// </summary>
    public class EventHandler//游戏事件处理
    {
        public event GameEventFunc m_kEventHandlerFunc;

        /// <summary>
        /// Invokes every registered callback in registration order. Unlike HandlerMsg it catches
        /// nothing, so a throwing callback skips the later ones and the exception reaches whoever
        /// called ProcessEvent.
        /// </summary>
        public void HandlerEvent()
        {
            if (m_kEventHandlerFunc != null)
            {
                m_kEventHandlerFunc();
            }
        }
    }

    public void FireCityPlayerContinue()
    {
        if (m_kCityPlayerContinue != null)
        {
            m_kCityPlayerContinue();
        }
    }
	
	public void FireScreenChange()
	{
        if (m_kScreenChange != null)
        {
            m_kScreenChange();
        }
	}

    
    /// <summary>
    /// Maps each integer event id to its EventHandler. Being static, it belongs to the type rather
    /// than the instance, and it is built lazily by the first registration, so ProcessEvent and
    /// UnRegeditEventFunc have to handle it still being null.
    /// </summary>
    static Hashtable ms_kEventHashtable = null;

    /// <summary>
    /// Looks up the handler for the id, creating and storing one on the first registration, then
    /// appends Func. The same delegate registered twice is kept twice and runs twice per
    /// ProcessEvent. Example: registering A and then B for id 3 makes ProcessEvent(3) call A, then
    /// B.
    /// </summary>
    public void RegeditEventFunc(int iEventType, GameEventFunc Func)
    {
        if (ms_kEventHashtable == null)
        {
            ms_kEventHashtable = new Hashtable();
        }

        // The Hashtable indexer returns null for an unknown key, so the cast yields null rather
        // than throwing and the branch below creates the entry; this lookup also means Add never
        // meets a key that already exists.
        EventHandler eventHandler = (EventHandler)ms_kEventHashtable[iEventType];
        if (eventHandler == null)
        {
            eventHandler = new EventHandler();
            eventHandler.m_kEventHandlerFunc += Func;
            ms_kEventHashtable.Add(iEventType, eventHandler);
        }
        else
        {
            eventHandler.m_kEventHandlerFunc += Func;
        }
    }

    /// <summary>
    /// Removes one occurrence of Func, matched by target and method; an unknown id or a delegate
    /// that was never added leaves everything unchanged. The EventHandler stays in the table even
    /// when its list becomes empty, so a later registration reuses it.
    /// </summary>
    public void UnRegeditEventFunc(int iEventType, GameEventFunc Func)
    {
        if (ms_kEventHashtable == null)
        {
            return;
        }


        EventHandler eventHandler = (EventHandler)ms_kEventHashtable[iEventType];
        if (eventHandler != null)
        {
            eventHandler.m_kEventHandlerFunc -= Func;
        }
    }

    //处理事件
    public void ProcessEvent(int iEventType)
    {
        // With no table yet, no handler for the id, or a handler whose list is empty, the call
        // simply returns; handlers registered afterwards never see this occurrence.
        if (ms_kEventHashtable == null)
        {
            return;
        }

        EventHandler eventHandler = (EventHandler)ms_kEventHashtable[iEventType];
        if (eventHandler != null)
        {
            eventHandler.HandlerEvent();
        }
    }

        /////////////////////////////////// 游戏消息部分 //////////////////////////////////////////////////////////

    public delegate void GameMsgFunc(int iMsgType, MemoryStream kStream);

    /// <summary>
    /// Holds the callbacks for one message type and keeps their exceptions from reaching the caller
    /// of ProcessMsg.
    /// </summary>
    public class MsgHandler//游戏消息处理
    {
        public event GameMsgFunc m_kMsgHandlerFunc;

        public void HandlerMsg(int iMsgType, MemoryStream kStream)
        {
            // Every callback receives the same MemoryStream object, so whatever one callback reads
            // advances the position the next one starts from, unless a callback resets it.
            try
            {
                if (m_kMsgHandlerFunc != null)
                {
                    m_kMsgHandlerFunc(iMsgType, kStream);
                }
            }
            catch (System.Exception ect)
            {
                // An exception in any callback ends the call for the remaining ones and is only
                // logged. Method on a multicast delegate reports the last method in its list, so
                // with A then B registered and A throwing, the second log line names B even though
                // A failed.
                if (m_kMsgHandlerFunc != null)
                {
                    Debug.LogError("HandlerMsg:" + iMsgType + " error:" + ect);
                    Debug.LogError("HandlerMsg:" + iMsgType + " error:" + m_kMsgHandlerFunc.Method);
                }
            }
        }
    }

    public delegate void MsgHandlerCBFunc();

    /// <summary>
    /// Maps message type ids to MsgHandler objects; built by the first RegeditMsgFunc call, and
    /// nothing in this class clears it, so registrations persist until they are removed one by one.
    /// </summary>
    static Hashtable ms_kMsgHashtable = null;
    /// <summary>
    /// Same create-or-append scheme as RegeditEventFunc, keyed by message type; duplicates of one
    /// delegate are kept, and each copy receives the message.
    /// </summary>
    public void RegeditMsgFunc(int iMsgType, GameMsgFunc Func)
    {
        if (ms_kMsgHashtable == null)
        {
            ms_kMsgHashtable = new Hashtable();
        }

        MsgHandler kMsgHandler = (MsgHandler)ms_kMsgHashtable[iMsgType];
        if (kMsgHandler == null)
        {
            kMsgHandler = new MsgHandler();
            kMsgHandler.m_kMsgHandlerFunc += Func;
            ms_kMsgHashtable.Add(iMsgType, kMsgHandler);
        }
        else
        {
            kMsgHandler.m_kMsgHandlerFunc += Func;
        }
    }

    /// <summary>
    /// Removes one occurrence of Func for that type; unknown types and absent delegates are
    /// ignored, and the emptied MsgHandler remains stored for reuse.
    /// </summary>
    public void UnRegeditMsgFunc(int iMsgType, GameMsgFunc Func)
    {
        if (ms_kMsgHashtable == null)
        {
            return;
        }

        MsgHandler kMsgHandler = (MsgHandler)ms_kMsgHashtable[iMsgType];
        if (kMsgHandler != null)
        {
            kMsgHandler.m_kMsgHandlerFunc -= Func;
        }
    }

    //处理消息
    public void ProcessMsg(int iMsgType, MemoryStream kStream)
    {
        // Dispatches only to handlers registered for exactly this type. An unregistered type drops
        // the stream without any log, while failures inside handlers are caught and logged by
        // HandlerMsg rather than thrown back here.
        if (ms_kMsgHashtable == null)
        {
            return;
        }

        MsgHandler kMsgHandler = (MsgHandler)ms_kMsgHashtable[iMsgType];
        if (kMsgHandler != null)
        {
            kMsgHandler.HandlerMsg(iMsgType, kStream);
        }
    }
}
