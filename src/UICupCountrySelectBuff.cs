using UnityEngine;

/// <summary>
/// One team buff the leader may pick in the team panel: its icon in the buff's colour; a click
/// asks the server to buy it for the team.
/// </summary>
public class UICupCountrySelectBuff : MonoBehaviour
{
    public UITexture m_kTexIcon;
    public UITexture m_kTexBg;

    private CSVCupCountryTeamBuff.Item m_kBuff;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += OnSelect;
    }

    public void SetData(CSVCupCountryTeamBuff.Item kBuff)
    {
        m_kBuff = kBuff;
        if (kBuff == null)
        {
            gameObject.SetActive(false);
            return;
        }
        if (m_kTexIcon != null)
        {
            RenderUtility.LoadUITexture(m_kTexIcon, kBuff.strTex, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        }
        if (m_kTexBg != null)
        {
            m_kTexBg.color = new Color(kBuff.fColorR, kBuff.fColorG, kBuff.fColorB, 150.0f / 255.0f);
        }
        gameObject.SetActive(true);
    }

    private void OnSelect(GameObject kGo)
    {
        if (m_kBuff != null)
        {
            Singleton<SYSCupCountrySystem>.Instance().OnReqSelectBuff(m_kBuff.id);
        }
    }
}
