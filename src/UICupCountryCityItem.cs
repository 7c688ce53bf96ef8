/*
 * setData stores the city ID, writes the name from the city table and clears both marks. If the
 * system knows the live city, it then fills faction, defence and player count from it. RefreshUI
 * can be called again later with a newer CCCity. It caches that record, so IsMyFaction prefers the
 * live faction. A click forwards this plate's own GameObject to m_onCitySelect, and the owner can
 * read GetCityID from it.
 */
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// Name plate of one city on the nation-war map: city name, owning faction, defence and players;
/// a click hands the plate to m_onCitySelect, the map marks the selected city and the city the
/// player's team stands in.
/// </summary>
public class UICupCountryCityItem : MonoBehaviour
{
    public UILabel m_kLabName;
    public UILabel m_kLabFaction;
    public UILabel m_kLabChengfang;
    public UILabel m_kLabPlayerCnt;
    public UISprite m_kSprFaction;
    public GameObject m_kSelectMark;
    public GameObject m_kSelfMark;
    public UICupCountryMark m_kMark;

    /// <summary>
    /// Set by the owner of the plate; while it is null, clicks do nothing.
    /// </summary>
    public UIEventListener.VoidDelegate m_onCitySelect;

    private int m_nCityID = 0;
    private CCCity m_kCity;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += OnClickCity;
    }

    public int GetCityID()
    {
        return m_nCityID;
    }

    public void setData(int nCityID)
    {
        m_nCityID = nCityID;
        CSVCupCountryCitys.Item kItem = CSVCupCountryCitys.Instance().GetItem(nCityID);
        if (kItem != null && m_kLabName != null)
        {
            m_kLabName.text = kItem.strName;
        }
        // Both marks are reset on every setData, so a reused plate does not keep the previous
        // city's selection or the player's presence.
        SelectCity(false);
        SetSelfInCity(false);

        CCCity kCity = Singleton<SYSCupCountrySystem>.Instance().findCityByCityID(nCityID);
        if (kCity != null)
        {
            RefreshUI(kCity);
        }
    }

    public void RefreshUI(CCCity kCity)
    {
        m_kCity = kCity;
        // A null city clears the cache but leaves the labels with their old values.
        if (kCity == null)
        {
            return;
        }

        CSVCupCountryFaction.Item kFaction = CSVCupCountryFaction.Instance().GetItem(kCity.faction);
        if (m_kLabFaction != null)
        {
            m_kLabFaction.text = (kFaction != null) ? kFaction.strName : string.Empty;
        }
        if (m_kSprFaction != null)
        {
            // The sprite name is built from the faction number; for example, faction 2 gives
            // "CupCountry_Faction2".
            m_kSprFaction.spriteName = "CupCountry_Faction" + kCity.faction;
        }
        if (m_kLabChengfang != null)
        {
            m_kLabChengfang.text = kCity.chengfang.ToString();
        }
        if (m_kLabPlayerCnt != null)
        {
            m_kLabPlayerCnt.text = kCity.playerCnt.ToString();
        }
    }

    /// <summary>
    /// Whether the city belongs to the player's faction.
    /// </summary>
    public bool IsMyFaction()
    {
        // With no live record cached, the faction is looked up in the system by city ID.
        int nFaction = (m_kCity != null) ? m_kCity.faction : Singleton<SYSCupCountrySystem>.Instance().findCityFactionIDByCityID(m_nCityID);
        return nFaction == Singleton<SYSCupCountrySystem>.Instance().getMyselfFaction();
    }

    public void SelectCity(bool bSelect)
    {
        if (m_kSelectMark != null)
        {
            m_kSelectMark.SetActive(bSelect);
        }
    }

    public void SetSelfInCity(bool bIn)
    {
        if (m_kSelfMark != null)
        {
            m_kSelfMark.SetActive(bIn);
        }
    }

    private void OnClickCity(GameObject kGo)
    {
        if (m_onCitySelect != null)
        {
            m_onCitySelect(gameObject);
        }
    }
}
