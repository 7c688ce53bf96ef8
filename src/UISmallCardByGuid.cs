/*
 * Fills a UISmallCard with the data of one owned card found by GUID. LateUpdate redraws it when
 * either the card system's dirty counter or the troop dirty flag changes, since both can change
 * the card's stats or using state. SetCardGuid turns off any UISmallCardById on the same object,
 * enables this component and redraws at once.
 */
using UnityEngine;

public class UISmallCardByGuid : MonoBehaviour
{
    public UISmallCard m_kUISmallCard;
    private int m_nGuid;
    private int m_nDirtyFlag;
    /// <summary>
    /// Both counters start at 0, so the first LateUpdate redraws unless the live counters are also
    /// 0.
    /// </summary>
    private int m_nTroopDityFlag;

    public void TurnAround()
    {
        m_kUISmallCard.TurnAround();
    }

    public void SetSurface(UISmallCard.CARD_UI_SURFACE eSurface)
    {
        m_kUISmallCard.SetSurface(eSurface);
    }

    void LateUpdate()
    {
        if (m_nDirtyFlag != Singleton<SYSCardSystem>.Instance().GetDirtyFlag())
        {
            refreshUI();
            m_nDirtyFlag = Singleton<SYSCardSystem>.Instance().GetDirtyFlag();
        }


        // Troop changes can alter the card's using state, so they also trigger a redraw.
        if (m_nTroopDityFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops))
        {
            refreshUI();
            m_nTroopDityFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
        }

    }

    public void SetCardGuid(int nGuid, int nCalcElement)
    {
        UISmallCardById oldScript = gameObject.GetComponent<UISmallCardById>();
        if (oldScript != null)
        {
            oldScript.enabled = false;
        }

        this.enabled = true;
        m_nGuid = nGuid;
        refreshUI();
    }

    private void refreshUI()
    {
        Card card = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        // An unknown GUID logs a warning and leaves the previous contents on screen.
        if (card == null)
        {
            Debug.LogWarning("Can not found card guid: " + m_nGuid);
            return;
        }
        ECardUsingState eState = Singleton<SYSCardSystem>.Instance().CardUsingState(m_nGuid, false);

        // Commander shows the battle label, while Xianfeng, Junshi and Fujiang share the retinue
        // label; any state not listed shows the literal "Error".
        if (eState == ECardUsingState.CUS_Free)
            m_kUISmallCard.m_kStateDesc.text = string.Empty;
        else if (eState == ECardUsingState.CUS_Commander)
            m_kUISmallCard.m_kStateDesc.text = ConstString.GoToBattle;
        else if (eState == ECardUsingState.CUS_Xianfeng ||
            eState == ECardUsingState.CUS_Junshi ||
            eState == ECardUsingState.CUS_Fujiang)
            m_kUISmallCard.m_kStateDesc.text = ConstString.Retinue;
        else if (eState == ECardUsingState.CUS_Shinv)
            m_kUISmallCard.m_kStateDesc.text = ConstString.MaidServant;
        else if (eState == ECardUsingState.CUS_ShowCard)
            m_kUISmallCard.m_kStateDesc.text = ConstString.UI_Representative01;
        else 
            m_kUISmallCard.m_kStateDesc.text = "Error";
        // The outline appears for every state except free.
        m_kUISmallCard.m_kStateOutline.gameObject.SetActive(eState != ECardUsingState.CUS_Free);


        m_kUISmallCard.m_kPrefixName.text = card.PrefixName();
        m_kUISmallCard.m_kName.text = card.Name();

        m_kUISmallCard.m_kLabLevel.text         = card.GetLevel().ToString();

        int nowZhanli                 = 0;
        // The combat power is read through the out parameter and shown as an integer.
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, null, ECardAbility.CA_Zhanli, out nowZhanli);
        m_kUISmallCard.m_kLabZhanliNum.text     = nowZhanli.ToString();
        // Enum values the lookups do not know produce an empty sprite name.
        m_kUISmallCard.m_kSprCountryColor.spriteName  = UISmallCard.GetCountryColorImageString(card.Country());
        m_kUISmallCard.m_kSprQualityColor.spriteName  = UISmallCard.GetQualityColorImageString(card.Quality());
        m_kUISmallCard.m_kSprWeapons.spriteName       = UISmallCard.GetWeaponImageString((int)card.Militype());

        CSVCard.Item cardTableData = CSVCard.Instance().GetItem(card.GetCsvId());
        if (cardTableData != null)
        {
        }

    }
}
