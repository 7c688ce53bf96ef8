/*
 * Fades an object's _TintColor alpha as it nears the main camera and hides its renderer when the
 * fade drops below 0.1. Start caches the material, its original tint and a squared-distance range,
 * and Update reads these each frame.
 */
using System;
using UnityEngine;

public class AlphaControl : MonoBehaviour
{
	private Transform m_trans;

	private Color m_tintColor;
	private Color m_newColor;
	private Material m_mtl;
	public float m_alphaFactor = 1.0f;

	private Vector3 m_sqrSize;
	
	public bool m_auto = true;
	public float m_minDist = 10.0f;
	public float m_maxDist = 100.0f;
	// Use this for initialization
	void Start()
	{
		m_trans = transform;
		m_tintColor = new Color();
		m_newColor = new Color();

		m_mtl = renderer.material;

		Vector3 boundSize = renderer.bounds.size;
		// The auto range comes from the largest bounds extent: an extent of 10 fades in from 50 to
		// 150 squared units.
		m_sqrSize.z = (float)Math.Max(boundSize.x, (float)Math.Max(boundSize.y, boundSize.z));
		m_sqrSize.x = m_sqrSize.z * m_sqrSize.z * 1.5f;
		m_sqrSize.y = m_sqrSize.z * m_sqrSize.z * 0.5f;

		m_tintColor = m_mtl.GetColor("_TintColor");
	}
	
	// Update is called once per frame
	void Update()
	{
		if (m_trans == null || Camera.main == null) return;
		float distToCam = (m_trans.position - Camera.main.transform.position).sqrMagnitude;
		if (m_auto)
		{
			m_alphaFactor = Mathf.InverseLerp(m_sqrSize.y, m_sqrSize.x, distToCam);
		}
		else
		{
			m_alphaFactor = Mathf.InverseLerp(m_minDist * m_minDist, m_maxDist * m_maxDist, distToCam);
		}

		if (m_alphaFactor < 0.1f)
		{
			renderer.enabled = false;
			return;
		}
		else
		{
			renderer.enabled = true;
		}

		// Starting from the tint cached in Start keeps the alpha from being multiplied down again
		// every frame.
		m_newColor = m_tintColor;
		m_newColor.a = m_newColor.a * m_alphaFactor;
		m_mtl.SetColor("_TintColor", m_newColor);

	}
}
