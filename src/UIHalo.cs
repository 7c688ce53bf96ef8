/*
 * Spins two sprites in opposite directions about z at 3 degrees per second, scaled by frame time.
 */
using UnityEngine;

public class UIHalo : MonoBehaviour 
{
	const float SPEED = 3f;
	
	public Transform m_kBSpr;
	public Transform m_kFSpr;
	
	void Update ()
	{
		m_kBSpr.localRotation *= Quaternion.Euler (0f, 0f, SPEED * Time.deltaTime);
		m_kFSpr.localRotation *= Quaternion.Euler (0f, 0f, -SPEED * Time.deltaTime);
	}
}
