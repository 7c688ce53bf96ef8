/*
 * Shows a single text label, setting its content and activating it.
 */
using UnityEngine;

public class UIMessageSimple : MonoBehaviour {

    public UILabel m_kLabText;

    public void SetData(string strContent)
    {
        m_kLabText.text = strContent;
        m_kLabText.gameObject.SetActive(true);
    }

}
