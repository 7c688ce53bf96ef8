/*
 * Shows one troop entry: the commander of troop m_nTroopIndex with name, level and portrait, or a
 * placeholder object when that troop has no commander card. SetTroopIndex should be called before
 * the first Update, because refreshUI indexes the troop array with it. Update redraws whenever the
 * card or troop dirty counter changes. Both snapshots start at -1, so the first frame redraws
 * unless a counter is -1.
 */
using UnityEngine;
using sanguoprotocol;


public class UIBuduiWarriorItem : MonoBehaviour
{
    public GameObject m_kHasObj;
    public GameObject m_kNotObj;
    public GameObject m_kPortraitBack;
    public UILabel m_lblWarriorName;

    private UIPortraitByGuid m_kPortrait;

    /// <summary>
    /// Defaults to 0 until SetTroopIndex is called.
    /// </summary>
    private int m_nTroopIndex;

    public void SetTroopIndex(int nTroopIndex)
    {
        m_nTroopIndex = nTroopIndex;
    }

    void Start()
    {
    }

    private int m_nCardDirtyflag = -1;
    private int m_nTroopDirtyflag = -1;
    /// <summary>
    /// Each counter is checked separately, so if both change in one frame refreshUI runs twice.
    /// </summary>
    void Update()
    {
        if (m_nCardDirtyflag != SYSCardSystem.Instance().GetDirtyFlag())
        {
            refreshUI();
            m_nCardDirtyflag = SYSCardSystem.Instance().GetDirtyFlag();
        }
        if (m_nTroopDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops))
        {
            refreshUI();
            m_nTroopDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Troops);
        }
    }

    private void refreshUI()
    {
        SCDataTroops kDataTroops = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops);
        int nCommanderCardGuid = kDataTroops.troops[m_nTroopIndex].commandercardguid;
        Card kCard = SYSCardSystem.Instance().FindOneCard(nCommanderCardGuid);
        // Active states are only written when they differ, switching between the commander object
        // and the placeholder.
        if (kCard == null)
        {
            if (m_kHasObj.activeSelf)
            {
                m_kHasObj.SetActive(false);
            }
            if (m_kNotObj.activeSelf == false)
            {
                m_kNotObj.SetActive(true);
            }
            return;
        }
        else
        {
            if (m_kHasObj.activeSelf == false)
            {
                m_kHasObj.SetActive(true);
            }
            if (m_kNotObj.activeSelf)
            {
                m_kNotObj.SetActive(false);
            }
        }

        // For example "Name\nLv.12".
        string strName = kCard.Name() + "\nLv." + kCard.GetLevel();
        m_lblWarriorName.text = strName;

        // The portrait is created once, the first time a commander is found, parented under
        // m_kHasObj and offset -117.5 on x; later refreshes only change its guid.
        if (m_kPortrait == null)
        {
            m_kPortrait = UICardFactory.GetUIPortraitByGuid();
            UIManager.AddChild(m_kHasObj, m_kPortrait.gameObject);
            m_kPortrait.gameObject.transform.localPosition = new Vector3(-117.5f, 0, -1);
            m_kPortrait.gameObject.transform.localScale = new Vector3(1, 1, 1);
            m_kPortrait.gameObject.GetComponent<UIPortrait>().SetKilled(true);

            m_kPortrait.gameObject.SetActive(true);
        }
        m_kPortrait.SetGuid(nCommanderCardGuid);
    }
}
