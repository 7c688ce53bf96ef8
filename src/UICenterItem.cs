/*
 * Places the label to the right of the icon, then shifts the whole item left by half their
 * combined width so the pair is centred on its parent.
 */
using UnityEngine;

public class UICenterItem : MonoBehaviour
{
    public UITexture m_kIcon;

    public UILabel m_kLab;

    private float offset;
    // Use this for initialization
    void Start()
    {
        this.m_kLab.transform.localPosition = new Vector3(m_kIcon.transform.localScale.x + offset, -4, 0);

        float labWidth = this.m_kLab.transform.localScale.x * NGUIMath.CalculateRelativeWidgetBounds(m_kLab.transform).size.x;

        // The label counts as at least 10 wide, so an empty label still leaves a gap.
        if (labWidth <= 10)
        {
            labWidth = 10;
        }

        // offset is never assigned here, so it adds 0. Example: icon 30 and label 50 give width
        // 80, so x becomes -40.
        float width = m_kIcon.transform.localScale.x + labWidth + offset;
        this.gameObject.transform.localPosition = new Vector3(-(width / 2), this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
    }

    void OnEnable()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
