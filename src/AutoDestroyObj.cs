/*
 * Destroys the assigned object once Update has run more frames than the configured delay count.
 */
using UnityEngine;

public class AutoDestroyObj : MonoBehaviour {

	public GameObject m_kMainObj;
	public int	m_nDelayTime;
	private int nCount =0;
	void Start () {
	
	}
	
	void Update () 
	{
		if (nCount<m_nDelayTime)
		{
			nCount++;
		}
		else 
		{
			Destroy(m_kMainObj);
		}
	}
}
