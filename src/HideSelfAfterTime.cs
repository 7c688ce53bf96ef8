/*
 * Each time the object is enabled, a coroutine deactivates it again after timeToHide seconds.
 */
using UnityEngine;

public class HideSelfAfterTime : MonoBehaviour
{
	public float timeToHide = 3.0f;

	void OnEnable()
	{
		StartCoroutine( _WaitAndHide() );
	}

	private System.Collections.IEnumerator _WaitAndHide()
	{
		yield return new WaitForSeconds( timeToHide );
        gameObject.SetActive( false );
	}
}
