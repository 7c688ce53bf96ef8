/*
 * Warrior-change messages only set a dirty flag. Update does the rebuild at most once per frame,
 * and only once the battlefield has warriors. Each pass adds the two wall plates the first time,
 * then adds plates for warriors not yet in m_kItems. Existing plates are kept and none are removed
 * here. NewItem clones the template under the template's parent, copies its scale and gives each
 * plate a reference back to this manager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Head plates of a nation-war battle: one UICupCountryHPItem per fighter of both sides (and one
/// for each side's wall), built from m_kItem when the battlefield's warriors change, so every
/// fighter shows its name and the damage it takes.
/// </summary>
public class UICupCountryHPMgr : MonoBehaviour
{
    public UICupCountryHPItem m_kItem;
    public bool m_bShowWalls = true;

    /// <summary>
    /// Keyed by warrior instance, so later passes skip warriors that already have a plate.
    /// </summary>
    private Dictionary<CupCountryBattleWarrior, UICupCountryHPItem> m_kItems = new Dictionary<CupCountryBattleWarrior, UICupCountryHPItem>();
    private List<UICupCountryHPItem> m_kWalls = new List<UICupCountryHPItem>();
    /// <summary>
    /// Starts true so the first Update builds the plates.
    /// </summary>
    private bool m_bDirty = true;

    void Awake()
    {
        if (m_kItem != null)
        {
            m_kItem.gameObject.SetActive(false);
        }
        MessageHelper.AddListener(MessageName.MN_CC_WARRIOR_CHANGED, OnWarriorChanged);
    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_CC_WARRIOR_CHANGED, OnWarriorChanged);
    }

    private void OnWarriorChanged()
    {
        m_bDirty = true;
    }

    void Update()
    {
        if (!m_bDirty || m_kItem == null)
        {
            return;
        }
        CupCountryBattlefield kField = Singleton<CupCountryInstance>.Instance().BattleField;
        // The flag stays set while the battlefield is not ready, so the build is retried on the
        // next frame.
        if (kField == null || kField.GetWarriors() == null)
        {
            return;
        }
        // The flag is cleared before building, so a message that arrives during the build triggers
        // another pass.
        m_bDirty = false;

        // The walls are added only once, while the wall list is still empty.
        if (m_bShowWalls && m_kWalls.Count == 0)
        {
            AddWall((int)SCountryWarrior.ECountryWarriorSide.ESIDE_RED);
            AddWall((int)SCountryWarrior.ECountryWarriorSide.ESIDE_BLUE);
        }

        AddSide(kField, ESide.SIDE_Red);
        AddSide(kField, ESide.SIDE_Blue);
    }

    private void AddSide(CupCountryBattlefield kField, ESide eSide)
    {
        CupCountryWarriorList kList = kField.GetWarriors().GetMilitary(eSide);
        if (kList == null)
        {
            return;
        }
        List<CupCountryBattleWarrior> kWarriors = kList.GetWarriors();
        for (int i = 0; i < kWarriors.Count; ++i)
        {
            CupCountryBattleWarrior kWarrior = kWarriors[i];
            if (kWarrior == null || m_kItems.ContainsKey(kWarrior))
            {
                continue;
            }
            UICupCountryHPItem kItem = NewItem();
            // The third argument is a running number shared by both sides. Red warriors are
            // numbered first, and blue continues after them; for example, with 3 red plates the
            // first blue plate gets 3.
            kItem.SetData(eSide, kWarrior, m_kItems.Count);
            m_kItems.Add(kWarrior, kItem);
        }
    }

    private void AddWall(int nSide)
    {
        UICupCountryHPItem kItem = NewItem();
        kItem.SetWall(nSide);
        // Clones of the hidden template start inactive, so the wall plate is shown here.
        kItem.gameObject.SetActive(true);
        m_kWalls.Add(kItem);
    }

    private UICupCountryHPItem NewItem()
    {
        GameObject kGo = NGUITools.AddChild(m_kItem.transform.parent.gameObject, m_kItem.gameObject);
        // NGUITools.AddChild resets the clone's scale, so the template's scale is copied back.
        kGo.transform.localScale = m_kItem.transform.localScale;
        UICupCountryHPItem kItem = kGo.GetComponent<UICupCountryHPItem>();
        kItem.m_kHPMgr = this;
        return kItem;
    }
}
