using UnityEngine;

/// <summary>
/// Rewards after beating the bandits: the troops lost and the four rewards the server reported,
/// in the order it sent them; the confirm button closes it.
/// </summary>
public class UICupCountryRobberRewards : MonoBehaviour
{
    public UILabel[] m_kLabRewards = new UILabel[5];
    public GameObject m_kBtnConfirm;

    void Start()
    {
        if (m_kBtnConfirm != null)
        {
            UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;
        }
    }

    public void SetData(int[] arrRewards)
    {
        for (int i = 0; i < m_kLabRewards.Length; ++i)
        {
            if (m_kLabRewards[i] == null)
            {
                continue;
            }
            bool bHas = arrRewards != null && i < arrRewards.Length;
            m_kLabRewards[i].text = bHas ? arrRewards[i].ToString() : "0";
        }
    }

    private void OnConfirm(GameObject kGo)
    {
        gameObject.SetActive(false);
    }
}
