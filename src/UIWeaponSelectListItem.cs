/*
 * Holds one weapon icon in a scrolling selection list and shows the icon only while this item is
 * within one world unit vertically of the m_kShowPos marker. GetGuid returns 0 when either the
 * icon or its weapon is missing.
 */
using System;
using UnityEngine;

/// <summary>
/// 武器选择的的列表内容
/// </summary>
public class UIWeaponSelectListItem : MonoBehaviour
{
    public UIMagicWeapon m_kWeapon = null;
    public GameObject m_kShowPos;

    public void SetWeapon(UIMagicWeapon nWeapon)
    {
        if (nWeapon == null)
        {
            return;
        }
        m_kWeapon = nWeapon;
    }

    /// <summary>
    /// 获取神兵
    /// </summary>
    /// <returns></returns>
    public UIMagicWeapon GetWeapon()
    {
        return m_kWeapon;
    }

    public int GetGuid()
    {
        if (m_kWeapon != null && m_kWeapon.GetWeapon()!=null)
        {
            return m_kWeapon.GetWeapon().Guid;
        }
        return 0;
    }

    void Update()
    {
        
        if (m_kWeapon != null)
        {
            float y = gameObject.transform.position.y;
            float t = m_kShowPos.gameObject.transform.position.y;
            float d = Mathf.Abs(y - t);
            // The gap is in world units; for example, an item at y 0.4 with the marker at 1.6
            // gives 1.2, so the icon is hidden.
            if (d > 1)
            {
                m_kWeapon.gameObject.SetActive(false);
            }
            else
            {
                m_kWeapon.gameObject.SetActive(true);
            }
        }
    }
}
