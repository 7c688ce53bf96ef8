/*
 * Shows one head slot with the troop assigned to it. SetIndex stores the troop index and marks the
 * slot dirty, and the next Update redraws the portrait and morale label from SYSBuduiSystem, using
 * a CSV id for battle troops and a GUID otherwise. Init has to supply the label, sprite and
 * portrait before Start, because Start writes the label. GetMorale returns the cost cached at the
 * last redraw.
 */
using UnityEngine;

public class UISkillConfigHead : MonoBehaviour
{
    /// <summary>
    /// Troop index shown here; -1 means empty.
    /// </summary>
    private int m_Index = -1;
    /// <summary>
    /// The redraw waits for Update, so GetMorale still returns the old cost on the frame SetIndex
    /// is called; a GetLeftMorale call made right after SetIndex sees the previous occupant.
    /// </summary>
    private bool m_bDirty;
    private float m_CostMorale;

    private UILabel m_kLabel;
    private UISprite m_kSprite;
    public UIPortraitByGuid m_kPortraitGuid;

    private EBattleType m_eBattleType;
    private int m_nGroupIndex;

    void Start()
    {
        m_kLabel.text = ConstString.Morale + ": 0";
    }

    void Update()
    {
        if (m_bDirty)
        {
            m_bDirty = false;
            if(m_Index != -1)
            {
                if (SYSBuduiSystem.IsBattleTroop(m_eBattleType))
                {
                    int cardCsvID = SYSBuduiSystem.GetChiefCsvID(m_Index, m_eBattleType, m_nGroupIndex);
                    m_kPortraitGuid.SetCard(cardCsvID);
                }
                else
                {
                    int guid = SYSBuduiSystem.GetChiefGUID(m_Index, m_eBattleType, m_nGroupIndex);
                    m_kPortraitGuid.SetGuid(guid);
                }
                m_CostMorale = SYSBuduiSystem.GetTroopWarriorMoral(m_Index, m_eBattleType, m_nGroupIndex);
                // The sprite marks an empty slot: it is hidden while a troop is assigned and shown
                // again when the slot is cleared.
                if(m_kSprite.gameObject.activeSelf)
                    m_kSprite.gameObject.SetActive(false);
                m_kLabel.text = ConstString.Morale + ": " + m_CostMorale.ToString();
            }
            else
            {
                m_kPortraitGuid.SetGuid(SYSCardSystem.INVALID_GUID);
                m_CostMorale = 0;
                if(!m_kSprite.gameObject.activeSelf)
                    m_kSprite.gameObject.SetActive(true);
                if (m_kPortraitGuid != null && m_kPortraitGuid.gameObject.activeSelf)
                    m_kPortraitGuid.gameObject.SetActive(false);
                m_kLabel.text = ConstString.Morale + ": 0";
            }
        }
    }

    /// <summary>
    /// Only stores references and context; nothing is drawn until Start or the next dirty Update.
    /// </summary>
    public void Init(UILabel label, UISprite sprite, UIPortraitByGuid portrait, EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 1)
    {
        m_eBattleType     = eBattleType;
        m_nGroupIndex     = nGroupIndex;
        m_kLabel          = label;
        m_kSprite         = sprite;
        m_kPortraitGuid   = portrait;
    }

    public void SetIndex(int index)
    {
        m_Index = index;
        m_bDirty = true;
    }

    public int GetTroopIndex()
    {
        return m_Index;
    }

    public float GetMorale()
    {
        return m_CostMorale;
    }
}
