/*
 * One stage tile on the level panel. SetLevelItem loads a challenge row's fifteen level IDs and
 * the player's progress in that series, then shows the current stage, whether it is a boss stage,
 * and its military order cost. A click checks that the series is not finished, that military order
 * covers the cost and that a challenge attempt remains. It then builds a LevelInfo with name,
 * cost, repeat condition and rewards, and passes it to the level info screen. SetLevelItem must
 * run before any click, since the click uses the level ID, cost and indices it stores.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIChallengeLevelItem : MonoBehaviour {
    const int MAX_LEVEL_NUM=15;
    public UILabel m_labLevelName;
    public UILabel m_labLevelCount;
    public UILabel m_labNeedOrder;
    public GameObject m_kFXBoss;
    
    /// <summary>
    /// Level IDs for stages 1 to 15 of the series, taken from the challenge row's fifteen level
    /// columns.
    /// </summary>
    private int[] m_nLevelID;
    /// <summary>
    /// The stage to fight, or -1 once every stage is passed. OnFight treats any negative value as
    /// finished.
    /// </summary>
    public int m_nCurLevelID=0;
    private int m_nNeedOrder=0;
    /// <summary>
    /// m_nChallengeIndex is the challenge row ID. m_nLevelTypeIndex is the slot 0 to 4 passed in by
    /// UIChallengeLevel, and it selects the name prefix, notice and item icon.
    /// </summary>
    public int m_nChallengeIndex=0;
    public int m_nLevelTypeIndex=0;

    // Use this for initialization
    void Awake () 
    {
    }
    void Start()
    {
        UIEventListener.Get(base.gameObject).onClick += OnFight;

    }
	
    // Update is called once per frame
    void Update()
    { 
    }

    public void SetLevelItem(int nLevelIndex,string strName ,int nType)//设置关卡属性
    {
        m_nChallengeIndex = nLevelIndex;
        m_nLevelTypeIndex = nType;
        int nLevelPass = Singleton<SYSChallengeSystem>.Instance().GetChallengeLevel(nLevelIndex);//首次进入关卡时，配表读取的进入的是哪个关数
        CSVChallenge.Item kChallengeItem = CSVChallenge.Instance().GetItem(nLevelIndex);
        m_nLevelID = new int[MAX_LEVEL_NUM];
        m_nLevelID[0] = kChallengeItem.nLevelIndex1;
        m_nLevelID[1] = kChallengeItem.nLevelIndex2;
        m_nLevelID[2] = kChallengeItem.nLevelIndex3;
        m_nLevelID[3] = kChallengeItem.nLevelIndex4;
        m_nLevelID[4] = kChallengeItem.nLevelIndex5;
        m_nLevelID[5] = kChallengeItem.nLevelIndex6;
        m_nLevelID[6] = kChallengeItem.nLevelIndex7;
        m_nLevelID[7] = kChallengeItem.nLevelIndex8;
        m_nLevelID[8] = kChallengeItem.nLevelIndex9;
        m_nLevelID[9] = kChallengeItem.nLevelIndex10;
        m_nLevelID[10] = kChallengeItem.nLevelIndex11;
        m_nLevelID[11] = kChallengeItem.nLevelIndex12;
        m_nLevelID[12] = kChallengeItem.nLevelIndex13;
        m_nLevelID[13] = kChallengeItem.nLevelIndex14;
        m_nLevelID[14] = kChallengeItem.nLevelIndex15;

        // Progress below 1 leaves the labels, level ID and cost from earlier calls unchanged.
        if (nLevelPass < 1 )
        {
            return;
        }

        // Progress above 15 means every stage is passed. The tile shows the finished text, takes
        // its cost from stage 15's level row, and sets the level ID to -1.
        if (nLevelPass>MAX_LEVEL_NUM)//玩家已经将一个系列的所有关卡通关
        {
            m_labLevelCount.text = ConstString.UI_Challenge_Finish;
            m_kFXBoss.SetActive(false);
            CSVLevel.Item kLevelItem = CSVLevel.Instance().GetItem(m_nLevelID[14]);
            if (kLevelItem == null)
            {
                return;
            }
            m_nCurLevelID = -1;                      //将他置为负数
            m_labLevelName.text = strName;
            m_nNeedOrder = kLevelItem.nNeedMilitaryOrder;//游戏表底部关卡需要的体力
            m_labNeedOrder.text = "x " + m_nNeedOrder.ToString();
            
        }
        else//开始攻打某关卡
        {
            // Stages 5, 10 and 15 show the boss effect and label; the other stages show their
            // number.
            switch (nLevelPass)
            {
                case 5:
                case 10:
                case MAX_LEVEL_NUM:
                    m_kFXBoss.SetActive(true);
                    m_labLevelCount.text = ConstString.UI_Challenge_Boss;
                    break;
                default:
                    m_kFXBoss.SetActive(false);
                    m_labLevelCount.text = string.Format(ConstString.UI_Challenge_LevelCount, nLevelPass);
                    break;
            }
            m_labLevelName.text = strName;
            // Progress counts from 1 and the array from 0, so progress 7 reads m_nLevelID[6], the
            // nLevelIndex7 column.
            CSVLevel.Item kLevelItem = CSVLevel.Instance().GetItem(m_nLevelID[nLevelPass - 1]);
            if (kLevelItem == null)
            {
                return;
            }
            m_nCurLevelID = kLevelItem.id;
            m_nNeedOrder = kLevelItem.nNeedMilitaryOrder;
            m_labNeedOrder.text = "x " + m_nNeedOrder.ToString();
        }
    }

    /// <summary>
    /// The checks stop at the first failure, so a finished series reports that even when order or
    /// attempts are also short.
    /// </summary>
    void OnFight(GameObject kGo)
    {
        if (m_nCurLevelID < 0)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Challenge_YouFinished);
            return;
        }
        if (SYSInfoSystem.Instance().GetMilitaryOrder() < m_nNeedOrder)//军令不足
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.MilitaryOrdersNotEnough);
            return;
        }

        if (Singleton<SYSChallengeSystem>.Instance().GetChallengeCount() < 1)//次数不足
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.ChallengeCountOut);
            return;
        }


        ShowRepeatUI();
    }

    private void ShowRepeatUI()
    {
        LevelInfo kRepeatInfo = new LevelInfo();
        kRepeatInfo.m_nLevelId = m_nCurLevelID;

        string strRepeatName = string.Empty;
        string strRepeatNameFront = Singleton<SYSChallengeSystem>.Instance().GetLevelNameFront(m_nChallengeIndex, m_nLevelTypeIndex);
        // The title ends with the current stage number, plus a colored boss mark on stages 5, 10
        // and 15.
        int nRepeatChapter = Singleton<SYSChallengeSystem>.Instance().GetChallengeLevel(m_nChallengeIndex);
        string strRepeatCount = string.Format(ConstString.UI_Challenge_LevelCount, nRepeatChapter);
        strRepeatName = strRepeatNameFront + " - " + strRepeatCount;

        switch (nRepeatChapter)
        {
            case 5:
            case 10:
            case 15:
                strRepeatName = strRepeatName + "[EE5F00](" + ConstString.UI_Challenge_Boss + ")[-]";
                break;
        }
        // 关卡名字
        kRepeatInfo.m_strLevelName = strRepeatName;
        // 掉落预览
        kRepeatInfo.m_strDropDesc = ConstString.UI_Challenge_LevelDropItem;
        // 关卡描述
        kRepeatInfo.m_strLevelDesc = Singleton<SYSChallengeSystem>.Instance().GetLevelNotice(m_nLevelTypeIndex);
        // 通过这个关卡的Id
        CSVLevel.Item kLevelItem = CSVLevel.Instance().GetItem(m_nCurLevelID);
        // A missing level row or challenge row ends here, and the level info screen does not open.
        if (kLevelItem == null)
        {
            return;
        }

        // 消耗
        RepeatConsumeInfo kRepeatConsume = new RepeatConsumeInfo();
        kRepeatConsume.m_nConsumeTypeParam1 = 21;
        kRepeatConsume.m_nConsumeNum = 1;
        kRepeatInfo.m_kListConsumeInfo.Add(kRepeatConsume);

        // 扫荡条件
        RepeatConditionInfo kRepeatCondition = new RepeatConditionInfo();
        kRepeatCondition.m_nRepeatTypeParam1 = 3; // UILevelInfo's condition 3: the series' best stage
        kRepeatCondition.m_nRepeatTypeParam2 = m_nChallengeIndex;
        kRepeatCondition.m_nRepeatTypeParam3 = m_nLevelTypeIndex;
        kRepeatInfo.m_kListConditionInfo.Add(kRepeatCondition);

        // 奖励经验值
        int nExpType = kLevelItem.nExtraType;
        int nExpNum = kLevelItem.nExtraNum;
        ItemInfo kExpItemInfo = new ItemInfo();
        kExpItemInfo.m_strBorder = SYSInfoSystem.Instance().GetResourceTextureBorder((ERewardType)nExpType);
        kExpItemInfo.m_strIcon = SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)nExpType);
        kExpItemInfo.m_strName = SYSInfoSystem.Instance().GetResourceName((ERewardType)nExpType);
        kExpItemInfo.m_nCount = nExpNum;
        kRepeatInfo.m_kListRewardItem.Add(kExpItemInfo);

        // 奖励碎片
        CSVChallenge.Item kChallengeItem = CSVChallenge.Instance().GetItem(m_nChallengeIndex);
        if (null == kChallengeItem)
        {
           return;
        }
        int nDebrisType = (int)ERewardType.ERT_Debris;
        int nDebrisNum = kLevelItem.nItemNum;
        ItemInfo kDebrisItemInfo = new ItemInfo();
        kDebrisItemInfo.m_strBorder = SYSInfoSystem.Instance().GetResourceTextureName((ERewardType)nDebrisType,10);
        kDebrisItemInfo.m_strIcon = Singleton<SYSChallengeSystem>.Instance().GetChallengeItemPath(m_nLevelTypeIndex);
        kDebrisItemInfo.m_strName = kChallengeItem.strItemName;
        kDebrisItemInfo.m_nCount = nDebrisNum;
        kRepeatInfo.m_kListRewardItem.Add(kDebrisItemInfo);

        GameObject objLevelInfoUI = Singleton<UIManager>.Instance().ShowLevelInfoUI();
        if (null == objLevelInfoUI)
        {
            return;
        }
        objLevelInfoUI.transform.localPosition = new Vector3(0, 0, -1);
        List<LevelInfo> kList = new List<LevelInfo>();
        kList.Add(kRepeatInfo);
        // The single-entry list is sent with the challenge battle type.
        objLevelInfoUI.GetComponent<UILevelInfo>().SetData(kList, EBattleType.EBT_Challenge, 0);
    }

    // 点击取消，不关闭UI
    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }
}
