/*
 * Each time the object is enabled, it waits m_fTimeToPlay seconds and then replays its animation
 * through ResourceMgr at m_fSpeed. It replays forwards or backwards depending on m_eType.
 */
using System.Collections;
using UnityEngine;

public class ReplayAnimAfterTime : MonoBehaviour
{
    public enum PLAYTYPE
    {
        PT_FORWARD,
        PT_BACKWARD
    }

    /// <summary>
    /// Selects which ResourceMgr replay call WaitToPlay makes.
    /// </summary>
    public PLAYTYPE m_eType;

	public float m_fTimeToPlay = 3.0f;
    public float m_fSpeed = 1.0f;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	IEnumerator WaitToPlay()
    {
		yield return new WaitForSeconds( m_fTimeToPlay );

        if( m_eType == PLAYTYPE.PT_FORWARD )
        {
		    ResourceMgr.ReplayAnimatioinForwards( gameObject, m_fSpeed );
        }
        else
        {
		    ResourceMgr.ReplayAnimatioinBackwards( gameObject, m_fSpeed, false );
        }
	}

    void OnEnable()
    {
        StartCoroutine( WaitToPlay() );
    }
}
