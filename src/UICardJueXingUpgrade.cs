/*
 * Shows a card's awakening level and experience next to the cards the awakening system picks
 * automatically to feed it, and the level that experience would reach. SetData stores both the
 * guid and the picked guids, and the upgrade button sends exactly that stored pick.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Awakening growth of a card: its awakening level and experience, the cards picked to be
/// consumed (the system's automatic pick: up to five free, unlocked, level-one cards) with the
/// experience they give and the level that would reach; the upgrade button sends them.
/// </summary>
public class UICardJueXingUpgrade : MonoBehaviour
{
    public UILabel m_kLabLevel;
    public UILabel m_kLabExp;
    public UILabel m_kLabAddExp;
    public UILabel m_kLabNextLevel;
    public UIPortraitByGuid[] m_kPortraits = new UIPortraitByGuid[5];
    public GameObject m_kBtnUpgrade;

    private int m_nGuid = SYSCardSystem.INVALID_GUID;
    private List<int> m_kSelected = new List<int>();

    void Start()
    {
        if (m_kBtnUpgrade != null)
        {
            UIEventListener.Get(m_kBtnUpgrade).onClick += OnUpgrade;
        }
    }

    public void SetData(int nGuid)
    {
        m_nGuid = nGuid;
        Card kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(nGuid);
        if (kCard == null)
        {
            return;
        }
        // Replaces any earlier pick, so the upgrade sends the cards shown by the latest SetData.
        m_kSelected = Singleton<SYSJueXing>.Instance().GetAutoSelectCard(nGuid);

        int nExp = kCard.GetJueXingExp();
        int nAddExp = Singleton<SYSJueXing>.Instance().GetExpOfCard(m_kSelected);
        int nMax = Singleton<SYSJueXing>.Instance().GetJueXingMaxLv(kCard);
        // The predicted level comes from current plus added experience and is capped at the
        // awakening maximum; for example, 80 + 50 gives the level for 130, or the maximum if that
        // is lower.
        int nNext = Mathf.Min(nMax, Singleton<SYSJueXing>.Instance().GetJueXingLevelByExp(nExp + nAddExp));

        UT_UIHelper.SetText(m_kLabLevel, kCard.GetJueXingLevel().ToString());
        UT_UIHelper.SetText(m_kLabExp, nExp.ToString());
        UT_UIHelper.SetText(m_kLabAddExp, "+" + nAddExp);
        UT_UIHelper.SetText(m_kLabNextLevel, nNext.ToString());

        for (int i = 0; i < m_kPortraits.Length; ++i)
        {
            if (m_kPortraits[i] == null)
            {
                continue;
            }
            // Slots beyond the pick are hidden; picked cards beyond the slot count are sent but
            // not shown.
            bool bUsed = i < m_kSelected.Count;
            m_kPortraits[i].gameObject.SetActive(bUsed);
            if (bUsed)
            {
                m_kPortraits[i].SetGuid(m_kSelected[i]);
            }
        }
        gameObject.SetActive(true);
    }

    private void OnUpgrade(GameObject kGo)
    {
        if (m_nGuid == SYSCardSystem.INVALID_GUID)
        {
            return;
        }
        if (m_kSelected.Count == 0)
        {
            // With nothing picked, only a notice is shown and no request goes out.
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.OfferingCardIsInSufficient);
            return;
        }
        Singleton<SYSJueXing>.Instance().OnReqUpgradeCard(m_nGuid, m_kSelected);
    }
}
