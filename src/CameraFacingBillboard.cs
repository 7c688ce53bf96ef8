using UnityEngine;

/*
CameraFacingBillboard.cs
Description: This Billboard script is used to make the attached object
always face along the main camera's view direction.
 */
public class CameraFacingBillboard : MonoBehaviour
{
	void Update() 
	{
		Camera mainCam = Camera.main;
		if (mainCam == null) return;

		// Forward is set opposite the camera's view direction, which keeps the object parallel to
		// the screen, and up follows the camera's roll.
		Vector3 Dir = transform.position + mainCam.transform.rotation * Vector3.back;
		transform.LookAt(Dir, mainCam.transform.rotation * Vector3.up);
	}
}
