using UnityEngine;

/// <summary>
/// A card recommended to go with the one shown in the card details: its portrait and name; a click
/// shows that card's own details.
/// </summary>
public class UICardRecommendItem : MonoBehaviour
{
    public UIPortraitById m_kPortrait;
    public UILabel m_kLabName;
    public GameObject m_kOwnedMark;

    private int m_nCardID = 0;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += OnShowCard;
    }

    public int GetCardID()
    {
        return m_nCardID;
    }

    /// <summary>
    /// bRemote is true when the details show a card the player does not own; otherwise the mark
    /// tells whether the player has the recommended card.
    /// </summary>
    public void SetCardID(int nCardID, bool bRemote)
    {
        m_nCardID = nCardID;
        if (m_kOwnedMark != null)
        {
            m_kOwnedMark.SetActive(!bRemote && IsOwned(nCardID));
        }
        if (m_kPortrait != null)
        {
            m_kPortrait.SetId(nCardID);
        }
        CSVCard.Item kItem = CSVCard.Instance().GetItem(nCardID);
        if (m_kLabName != null)
        {
            m_kLabName.text = (kItem != null) ? kItem.strName : string.Empty;
        }
        gameObject.SetActive(true);
    }

    private static bool IsOwned(int nCardID)
    {
        foreach (int nGuid in Singleton<SYSCardSystem>.Instance().GetAllCardGuid())
        {
            Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
            if (kCard != null && kCard.GetCsvId() == nCardID)
            {
                return true;
            }
        }
        return false;
    }

    private void OnShowCard(GameObject kGo)
    {
        if (m_nCardID == 0)
        {
            return;
        }
        GameObject kTipObj = Singleton<UIManager>.Instance().ShowTip();
        if (kTipObj == null)
        {
            return;
        }
        kTipObj.transform.localPosition = new Vector3(0.0f, 0.0f, -8.0f);
        UITip kTip = kTipObj.GetComponent<UITip>();
        if (kTip != null)
        {
            kTip.SetItem((int)ERewardType.RT_Card, m_nCardID);
        }
    }
}
