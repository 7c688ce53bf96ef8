/*
 * Holds one row's weapon widget. On click, it sends SelectWeapon with that widget to this object
 * and its ancestors.
 */
using UnityEngine;
using System;

public class UIWeaponMainListItem :MonoBehaviour
{
    public UIMagicWeapon m_kWeapon;

    public void SetWeapon(UIMagicWeapon nWeapon)
    {
        if (nWeapon == null)
        {
            return;
        }

        m_kWeapon = nWeapon;
    }

    public int GetGuid()
    {
        // Returns 0 when no widget or no weapon is set.
        if (m_kWeapon != null && m_kWeapon.GetWeapon() != null)
        {
            return m_kWeapon.GetWeapon().Guid;
        }
        return 0;
    }

    void Update()
    {
    }

    void OnClick()
    {
        SendMessageUpwards("SelectWeapon", m_kWeapon);
    }
}
