/*
 * Fills a shared UISmallCard view from a Card built from an id, level and nAdvLevel, not from an
 * owned card guid. Both setters disable any UISmallCardByGuid on the same GameObject and enable
 * this component, so only one of the two drives the view. SetCardId computes Zhanli itself through
 * SYSCardSystem and loads the portrait texture. SetCardInfo takes Zhanli from the caller, shows
 * CsvName and leaves the texture as it was. TurnAround and SetSurface pass straight through to the
 * view.
 */
using UnityEngine;

public class UISmallCardById : MonoBehaviour
{
  /// <summary>
  /// The view every method writes into; each method dereferences it, so it must be assigned before
  /// any call.
  /// </summary>
  public UISmallCard m_kUISmallCard;
	
 // Update is called once per frame
  void Update () 
  {
  }

  public void TurnAround()
  {
    m_kUISmallCard.TurnAround();
  }

  public void SetSurface(UISmallCard.CARD_UI_SURFACE eSurface)
  {
    m_kUISmallCard.SetSurface(eSurface);
  }

  public void SetCardId(int nCardID, int nLevel, int nAdvLevel)
  {
    // Disabled so a sibling UISmallCardByGuid cannot write its own card into the same view.
    UISmallCardByGuid l_kClass = gameObject.GetComponent<UISmallCardByGuid>();

    if (l_kClass != null)
    {
      l_kClass.enabled = false;
    }

    this.enabled = true;

    Card l_kCard = new Card(nCardID, nLevel, nAdvLevel);

    // Clears any state marker left on the view by an earlier use.
    m_kUISmallCard.m_kStateOutline.gameObject.SetActive(false);
    m_kUISmallCard.m_kStateDesc.text = string.Empty;

    m_kUISmallCard.m_kPrefixName.text = l_kCard.PrefixName();
    m_kUISmallCard.m_kName.text = l_kCard.Name();

    m_kUISmallCard.m_kLabLevel.text = l_kCard.GetLevel().ToString();

    int l_nZhanli = 0;

    // INVALID_GUID means no owned card is looked up, so Zhanli comes only from l_kCard's own data
    // with the OnlySelfDataAbilityBonusType bonus set.
    SYSCardSystem.Instance().GetCardAbility(SYSCardSystem.INVALID_GUID, l_kCard, ECardAbility.CA_Zhanli, out l_nZhanli, SYSCardSystem.OnlySelfDataAbilityBonusType);

    m_kUISmallCard.m_kLabZhanliNum.text = l_nZhanli.ToString();
      
    m_kUISmallCard.m_kSprCountryColor.spriteName = UISmallCard.GetCountryColorImageString(l_kCard.Country());

    m_kUISmallCard.m_kSprQualityColor.spriteName = UISmallCard.GetQualityColorImageString(l_kCard.Quality());

    m_kUISmallCard.m_kSprWeapons.spriteName = UISmallCard.GetWeaponImageString((int)l_kCard.Militype());

    // The texture is loaded only when a CSV row exists; otherwise the previous portrait stays on
    // screen.
    CSVCard.Item l_kItem = CSVCard.Instance().GetItem(l_kCard.GetCsvId());

    if(l_kItem != null)
    {
    RenderUtility.LoadUITexture(m_kUISmallCard.m_kWarriorIconTexture, l_kItem.strCard);
    }
  }

  public void SetCardInfo(int nCardID, int nLevel, int nAdvLevel,int iZhanli)
  {
    UISmallCardByGuid l_kClass = gameObject.GetComponent<UISmallCardByGuid>();

    if( l_kClass != null)
    {
      l_kClass.enabled = false;
    }

    this.enabled = true;

    Card l_kCard = new Card(nCardID, nLevel, nAdvLevel);

    m_kUISmallCard.m_kStateOutline.gameObject.SetActive(false);
    m_kUISmallCard.m_kStateDesc.text = string.Empty;

    m_kUISmallCard.m_kPrefixName.text = l_kCard.PrefixName();
    // Shows CsvName rather than Name, unlike SetCardId.
    m_kUISmallCard.m_kName.text = l_kCard.CsvName();

    m_kUISmallCard.m_kLabLevel.text = l_kCard.GetLevel().ToString();
    // Uses the caller's Zhanli as given; nothing is computed here.
    m_kUISmallCard.m_kLabZhanliNum.text = iZhanli.ToString();

    m_kUISmallCard.m_kSprCountryColor.spriteName = UISmallCard.GetCountryColorImageString(l_kCard.Country());
    m_kUISmallCard.m_kSprQualityColor.spriteName = UISmallCard.GetQualityColorImageString(l_kCard.Quality());
    m_kUISmallCard.m_kSprWeapons.spriteName = UISmallCard.GetWeaponImageString((int)l_kCard.Militype());

  }
}
