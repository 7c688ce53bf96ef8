/*
 * Shows a text-only event with a picture and a continue button that reports the event finished.
 * SetData loads the quest by id, lays out the text per language and activates the panel. Start
 * wires the continue click.
 */
using UnityEngine;

public class UICupCountryEventTalk : MonoBehaviour
{
    public UILabel m_kLabContent;
    public UITexture m_kTexMain;
    public GameObject m_kObjContiue;

    private CSVCupCountryQuest.Item m_kItem;

    void Start()
    {
        // Assigning with = replaces any click handler already on the button.
        UIEventListener.Get(m_kObjContiue).onClick = OnContiue;
    }

    public void SetData(int nCSVId)
    {
        m_kItem = CSVCupCountryQuest.Instance().GetItem(nCSVId);
        if (m_kItem == null)
            return;

        m_kLabContent.text = m_kItem.strTitle;

        // English, Vietnamese and Thai text gets a wider line that starts further left: 620 at x
        // -305. Other languages use 505 at x -250.
        switch (Singleton<SdkInterface>.Instance().Data.Language)
        {
            case RegionLanguage.English:
			case RegionLanguage.Vietnam:
			case RegionLanguage.Thailand:
                m_kLabContent.pivot = UIWidget.Pivot.TopLeft;
                m_kLabContent.gameObject.transform.localPosition = new Vector3(-305, -62, -3);
                m_kLabContent.lineWidth = 620;
                break;

            default:
                m_kLabContent.pivot = UIWidget.Pivot.TopLeft;
                m_kLabContent.gameObject.transform.localPosition = new Vector3(-250, -62, -3);
                m_kLabContent.lineWidth = 505;
                break;
        }

        RenderUtility.LoadUITexture(m_kTexMain, "UI/Event/" + m_kItem.strIcon);
        this.gameObject.SetActive(true);
    }

    void OnContiue(GameObject kGo)
    {
        // Sends 0 as the index, where the choice buttons send their own option index.
        Singleton<SYSCupCountrySystem>.Instance().OnReqFinishEvent(0);
    }
}
