using UnityEngine;

/// <summary>
/// Notice that the player's nation is wiped out of the nation war: shows the message; the confirm
/// button (or, for type 1, the nation-war screen being left) closes it.
/// </summary>
public class UICupCountryDieOut : MonoBehaviour
{
    public UILabel m_kLabInfo;
    public GameObject m_kBtnConfirm;

    private int m_nType = 0;

    void Start()
    {
        if (m_kBtnConfirm != null)
        {
            UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;
        }
    }

    /// <summary>
    /// nType 0 only closes the notice; 1 also leaves the nation war.
    /// </summary>
    public void SetData(string strInfo, int nType)
    {
        m_nType = nType;
        if (m_kLabInfo != null)
        {
            m_kLabInfo.text = strInfo;
        }
        gameObject.SetActive(true);
    }

    private void OnConfirm(GameObject kGo)
    {
        if (m_nType == 1)
        {
            Singleton<SYSCupCountrySystem>.Instance().ReqCloseUI();
        }
        Destroy(gameObject);
    }
}
