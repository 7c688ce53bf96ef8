/*
 * Forces the sibling UIWidget's alpha to the public value every frame, after Update has run.
 */
using UnityEngine;

public class CPWidgetAlphaController : MonoBehaviour 
{
	public float m_fAlpha = 1f;
		
	void LateUpdate()
	{
		GetComponent<UIWidget>().alpha = m_fAlpha;
	}
}
