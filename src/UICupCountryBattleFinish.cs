/*
 * setDate fills the faction and city labels from the battle data held by SYSCupCountrySystem,
 * looking up the names in the faction and city tables. If there is no battle data, those labels
 * keep their earlier text. The result label depends only on whether the battlefield reports the
 * player's warrior as dead. The merit label is filled whatever the other lookups return.
 */
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// End of a nation-war battle: the two factions, the city fought over, whether the player's army
/// came through, and the player's merit; the confirm button closes it.
/// </summary>
public class UICupCountryBattleFinish : MonoBehaviour
{
    public UILabel m_kLabAttacker;
    public UILabel m_kLabDefender;
    public UILabel m_kLabCity;
    public UILabel m_kLabResult;
    public UILabel m_kLabZhangong;
    public GameObject m_kBtnConfirm;

    void Start()
    {
        if (m_kBtnConfirm != null)
        {
            UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;
        }
    }

    public void setDate()
    {
        CCBattleData kData = Singleton<SYSCupCountrySystem>.Instance().GetBattleData();
        if (kData != null)
        {
            UT_UIHelper.SetText(m_kLabAttacker, FactionName(kData.fromFaction));
            UT_UIHelper.SetText(m_kLabDefender, FactionName(kData.tarFaction));
            CSVCupCountryCitys.Item kCity = CSVCupCountryCitys.Instance().GetItem(kData.tarCityId);
            UT_UIHelper.SetText(m_kLabCity, (kCity != null) ? kCity.strName : string.Empty);
        }

        // bAlive starts true, so with no battlefield the win text is shown.
        bool bAlive = true;
        CupCountryBattlefield kField = Singleton<CupCountryInstance>.Instance().BattleField;
        if (kField != null)
        {
            // The player ID is cast to int to match IsWarriorDead.
            bAlive = !kField.IsWarriorDead((int)PlayerData.Instance().GetPlayerID());
        }
        UT_UIHelper.SetText(m_kLabResult, bAlive ? ConstString.ArenaWin : ConstString.ArenaLose);
        UT_UIHelper.SetText(m_kLabZhangong, Singleton<SYSCupCountrySystem>.Instance().GetMySelfZhangong().ToString());
    }

    /// <summary>
    /// Returns an empty string when the faction ID is not in the table.
    /// </summary>
    private static string FactionName(int nFaction)
    {
        CSVCupCountryFaction.Item kItem = CSVCupCountryFaction.Instance().GetItem(nFaction);
        return (kItem != null) ? kItem.strName : string.Empty;
    }

    private void OnConfirm(GameObject kGo)
    {
        // Confirm destroys the whole object rather than hiding it.
        Destroy(gameObject);
    }
}
