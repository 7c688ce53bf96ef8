/*
 * Shows one gold-card activity, looked up by id in the activity system. SetActivityID fills the
 * four card slots and the time. OnMode and ShowMode keep one chosen battle mode marked, and
 * OnFight sends the pressed card's index with that mode to the activity. SetResult reads the
 * activity's pending result, shows it, deletes it and refills the slots so the percents include
 * it.
 */
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// Gold-card challenge: four cards to win, each with its art, description and progress (percent
/// of the card earned), and the activity's time. Choosing a card and a battle mode asks the server
/// to enter its battle; SetResult shows the progress the last battle brought and clears it.
/// </summary>
public class UIActivityGoldCard : MonoBehaviour
{
    /// <summary>
    /// Number of card slots filled by SetActivityID; the Inspector arrays may be shorter, so each
    /// use checks the array's length.
    /// </summary>
    public const int CARD_COUNT = 4;

    public UITexture[] m_kTexCards = new UITexture[CARD_COUNT];
    public UILabel[] m_kLabDesc = new UILabel[CARD_COUNT];
    public UILabel[] m_kLabPercent = new UILabel[CARD_COUNT];
    public GameObject[] m_kBtnFight = new GameObject[CARD_COUNT];
    public GameObject[] m_kBtnMode;             // one button per battle mode, in the mode's order
    public GameObject[] m_kModeSelected;        // the mark of the chosen mode
    public UILabel m_kLabTime;
    public GameObject m_kResultRoot;
    public UILabel m_kLabResult;
    public GameObject m_kBtnClose;

    private int m_nActivityID = 0;
    /// <summary>
    /// Index of the chosen mode button, also cast to EActivityGoldCardBattleMode when fighting, so
    /// the buttons must follow the enum's order; it starts at 0, the first mode.
    /// </summary>
    private int m_nMode = 0;

    void Start()
    {
        for (int i = 0; i < m_kBtnFight.Length; ++i)
        {
            if (m_kBtnFight[i] != null)
            {
                UIEventListener.Get(m_kBtnFight[i]).onClick += OnFight;
            }
        }
        if (m_kBtnMode != null)
        {
            for (int i = 0; i < m_kBtnMode.Length; ++i)
            {
                if (m_kBtnMode[i] != null)
                {
                    UIEventListener.Get(m_kBtnMode[i]).onClick += OnMode;
                }
            }
        }
        if (m_kBtnClose != null)
        {
            UIEventListener.Get(m_kBtnClose).onClick += OnClose;
        }
        if (m_kResultRoot != null)
        {
            m_kResultRoot.SetActive(false);
        }
        // Marks the first mode at start, since m_nMode begins at 0.
        ShowMode();
    }

    private SYSActivityGoldCard GetActivity()
    {
        // Null when the id is unknown or the activity is not a gold-card one; each caller then
        // stops.
        return Singleton<SYSActivitySystem>.Instance().GetAcivity(m_nActivityID) as SYSActivityGoldCard;
    }

    public void SetActivityID(int nActivityID)
    {
        m_nActivityID = nActivityID;
        SYSActivityGoldCard kActivity = GetActivity();
        if (kActivity == null)
        {
            return;
        }
        if (m_kLabTime != null)
        {
            m_kLabTime.text = kActivity.m_strTime;
        }

        // Per-player progress, where iParam[i] is the percent of card i; missing data or a short
        // list shows 0%.
        ActivityPlayerData kPlayerData = Singleton<SYSActivitySystem>.Instance().GetPlayerDataById(nActivityID);
        for (int i = 0; i < CARD_COUNT; ++i)
        {
            CSVCard.Item kCard = CSVCard.Instance().GetItem(kActivity.GetCardCsvID(i));
            if (i < m_kTexCards.Length && m_kTexCards[i] != null && kCard != null)
            {
                RenderUtility.LoadUITexture(m_kTexCards[i], kCard.strCard, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, RenderUtility.CARD_BIG_DEFAULT);
            }
            if (i < m_kLabDesc.Length && m_kLabDesc[i] != null)
            {
                m_kLabDesc[i].text = kActivity.GetCardDes(i);
            }
            if (i < m_kLabPercent.Length && m_kLabPercent[i] != null)
            {
                int nPercent = (kPlayerData != null && kPlayerData.iParam != null && i < kPlayerData.iParam.Count) ? kPlayerData.iParam[i] : 0;
                // Values above 100 show as "100%", so a stored 130 reads "100%" and 45 reads
                // "45%".
                m_kLabPercent[i].text = Mathf.Min(nPercent, 100) + "%";
            }
        }
    }

    /// <summary>
    /// Shows what the last battle brought (the card and its progress before and after) and
    /// clears it from the activity.
    /// </summary>
    public void SetResult()
    {
        SYSActivityGoldCard kActivity = GetActivity();
        if (kActivity == null)
        {
            return;
        }
        GoldCardResult kResult = kActivity.GetResult();
        if (kResult == null)
        {
            return;
        }
        if (m_kResultRoot != null)
        {
            m_kResultRoot.SetActive(true);
        }
        if (m_kLabResult != null)
        {
            // The result holds the card's slot index, which the activity turns into a card id and
            // the card table then turns into the card's name.
            CSVCard.Item kCard = CSVCard.Instance().GetItem(kActivity.GetCardCsvID(kResult.m_nCardIndex));
            string strName = (kCard != null) ? kCard.strName : string.Empty;
            // Reads like "<name> 40% -> 65%" for a battle that raised the card from 40 to 65
            // percent.
            m_kLabResult.text = string.Format("{0} {1}% -> {2}%", strName, kResult.m_nOriPercent, kResult.m_nCurPercent);
        }
        // The result is deleted once shown, so a second call finds none and leaves the panel as it
        // is; the refill then shows the new percents.
        kActivity.DeleteResult();
        SetActivityID(m_nActivityID);
    }

    private void OnMode(GameObject kGo)
    {
        for (int i = 0; i < m_kBtnMode.Length; ++i)
        {
            // Matches the clicked object against the mode buttons; a click from an object not in
            // the list keeps the old mode.
            if (m_kBtnMode[i] == kGo)
            {
                m_nMode = i;
            }
        }
        ShowMode();
    }

    private void ShowMode()
    {
        if (m_kModeSelected == null)
        {
            return;
        }
        for (int i = 0; i < m_kModeSelected.Length; ++i)
        {
            if (m_kModeSelected[i] != null)
            {
                m_kModeSelected[i].SetActive(i == m_nMode);
            }
        }
    }

    private void OnFight(GameObject kGo)
    {
        SYSActivityGoldCard kActivity = GetActivity();
        if (kActivity == null)
        {
            return;
        }
        for (int i = 0; i < m_kBtnFight.Length; ++i)
        {
            // The pressed button's index is the card index handed to SelectCardDifficulty,
            // together with the chosen mode.
            if (m_kBtnFight[i] == kGo)
            {
                kActivity.SelectCardDifficulty(i, (EActivityGoldCardBattleMode)m_nMode);
                return;
            }
        }
    }

    private void OnClose(GameObject kGo)
    {
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_ACTIVITY_GOLD_CARD);
    }
}
