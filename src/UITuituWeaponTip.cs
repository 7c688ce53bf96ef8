/*
 * Creates a weapon detail panel from UIManager on the first SetData call. It parents the panel
 * under this object at unit scale and z -5, then reuses it for each weapon shown.
 */
using UnityEngine;

public class UITuituWeaponTip : MonoBehaviour
{
	private UIWeaponSelectDetail m_kWeapon;
	
	// Use this for initialization
	void Start () 
	{

	}

	public void SetData(MagicWeapon rData)
	{
		if (m_kWeapon == null)
		{
			m_kWeapon = Singleton<UIManager>.Instance().ShowWeaponTip().GetComponent<UIWeaponSelectDetail>();
			m_kWeapon.transform.parent = gameObject.transform;
			m_kWeapon.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			m_kWeapon.transform.localPosition = new Vector3(0.0f, 0.0f,-5f);
		}

		m_kWeapon.SetData(rData, true);
	}
}
