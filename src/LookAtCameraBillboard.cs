/*
 * Turns this object toward the main camera every frame, in edit mode too, using world forward as
 * the up hint.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookAtCameraBillboard : MonoBehaviour
{
	private Transform mMainCamera;
	private Transform mThisTransform;
	void Start()
	{
		mMainCamera = Camera.main.transform;
		mThisTransform = transform;
	}
	
	void Update()
	{
		if (mMainCamera == null)
		{
			mMainCamera = Camera.main.transform;
		}

		mThisTransform.LookAt(mMainCamera, Vector3.forward);
	}
}
