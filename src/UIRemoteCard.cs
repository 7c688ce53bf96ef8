/*
 * Forwards a card, an optional weapon, bonus types to remove and a display style to the UICard on
 * the same object, always with SYSCardSystem.INVALID_GUID as the card id, and forwards the
 * info-hide flag the same way.
 */
using UnityEngine;

public class UIRemoteCard : MonoBehaviour
{
    public void SetReomoteCard(Card kCard
		, MagicWeapon bFakeWeapon = null
		, System.Collections.Generic.List<ECardBonusType> kRemoveList = null
		, EBigCardDisplayType eType = EBigCardDisplayType.DT_Big )
    {
        gameObject.GetComponent< UICard >().SetData( SYSCardSystem.INVALID_GUID, kCard, bFakeWeapon, kRemoveList, eType );
    }

    public void SetInfoHideFlag( bool flag )
    {
        gameObject.GetComponent<UICard>().SetInfoHide( flag );
    }
}
