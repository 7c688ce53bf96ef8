/*
 * Shows a card's book slots and the attribute totals their books give, redrawing whenever shared
 * training data changes. SetData stores the card guid and draws once. Update then redraws each
 * time the DTI_TrainingCardUpdate dirty flag differs from the last value seen, and OnEnable resets
 * that baseline. Each redraw also compares the card's first-slot level with the last one seen: a
 * rise announces the new level, and a rise from 0 broadcasts MN_UnLockWarrior.
 */
using sanguoprotocol;
using System.Collections.Generic;
using UnityEngine;

public class UICardWarriorsEquipment : MonoBehaviour
{
    public UICardWarriorsOpreation m_kMainPanel;

    public UnityEngine.GameObject m_kBtnSelect;

    public UILabel m_kLabWuli;

    public UILabel m_kLabZhili;

    public UILabel m_kLabBingli;

    public UnityEngine.GameObject m_kBtnBook;

    private Card m_kCard;

    /// <summary>
    /// Set up in the inspector. Only indexes 0 to 4 get data, mapped to nBookType1 through
    /// nBookType5 of the card's row.
    /// </summary>
    public List<UICardWarriorsEquipmentItem> m_kBookItemList = new List<UICardWarriorsEquipmentItem>();

    private int m_nGuid = SYSCardSystem.INVALID_GUID;

    private int m_nCardUpdateFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TrainingCardUpdate);

    /// <summary>
    /// Last first-slot level seen; together with nCount it decides whether a level-up notice is
    /// shown.
    /// </summary>
    private int m_nCurLevel = 0;

    /// <summary>
    /// Counts redraws since the panel was enabled. The first redraw only records the level, so
    /// opening the panel shows no notice.
    /// </summary>
    int nCount = 0;

    private void Start()
    {
        UIEventListener.Get(m_kBtnBook).onClick += OnOpenBag;
        UIEventListener.Get(m_kBtnSelect).onClick += OnShowSelectWarriorUI;
    }

    void Update()
    {
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TrainingCardUpdate);
        if (nFlag != this.m_nCardUpdateFlag)
        {
            this.RefreshUI();
            this.m_nCardUpdateFlag = nFlag;
        }
    }

    private void RefreshUI()
    {
        this.m_kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        if (this.m_kCard == null)
        {
            return;
        }

        int nCsvID = this.m_kCard.GetCsvId();
        TrainingCardInfo kInfo = Singleton<SysTrainingWarrior>.Instance().GetTrainingCardInfo();
        // When the card has no training record, an empty record is used so the slots still draw as
        // empty.
        TrainingCardData kCardData = new TrainingCardData();
		if (kInfo != null && kInfo.kTrainingCardData != null)
		{
            for (int i = 0; i < kInfo.kTrainingCardData.Count; ++i)
			{
				if (kInfo.kTrainingCardData[i].iGUID == m_nGuid)
				{
					kCardData = kInfo.kTrainingCardData[i];
					break;
				}
			}
		}
        // A card with no row in this table stops here, so the slots and totals keep their old
        // values.
        CSVTrainingWarriorInfo.Item item = CSVTrainingWarriorInfo.Instance().GetItem(nCsvID);
        if (item == null)
        {
            return;

        }

        for (int i = 0; i < this.m_kBookItemList.Count; i++)
        {
            switch (i)
            {
                case 0:
                    this.m_kBookItemList[i].SetData(i, m_nGuid, item.nBookType1, kCardData);
                    break;
                case 1:
                    this.m_kBookItemList[i].SetData(i, m_nGuid, item.nBookType2, kCardData);
                    break;
                case 2:
                    this.m_kBookItemList[i].SetData(i, m_nGuid, item.nBookType3, kCardData);
                    break;
                case 3:
                    this.m_kBookItemList[i].SetData(i, m_nGuid, item.nBookType4, kCardData);
                    break;
                case 4:
                    this.m_kBookItemList[i].SetData(i, m_nGuid, item.nBookType5, kCardData);
                    break;
            }
        }

        m_kLabWuli.text = " + "+ Singleton<SysTrainingWarrior>.Instance().GetCardTotalBookAttrInfo(kCardData, ECardAbility.CA_Wuli);
        m_kLabZhili.text = " + " + Singleton<SysTrainingWarrior>.Instance().GetCardTotalBookAttrInfo(kCardData, ECardAbility.CA_Zhili);
        m_kLabBingli.text = " + " + Singleton<SysTrainingWarrior>.Instance().GetCardTotalBookAttrInfo(kCardData, ECardAbility.CA_Bingli);



        // Example: the panel opens at level 0 (nCount 0, only recorded); a later redraw sees 1, so
        // a notice with level 1 is shown and, because the old level was 0, MN_UnLockWarrior is
        // broadcast.
        int Level = Singleton<SysTrainingWarrior>.Instance().GetCardWarriorAdvLevel(this.m_nGuid, 1);

        if (Level > 0 && nCount > 0  && this.m_nCurLevel < Level)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UI_TrainingText21, Level));

            if (m_nCurLevel == 0)
            {
                MessageHelper.Broadcast(MessageName.MN_UnLockWarrior);
            }
        }
        m_nCurLevel = Level;
        nCount++;
        
    }

    private void OnEnable()
    {
        // Resetting both counters makes the next redraw a silent baseline.
        nCount = 0;
        m_nCurLevel = 0;
        // Taking the current flag as the baseline stops Update from redrawing just because the
        // panel was enabled.
        m_nCardUpdateFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TrainingCardUpdate);
        nCount = 0;
    }

    public void SetData(int nGuid)
    {
        this.m_nGuid = nGuid;

        // An invalid guid is still stored, but no redraw happens.
        if (this.m_nGuid == SYSCardSystem.INVALID_GUID)
        {
            return;
        }

        this.RefreshUI();
    }

    private void OnChangeBook(UnityEngine.GameObject kGo)
    {
        int nIndex = -1;
        for (int i = 0; i < this.m_kBookItemList.Count; i++)
        {
            if (kGo == this.m_kBookItemList[i])
            {
                nIndex = i;
                break;
            }
        }

        if (nIndex < 0 || nIndex >= this.m_kBookItemList.Count)
        {
            return;
        }
    }

    private void OnOpenBag(UnityEngine.GameObject kGo)
    {
        UnityEngine.GameObject kResGo = ResourceMgr.LoadUIResources("UI/UI_BookBag_Prefab");

        if (kResGo == null)
        {
            return;
        }

        // The loaded bag UI is only moved to z -1 here.
        kResGo.transform.localPosition = new Vector3(0, 0, -1);
    }

    private void OnShowSelectWarriorUI(UnityEngine.GameObject kGo)
    {
        // Type 2 switches the operation panel to the warrior select view.
        this.m_kMainPanel.OpenUI(2);
    }
}
