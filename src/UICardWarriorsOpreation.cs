/*
 * Holds the card guid for the warrior screen and switches among its three panels, keeping one of
 * them active. SetData stores the guid, shows this object and, for a valid guid, opens the select
 * panel. OpenUI refreshes the equipment and select panels from the stored guid when it shows them.
 * The detail panel is filled through SelectWarrior instead, and it shows itself without hiding the
 * other panels.
 */
using UnityEngine;

public class UICardWarriorsOpreation : MonoBehaviour
{
    public UICardWarriorsDetail m_kPanelDetail;
    public UICardWarriorsEquipment m_kPanelEquipment;
    public UICardWarriorsSelect m_kPanelSelect;
    /// <summary>
    /// The child panels read this through GetGuid; it stays invalid until SetData is called.
    /// </summary>
    private int m_nGuid = SYSCardSystem.INVALID_GUID;

    public void SetData(int nGuid)
    {
        this.m_nGuid = nGuid;

        base.gameObject.SetActive(true);

        if (this.m_nGuid == SYSCardSystem.INVALID_GUID)
        {
            return;
        }

        this.OpenUI(2);
    }
    /// <summary>
    /// 1 shows equipment, 2 shows select and 3 shows detail; any other value changes nothing.
    /// </summary>
    public void OpenUI(int nType)
    {
        switch (nType)
        {
            case 1:
                this.m_kPanelEquipment.gameObject.SetActive(true);
                this.m_kPanelEquipment.SetData(this.m_nGuid);

                this.m_kPanelDetail.gameObject.SetActive(false);
                this.m_kPanelSelect.gameObject.SetActive(false);
                break;
            case 2:
                this.m_kPanelSelect.gameObject.SetActive(true);
                this.m_kPanelSelect.SetData(this.m_nGuid);

                this.m_kPanelEquipment.gameObject.SetActive(false);
                this.m_kPanelDetail.gameObject.SetActive(false);
                break;
            case 3:
                this.m_kPanelDetail.gameObject.SetActive(true);

                this.m_kPanelSelect.gameObject.SetActive(false);
                this.m_kPanelEquipment.gameObject.SetActive(false);
                break;
        }
    }

    public void SelectWarrior(CSVSoldireTech.Item kItem)
    {
        this.m_kPanelDetail.SetData(kItem);
    }


    public int GetGuid()
    {
        return this.m_nGuid;
    }
}
