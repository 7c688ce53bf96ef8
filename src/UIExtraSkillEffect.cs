using UnityEngine;

/// <summary>
/// Banner of an ally's extra skill in battle: the ally card's art and name, shown for m_fShowTime
/// seconds and then removed.
/// </summary>
public class UIExtraSkillEffect : MonoBehaviour
{
    public UITexture m_kCard;
    public UILabel m_kLabName;
    public float m_fShowTime = 3f;

    private float m_fTime = 0f;

    public void Init(int nCardCsvID)
    {
        CSVCard.Item kItem = CSVCard.Instance().GetItem(nCardCsvID);
        if (kItem != null)
        {
            if (m_kCard != null)
            {
                RenderUtility.LoadUITexture(m_kCard, kItem.strCard, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, RenderUtility.CARD_BIG_DEFAULT);
            }
            if (m_kLabName != null)
            {
                m_kLabName.text = kItem.strName;
            }
        }
        m_fTime = 0f;
        gameObject.SetActive(true);
    }

    void Update()
    {
        m_fTime += Time.deltaTime;
        if (m_fTime >= m_fShowTime)
        {
            Destroy(gameObject);
        }
    }
}
