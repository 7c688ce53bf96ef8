/*
 * Draws one book slot of a card and handles taps on it. SetData reads the slot's grid type row and
 * the card level the slot needs from the TrainingBook config. It then shows either a grey locked
 * label with that level or the type name, plus the book icon and level if the card's training
 * record holds a book id for this slot. OnClick checks the card level again and opens the book
 * picker for this slot's grid type. OnBookSelectUIOK sends an equip request for a picked id above
 * zero and an unequip request otherwise.
 */
using sanguoprotocol;
using UnityEngine;

public class UICardWarriorsEquipmentItem : MonoBehaviour
{
    public UILabel m_kLabName;

    public UILabel m_kLabLevel;

    public UITexture m_kTexBroder;

    public UnityEngine.GameObject m_kTexLock;

    public UITexture m_kTexBookIcon;

    /// <summary>
    /// Slot position from 0 to 4; it also indexes iBookID and picks the config key.
    /// </summary>
    private int m_nIndex = -1;

    private UIResIcon m_kResIcon;

    private TrainingCardData m_kCardData = new TrainingCardData();

    private int m_nGuid;

    /// <summary>
    /// Card level the slot needs; 150 when the config has no entry.
    /// </summary>
    private int m_nLimitLevel;

    private CSVTrainingBookGridType.Item m_kItem;

    public void SetData(int nIndex, int nGuid, int nGridType, TrainingCardData kCardData)
    {
        CSVTrainingBookGridType.Item kItem = CSVTrainingBookGridType.Instance().GetItem(nGridType);

        // A missing grid row or an invalid guid returns before any state is stored, so the slot
        // keeps its earlier data.
        if (kItem == null)
        {
            return;
        }

        if (nGuid == SYSCardSystem.INVALID_GUID)
        {
            return;
        }

        this.m_kItem = kItem;
        this.m_nIndex = nIndex;
        this.m_kCardData = kCardData;
        this.m_nGuid = nGuid;

        string tmp;

        string strIndex = GetConfigIndex(this.m_nIndex);

        if (!Singleton<UT_IniConfigSystem>.Instance().Get("TrainingBook", strIndex, out tmp))
        {
            this.m_nLimitLevel =  150;
        }
        else
        {
            // The config value must be a plain integer; int.Parse throws on anything else.
            this.m_nLimitLevel = int.Parse(tmp);
        }

        RenderUtility.LoadUITexture(m_kTexBroder, m_kItem.strBroderPath, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);


        // Stays -1 if the card is not found, which is below any non-negative limit, so the slot
        // draws as locked.
        int nCurLevel = -1;
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(this.m_nGuid);
        if (kCard != null)
        {
            nCurLevel = kCard.GetLevel();
        }


        // Locked slots show "Lv" and the limit in smaller grey text placed lower; open slots show
        // the type name larger and in white.
        if (nCurLevel < this.m_nLimitLevel)
        {
            if (m_kTexLock!=null)
            {
                m_kTexLock.SetActive(true);
            }

            m_kLabName.gameObject.SetActive(true);
            m_kLabName.text = "Lv "+this.m_nLimitLevel;

            m_kLabName.color = new Color(0.64705882352941175f, 0.64705882352941175f, 0.64705882352941175f);
            m_kLabName.transform.localScale = new Vector3(18, 18, 1);
            m_kLabName.transform.localPosition = new Vector3(0, -21, -9);
        }
        else
        {
            if (m_kTexLock != null)
            {
                m_kTexLock.SetActive(false);
            }

            m_kLabName.gameObject.SetActive(true);
            m_kLabName.text = m_kItem.strTypeName;

            m_kLabName.color = new Color(1, 1,1);
            m_kLabName.transform.localScale = new Vector3(20, 20, 1);
            m_kLabName.transform.localPosition = new Vector3(0, -3, -9);
        }

        m_kLabName.lineWidth = 55;
        int nSuitGuid = 0;
        // The book is read by slot index; a missing record, list or index counts as no book.
        if (this.m_kCardData != null && this.m_kCardData.iBookID != null && this.m_nIndex >= 0 && this.m_nIndex < this.m_kCardData.iBookID.Count)
        {
            nSuitGuid = this.m_kCardData.iBookID[this.m_nIndex];
        }

        // A book id above 0 hides the name label and shows the book's icon and level. If the id
        // has no book row, the level text becomes "error" and the icon is left as it was.
        if (nSuitGuid > 0)
        {
            m_kLabName.gameObject.SetActive(false);

            CSVTrainingBookInfo.Item book = CSVTrainingBookInfo.Instance().GetItem(nSuitGuid);
            if (book == null)
            {
                this.m_kLabLevel.text = "error";
                return;
            }

            RenderUtility.LoadUITexture(m_kTexBookIcon, book.strIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

            m_kTexBookIcon.gameObject.SetActive(true);

            this.m_kLabLevel.text = "Lv." + book.nLevel;
            m_kLabLevel.gameObject.SetActive(true);
        }
        else
        {
            m_kTexBookIcon.gameObject.SetActive(false);

            m_kLabLevel.gameObject.SetActive(false);
        }

    }

    private void OnClick()
    {

        int nLevel  = 0;
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(this.m_nGuid);

		if (kCard != null)
		{
            nLevel = kCard.GetLevel();
		}


        // Uses the card's current level, not the one read in SetData. Below the limit, only a
        // notice naming the required level is shown.
        if (nLevel < this.m_nLimitLevel)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(string.Format(ConstString.UI_TrainingText15, this.m_nLimitLevel));
            return;
        }

        UnityEngine.GameObject kGo = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_BookSelect);

        if (kGo == null)
        {
            return;
        }

        UIBookSelect uibookselect = kGo.GetComponent<UIBookSelect>();
        uibookselect.m_eventOnBookSelect += new OnListItemSelect(OnBookSelectUIOK);

        // The picker gets this slot's grid type id and sorts by colour.
        uibookselect.SetParams(m_kItem.id, EBookSelectSortType.EBSS_Color, true);
    }

    private void OnBookSelectUIOK(System.Collections.Generic.List<int> list)
    {
		// Only the first picked id is used, and an empty list does nothing. An id of 0 or less
		// removes the book from this slot.
		if (list.Count < 1)
		{
            return;
		}

		int retId = list[0];

		if (retId > 0)
		{
            CSVTrainingBookInfo.Item kItem = CSVTrainingBookInfo.Instance().GetItem(list[0]);
            Singleton<SysTrainingWarrior>.Instance().OnReqUseTrainingBook(this.m_nGuid, this.m_nIndex, kItem);
		}
		else
		{
            Singleton<SysTrainingWarrior>.Instance().OnReqUnUseTrainingBook(m_nGuid, this.m_nIndex);
		}
    }


    /// <summary>
    /// Maps slots 0 to 4 to the config keys LimitLevel1 to LimitLevel5.
    /// </summary>
    private string GetConfigIndex(int nIndex)
    {
        string str_Index = string.Empty;
        switch (nIndex)
        {
            case 0:
                str_Index = "LimitLevel1";
                break;
            case 1:
                str_Index = "LimitLevel2";
                break;
            case 2:
                str_Index = "LimitLevel3";
                break;
            case 3:
                str_Index = "LimitLevel4";
                break;
            case 4:
                str_Index = "LimitLevel5";
                break;
        }

        return str_Index;
    }
}
