/*
 * Scales an item by its horizontal distance to a target, from full size when aligned down to 0.75
 * further off, and swaps its static effect for a moving one when PlayFX is called.
 */
using UnityEngine;

public class UIShengxingSelectItem : MonoBehaviour
{
	public GameObject tagert;

	public int m_nCSVId ;

	private float m_kPos;
	private float m_kTargetPos;
	private float m_kDistance;
	
	public GameObject FX_Move;
	public GameObject FX_Static;
	
	void Start()
	{
		FX_Move.SetActive(false);
		FX_Static.SetActive(true);
	}

	void Update () 
	{
		m_kPos = gameObject.transform.position.x;
		m_kTargetPos = tagert.transform.position.x;
		m_kDistance = Mathf.Abs(m_kPos-m_kTargetPos);
		
		// Within 2 units the scale is 1 minus the distance, snapped to 0 below 0.1 and capped at
		// 0.25. A distance of 0.05 gives scale 1, and 1.5 gives 0.75. Beyond 2 units the last
		// scale is kept.
		if(m_kDistance<2)
		{
			if(m_kDistance<0.1f)
			{
				m_kDistance = 0;
			}
			if(m_kDistance>0.25f)
			{
				m_kDistance = 0.25f;
			}
			this.gameObject.transform.localScale = new Vector3(1-m_kDistance,1-m_kDistance,1);
		}
	}
	
	public void PlayFX()
	{
		FX_Static.SetActive(false);
		FX_Move.SetActive(true);
	}
	
}
