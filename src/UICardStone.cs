/*
 * Shows the stone panel for one card: the stock of each of the four stone types, the Wuli, Zhili
 * and Bingli bonus that stones give, the light progress and the reset button state. SetCardData
 * stores the guid and calls RefreshUI, which redraws every part from SYSCardSystem. RefreshUI also
 * runs on the MN_BaseAsset_Update message and whenever Update sees a player-data dirty flag
 * change. The reset button opens the reset screen only for a free card with at least one stone
 * slot whose count is positive.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICardStone : MonoBehaviour
{
    const int MAX_STONE_TYPE = 4;

    public UILabel m_kTotalAttr;
    public UILabel m_kLight;
    public GameObject m_kFx;
    public UISiShengShiItem[] m_kStoneBtn = new UISiShengShiItem[MAX_STONE_TYPE];
    public UILabel[] m_kStoneNum = new UILabel[MAX_STONE_TYPE];
    public GameObject m_kBtnResetStone;
    public UITexture m_kTexReset;

    /// <summary>
    /// Guid of the card on display; every lookup below uses it, and it holds INVALID_GUID until
    /// SetCardData is called.
    /// </summary>
    int m_nGuid = SYSCardSystem.INVALID_GUID;

    /// <summary>
    /// Dirty-flag snapshots taken when the component is created; Update compares them with the live
    /// values, so only later changes trigger a reaction.
    /// </summary>
    int m_nSuccessFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_StoneUpgradeSuccess);
    int m_nResetFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SmritiCard);

    void Start()
    {
        UIEventListener.Get(m_kBtnResetStone).onClick = OnReset;

        MessageHelper.AddListener(MessageName.MN_BaseAsset_Update, RefreshUI);
    }
    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_BaseAsset_Update, RefreshUI);
    }
    void Update()
    {
        int nSuccessFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_StoneUpgradeSuccess);
        if (m_nSuccessFlag != nSuccessFlag)
        {
            StoneUpgradeSuccess();
            m_nSuccessFlag = nSuccessFlag;
        }
        int nResetFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SmritiCard);
        if (m_nResetFlag != nResetFlag)
        {
            m_nResetFlag = nResetFlag;
            // The buttons' notice flags are cleared before RefreshUI, so the redraw that follows
            // runs after the reset.
            for (int ii = 0; ii < m_kStoneBtn.Length; ++ii)
            {
                m_kStoneBtn[ii].ResetNoticeFlag();
            }
            RefreshUI();
        }
    }
    void StoneUpgradeSuccess()
    {
        // Turning the effect off and on again restarts it even if an earlier upgrade's effect is
        // still showing; the delayed call hides it and redraws.
        m_kFx.SetActive(false);
        m_kFx.SetActive(true);
        ResourceMgr.ReplayAnimation(m_kFx);

        Invoke("StoneUpgradeDelay", 1.5f);
    }
    void StoneUpgradeDelay()
    {
        m_kFx.SetActive(false);
        RefreshUI();
    }

    public void SetCardData(int nGuid)
    {
        m_nGuid = nGuid;
        gameObject.SetActive(true);
        RefreshUI();
    }

    void RefreshUI()
    {
        UpdateStoneCount();
        UpdateStoneItems();
        UpdateStoneAbilityDesc();
        UpdateLightDesc();
        UpdateResetButton();
    }
    void UpdateStoneCount()
    {
        for (int ii = 0; ii < MAX_STONE_TYPE; ++ii)
        {
            m_kStoneNum[ii].text = "x" + Singleton<SYSCardSystem>.Instance().GetStoneCount(ii);
        }
    }
    void UpdateStoneItems()
    {
        for (int ii = 0; ii < MAX_STONE_TYPE; ++ii)
        {
            m_kStoneBtn[ii].SetGuid(m_nGuid, ii);
        }
    }
    void UpdateStoneAbilityDesc()
    {
        // One dictionary is passed to all three ability calls, and the CBT_Stone entry is read
        // right after each call; a missing entry counts as 0. With entries of 12, 0 and 5, the
        // label ends in Wuli+12, Zhili+0, Bingli+5.
        Dictionary<ECardBonusType, int> dicBonus = new Dictionary<ECardBonusType, int>();
        int nWuli = 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, null, ECardAbility.CA_Wuli, out nWuli, null, ref dicBonus);
        int nWuliAdd = dicBonus.ContainsKey(ECardBonusType.CBT_Stone) ? dicBonus[ECardBonusType.CBT_Stone] : 0;

        int nZhili = 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, null, ECardAbility.CA_Zhili, out nZhili, null, ref dicBonus);
        int nZhiliAdd = dicBonus.ContainsKey(ECardBonusType.CBT_Stone) ? dicBonus[ECardBonusType.CBT_Stone] : 0;

        int nBingli = 0;
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, null, ECardAbility.CA_Bingli, out nBingli, null, ref dicBonus);
        int nBingliAdd = dicBonus.ContainsKey(ECardBonusType.CBT_Stone) ? dicBonus[ECardBonusType.CBT_Stone] : 0;

        m_kTotalAttr.text = string.Empty;
        m_kTotalAttr.text += ConstString.Stone_TotalAbilityDesc;
        m_kTotalAttr.text += ConstString.Wuli + "+" + nWuliAdd + ", ";
        m_kTotalAttr.text += ConstString.Zhili + "+" + nZhiliAdd + ", ";
        m_kTotalAttr.text += ConstString.Bingli + "+" + nBingliAdd;
    }
    void UpdateLightDesc()
    {
        Card refCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);

        // A next limit of zero or less means there is no further light stage, so the label shows
        // MAX; otherwise it shows current/limit, for example 3/10.
        if (SYSCardSystem.NextLightLimit(refCard) <= 0)
        {
            m_kLight.text = ConstString.Stone_Light + "MAX";
        }
        else
        {
            m_kLight.text = ConstString.Stone_Light + SYSCardSystem.CurrentLight(refCard) + "/" + SYSCardSystem.NextLightLimit(refCard);
        }
    }
    void OnReset(GameObject kGo)
    {
        // The using-state check runs first, so a card assigned to a role or plan gets that notice
        // even when it has stones to reset.
        string strNotice = CheckUsingState();
        if (strNotice != string.Empty)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(strNotice);
            return;
        }

        if (CheckStone())
        {
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_StoneReset, false, m_nGuid);
        }
        else
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_SmritiNotice08);
        }
    }

    /// <summary>
    /// Returns an empty string for CUS_Free and for any state not listed, and UI_SmritiNotice09 for
    /// the eight listed role and plan states; callers treat empty as allowed.
    /// </summary>
    string CheckUsingState()
    {
        ECardUsingState eState = Singleton<SYSCardSystem>.Instance().CardUsingState(m_nGuid);
        string strNotice = string.Empty;
        switch (eState)
        {
            case ECardUsingState.CUS_Free:
                break;
            case ECardUsingState.CUS_Commander:
            case ECardUsingState.CUS_Xianfeng:
            case ECardUsingState.CUS_Junshi:
            case ECardUsingState.CUS_Fujiang:
            case ECardUsingState.CUS_Shinv:

            case ECardUsingState.CUS_Plan1:
            case ECardUsingState.CUS_Plan2:
            case ECardUsingState.CUS_Plan3:
                strNotice = ConstString.UI_SmritiNotice09;
                break;
        }
        return strNotice;
    }
    void UpdateResetButton()
    {
        string strTexPath = null;
        // Uses the same two checks as OnReset, so the button looks enabled exactly when a click
        // would open the reset screen.
        if (CheckStone() && CheckUsingState() == string.Empty)
        {
            strTexPath = Singleton<UIManager>.Instance().GetButtonTex(1, 1);
        }
        else
        {
            strTexPath = Singleton<UIManager>.Instance().GetButtonTex(1, 0);
        }
        RenderUtility.LoadUITexture(m_kTexReset, strTexPath, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        SYSInfoSystem.Instance().RefreshObj(m_kTexReset.gameObject);
    }

    private bool CheckStone()
    {
        // Walks the four slots and returns true at the first one whose count, computed from that
        // slot's stone level and star, is positive.
        Card refUseCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        bool bActive = false;
        for (int ii = 0; ii < MAX_STONE_TYPE; ++ii)
        {
            int nCount = 0;
            SYSCardSystem.GetStoneCountByStoneLevel(ii, refUseCard.GetStoneLevel(ii), refUseCard.GetStoneStar(ii), out nCount);
            if (nCount > 0)
            {
                bActive = true;
                break;
            }
        }
        return bActive;
    }
}
