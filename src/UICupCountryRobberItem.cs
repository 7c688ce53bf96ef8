using UnityEngine;

/// <summary>
/// Bandit plate over a city on the nation-war map: how many bandits hold the city; none hides it.
/// </summary>
public class UICupCountryRobberItem : MonoBehaviour
{
    public UILabel m_kLabCount;

    private int m_nCount = 0;

    public int GetCount()
    {
        return m_nCount;
    }

    public void SetData(int nCount)
    {
        m_nCount = nCount;
        if (m_kLabCount != null)
        {
            m_kLabCount.text = nCount.ToString();
        }
        if (nCount <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
