/*
 * Drives the _AlphaCutoff value of the texture's own material, either set directly from a percent
 * or raised over time by Update.
 */
using UnityEngine;



public class UITexCutoff : MonoBehaviour {
    
    public UITexture m_kTex;

    float m_kTime;
    float m_fSpeed;
    /// <summary>
    /// Starts at -1, so the first value is always written.
    /// </summary>
    float m_lastAlpha = -1;

    void Awake()
    {
        // The material is copied so that cutoff changes do not affect other widgets sharing it.
        m_kTex.material = Object.Instantiate(m_kTex.material) as Material; 
    }

    void Update()
    {
        if (m_fSpeed != 0f)
        {
            m_kTime += Time.deltaTime;
            // The cutoff is time times speed, clamped to 1: a speed of 0.5 reaches 1 after 2
            // seconds.
            _UpdateAlpha(m_kTime * m_fSpeed);
        }
    }

    void _UpdateAlpha(float alpha)
    {
        alpha = Mathf.Clamp01(alpha);
        if (m_lastAlpha != alpha)
        {
            m_kTex.material.SetFloat("_AlphaCutoff", alpha);
            m_lastAlpha = alpha;
        }
    }
	
    public void SetPercent(float fPercent)
    {
        // A percent of 0.3 sets the cutoff to 0.7. A percent of 0 or below gives 1 and hides the
        // object.
        float percent = 1 - fPercent;
        _UpdateAlpha(percent);
        m_kTime = 0;
        m_fSpeed = 0f;

         gameObject.SetActive(percent < 1);
    }

    public void PlayAnimation(float fSpeed)
    {
        m_kTime = 0;
        m_fSpeed = fSpeed;

        gameObject.SetActive(true);
    }
}
