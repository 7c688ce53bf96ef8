/*
 * Fills a child UIPortrait from a table id, a Card object, a placeholder or a fake image path.
 * Border quality comes from the warrior table for the card's CSV id, not from the Card's own
 * quality.
 */
using UnityEngine;

public class UIPortraitById : MonoBehaviour {

	public UIPortrait m_kUIPortrait;
	public void SetId(int nId)
	{
        // A temporary Card built from the table id gives SetTexture its CSV id and gives
        // LightLevel the card to work from.
        Card kCard = new Card(nId, 1, 0);//卡牌品质为1， 觉醒01


        if (kCard != null)
        {
			m_kUIPortrait.SetOutline(CSVUtility.GetWarriorQuality(kCard.GetCsvId()));

            m_kUIPortrait.SetTexture(kCard.GetCsvId());
			m_kUIPortrait.SetLightLevel(SYSCardSystem.LightLevel(kCard));
        }

        this.gameObject.SetActive(true);
	}

    /// <summary>
    /// A null card still activates this object, but leaves the portrait showing whatever it had
    /// before.
    /// </summary>
    public void SetCard(Card kCard)
    {
		if (kCard != null)
		{
			m_kUIPortrait.SetOutline(CSVUtility.GetWarriorQuality(kCard.GetCsvId()));
			
			m_kUIPortrait.SetTexture(kCard.GetCsvId());
			m_kUIPortrait.SetLightLevel(SYSCardSystem.LightLevel(kCard));
		}
		
		this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Light level 0 is out of range for UIPortrait.SetLightLevel, so the light effects are hidden.
    /// Unlike the other setters, this one does not activate this object.
    /// </summary>
    public void SetDefaultCard(int nQuality)
    {
        m_kUIPortrait.SetOutline(nQuality);
        m_kUIPortrait.SetDefaultTexture();
		m_kUIPortrait.SetLightLevel(0);
    }

    public void SetOutlineEffect(bool bActive)
    {
        m_kUIPortrait.SetOutlineEffect(bActive);
    }

    void OnDestroy()
    {
        m_kUIPortrait = null;
    }

    /// <summary>
    /// 设置假卡牌图片
    /// </summary>
    /// <param name="nQuilty">Card's quality value</param>
    /// <param name="strPath">Resource path.</param>
    public void SetFakeCard(int nQuilty, string strPath)
    {
        m_kUIPortrait.SetOutline(nQuilty);
        m_kUIPortrait.SetFakeCard(strPath);
        m_kUIPortrait.SetLightLevel(0);
        this.gameObject.SetActive(true);
    }

	public void SetGray(bool bFlag){
		m_kUIPortrait.SetGray (bFlag);
	}
}
