using UnityEngine;

/// <summary>
/// Awakening page of a card whose awakening is still locked: the card's name and the awakening it
/// can reach; the unlock button asks the server to unlock it (the card refreshes when it answers).
/// </summary>
public class UICardJueXingUnLock : MonoBehaviour
{
    public UILabel m_kLabName;
    public UILabel m_kLabMaxLevel;
    public GameObject m_kBtnUnlock;

    private int m_nGuid = SYSCardSystem.INVALID_GUID;

    void Start()
    {
        if (m_kBtnUnlock != null)
        {
            UIEventListener.Get(m_kBtnUnlock).onClick += OnUnlock;
        }
    }

    public void SetData(int nGuid)
    {
        m_nGuid = nGuid;
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (kCard != null)
        {
            if (m_kLabName != null)
            {
                m_kLabName.text = kCard.Name();
            }
            if (m_kLabMaxLevel != null)
            {
                m_kLabMaxLevel.text = Singleton<SYSJueXing>.Instance().GetJueXingMaxLv(kCard).ToString();
            }
        }
        gameObject.SetActive(true);
    }

    private void OnUnlock(GameObject kGo)
    {
        if (m_nGuid != SYSCardSystem.INVALID_GUID)
        {
            Singleton<SYSJueXing>.Instance().OnReqJueXingActive(m_nGuid);
        }
    }
}
