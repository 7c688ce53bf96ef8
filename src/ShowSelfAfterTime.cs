/*
 * Hides the first child whenever the object is enabled, then shows that child once timeToHide
 * seconds have passed.
 */
using UnityEngine;

public class ShowSelfAfterTime : MonoBehaviour
{
	public float timeToHide = 3.0f;

    void Awake()
    {
        if (transform.GetChild(0) != null)
        {
            transform.GetChild(0).gameObject.SetActive( false );
        }
    }

	void OnEnable()
	{
		// The child is hidden again on every enable, so each enable repeats the hidden-then-shown
		// sequence.
		transform.GetChild(0).gameObject.SetActive( false );
		StartCoroutine( _WaitAndHide() );
	}

	private System.Collections.IEnumerator _WaitAndHide()
	{
		yield return new WaitForSeconds( timeToHide );
        transform.GetChild(0).gameObject.SetActive( true );
	}
}
