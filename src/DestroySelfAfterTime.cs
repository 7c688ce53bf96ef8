/*
 * On enable, waits _timeToHide seconds, invokes the handlers subscribed through m_kLeftWork,
 * clears them, and then destroys its GameObject.
 */
using UnityEngine;

public class DestroySelfAfterTime : MonoBehaviour
{
	public float _timeToHide = 3.0f;

	public delegate void LeftWork();
	private LeftWork om;
	public event LeftWork m_kLeftWork
	{
		add{ om += value; }
		remove{ om -= value; }
	}

	void OnEnable()
	{
		StartCoroutine( _WaitAndHide() );
	}

	private System.Collections.IEnumerator _WaitAndHide()
	{
		yield return new WaitForSeconds( _timeToHide );

		if( om != null )
		{
			om();
			// Cleared after invoking so the handlers cannot run a second time.
			om = null;
		}

		Destroy( gameObject );
	}
}
