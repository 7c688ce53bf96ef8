/*
 * Shows a card's two training type slots and, while active, redraws them whenever the shared
 * training dirty flag changes. SetData looks up the card, clones two slot items from a hidden
 * template the first time, and draws them. Each item gets its type from the card's type list and a
 * 1-based slot number. The MN_ShowGuideTraining02 message taps the first slot. The select button
 * opens the equipment view and turns off the book effect that the detail panel turns on when a
 * confirm fails.
 */
using sanguoprotocol;
using System.Collections.Generic;
using UnityEngine;

public class UICardWarriorsSelect : MonoBehaviour
{
    public UICardWarriorsOpreation m_kMainPanel;

    public UICardWarriorsSelectItem m_kItem;

    public UnityEngine.GameObject m_kBtnSelect;

    /// <summary>
    /// Number of slot items cloned; types beyond this count are not shown.
    /// </summary>
    const int Max_Warrior_Count = 2;

    public UIGrid m_kGrid;

    public UnityEngine.GameObject m_kFxGoUseBook;

    List<UICardWarriorsSelectItem> m_kSelectItemList = new List<UICardWarriorsSelectItem>();

    private int m_nGuid = SYSCardSystem.INVALID_GUID;

    private int m_nCardUpdateFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TrainingCardUpdate);

    private int m_nCurTechIndex = 0;

    private Card m_kCard;

    private void Awake()
    {
        // Paired with the removal in OnDestroy so the handler does not outlive this object.
        MessageHelper.AddListener(MessageName.MN_ShowGuideTraining02, DoGuide);
    }

    void DoGuide()
    {
        if (m_kSelectItemList.Count < 1)
        {
            return;
        }
        else
        {
            m_kSelectItemList[0].OnClick();
        }
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_ShowGuideTraining02, DoGuide);
    }

    private void Start()
    {
        UIEventListener.Get(m_kBtnSelect).onClick += OnShowUI;
    }
    private void OnEnable()
    {
        // Taking the current flag as the baseline stops a redraw just because the panel was
        // re-enabled.
        m_nCardUpdateFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TrainingCardUpdate);
    }
    void Update()
    {
        if(gameObject.activeSelf)
        {
            int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_TrainingCardUpdate);
            if (nFlag != m_nCardUpdateFlag)
            {
                RefreshUI();

                m_nCardUpdateFlag = nFlag;
            }
        }
    }

    public void SetData(int nGuid)
    {
        this.m_nGuid = nGuid;

        if (this.m_nGuid == SYSCardSystem.INVALID_GUID)
        {
            return;
        }

        m_kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);

        if (m_kCard == null)
        {
            return;
        }

        m_kItem.gameObject.SetActive(false);

        // Clones only when fewer than two items exist, and clears the list first.
        if (m_kSelectItemList.Count < Max_Warrior_Count)
        {
            m_kSelectItemList.Clear();
            for (int i = 0; i < Max_Warrior_Count; i++)
            {
                UnityEngine.GameObject kGo = NGUITools.AddChild(this.m_kGrid.gameObject, this.m_kItem.gameObject);
                UICardWarriorsSelectItem kItem = kGo.GetComponent<UICardWarriorsSelectItem>();
                if (kItem == null)
                {
                    return;
                }

                m_kSelectItemList.Add(kItem);
            }

            // Asks the grid to lay out the new items on its next update.
            m_kGrid.repositionNow = true;
        }

        TrainingCardData cardData = Singleton<SysTrainingWarrior>.Instance().GetTrainingCardData(m_nGuid);
        if (cardData != null)
        {
            this.m_nCurTechIndex = cardData.iIndex;
        }

        this.RefreshUI();
    }

    void RefreshUI()
    {
        TrainingCardData cardData = Singleton<SysTrainingWarrior>.Instance().GetTrainingCardData(m_nGuid);
        int nIndex = 0;
        if (cardData != null)
        {
            nIndex = cardData.iIndex;

        }

        // m_kCard is set only by SetData, so RefreshUI relies on SetData having found the card.
        List<int> typeList = Singleton<SysTrainingWarrior>.Instance().GetWarriorTypeList(m_kCard.GetCsvId());

        for (int i = 0; i < m_kSelectItemList.Count; i++)
        {
            // Items beyond the length of the type list are left untouched.
            if (i < typeList.Count)
            {
                int nType = typeList[i];
                m_kSelectItemList[i].SetData(nType, m_nGuid, i + 1);
            }
        }
    }

    private void OnShowUI(UnityEngine.GameObject kGo)
    {
        m_kMainPanel.OpenUI(1);

        this.PlayFx(false);
    }

    public void PlayFx(bool flag)
    {
        this.m_kFxGoUseBook.SetActive(flag);
    }
}
