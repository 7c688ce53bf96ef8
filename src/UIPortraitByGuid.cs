/*
 * Shows a card on a child UIPortrait, either from the player's own cards looked up by guid or
 * straight from a CSVCard row by table id. Only SetGuid records a guid, which GetGuid returns.
 */
using UnityEngine;

public class UIPortraitByGuid : MonoBehaviour {

	public UIPortrait m_kUIPortrait;
    private int m_iGuid = SYSCardSystem.INVALID_GUID;

	public int GetGuid()
	{
		return m_iGuid;
	}

    /// <summary>
    /// The portrait is hidden first, so a guid that is not found leaves it hidden and resets the
    /// stored guid to INVALID_GUID. Outline, picture and light level are set before the portrait is
    /// shown again.
    /// </summary>
    public void SetGuid(int nGuid)
    {
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        
		m_kUIPortrait.gameObject.SetActive(false);

        if (kCard != null)
        {
            m_iGuid = nGuid;

            m_kUIPortrait.SetOutline(kCard.Quality());

            m_kUIPortrait.SetTexture(kCard.GetCsvId());

            m_kUIPortrait.SetLightLevel(SYSCardSystem.LightLevel(kCard));

			m_kUIPortrait.gameObject.SetActive(true);
        }
        else
        {
            m_iGuid = SYSCardSystem.INVALID_GUID;
        }

    }

    public void SetOutlineEffect(bool bActive)
    {
        m_kUIPortrait.SetOutlineEffect(bActive);
    }

    void OnDestroy()
    {
        m_kUIPortrait = null;
    }

    #region 页面控制
    /// <summary>
    /// Does not change m_iGuid, so GetGuid still returns the last guid set. Turning the portrait
    /// off and then on leaves it active whatever its state before. An unknown id changes nothing.
    /// </summary>
    public void SetCard(int nCSVID)
    {
        CSVCard.Item kCard = CSVCard.Instance().GetItem(nCSVID);
        if (kCard != null)
        {
            m_kUIPortrait.SetOutline(kCard.nQuality);

            m_kUIPortrait.SetTexture(nCSVID);

            m_kUIPortrait.gameObject.SetActive(false);
            m_kUIPortrait.gameObject.SetActive(true);
		}
    }

	public void SetGray(bool bFlag){
		m_kUIPortrait.SetGray (bFlag);
	}
	#endregion
}
