/*
 * Shows a buff icon that follows a team object on screen. SetData picks the icon texture from the
 * buff id, and Update projects the team's world position into UI space each frame. When the team
 * object is gone, the item removes its entry from the owning manager and destroys itself.
 */
using System;
using UnityEngine;

public class UICupCountryBuffItem : MonoBehaviour
{
    public UICupCountryBuffItemMrg m_kPanelMrg;
    public UIRoot m_kRoot;
    public UITexture m_kTexBuffIcon;

    private BuffItem m_kBuff;

    public void SetData(BuffItem team)
    {
        m_kBuff = team;
        this.gameObject.SetActive(true);

        string strTexName = String.Empty;
        // Only the speed and attack buffs have textures. Any other id leaves the name empty, so
        // only the folder path is passed to the loader.
        switch (team.m_nBuffId)
        {
            //加速
            case (int)ECCBuffType.Speed:
                strTexName = "icon_speedup_Tex";
                break;
            //强攻
            case (int)ECCBuffType.Atk:
                strTexName = "icon_powerup_Tex";
                break;
        }

        RenderUtility.LoadUITexture(m_kTexBuffIcon, "UI/WorldWar/"+strTexName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
    }

    void Update()
    {
        if (m_kBuff.m_kTeam == null)
        {
            m_kPanelMrg.RemoveBuff(m_kBuff.m_nMainIndex, m_kBuff.m_nIndex);
            Destroy(this.gameObject);
            return;
        }

        Vector3 vPos = m_kRoot.TransformToUIPos(Camera.main, m_kBuff.m_kTeam.transform.position);
        // Z is zeroed so the icon stays in the UI plane whatever depth the projection returns.
        vPos.z = 0;
        this.gameObject.transform.localPosition = vPos;
    }
}

/// <summary>
/// The pair of m_nMainIndex and m_nIndex is the key the manager uses to detect duplicates and to
/// remove entries.
/// </summary>
public class BuffItem
{
    public int m_nMainIndex;
    public int m_nIndex;
    public GameObject m_kTeam;
    public int m_nBuffId;
}
