using UnityEngine;

/// <summary>
/// Zoom level of a map view, 0 (farthest) to 1 (nearest): two fingers pinching apart zoom in and
/// together zoom out, the mouse wheel (or an OnScroll message reaching this object) does the same.
/// The view reads GetScale each frame.
/// </summary>
public class CP_ZoomInOut : MonoBehaviour
{
    public float m_fScale = 0.5f;
    /// <summary>
    /// Scale change per pixel of pinch.
    /// </summary>
    public float m_fPinchSpeed = 0.002f;
    /// <summary>
    /// Scale change per unit of wheel.
    /// </summary>
    public float m_fWheelSpeed = 0.5f;

    private float m_fLastPinch = -1f;

    public float GetScale()
    {
        return m_fScale;
    }

    void Update()
    {
        if (Input.touchCount == 2)
        {
            Vector2 kPos0 = Input.GetTouch(0).position;
            Vector2 kPos1 = Input.GetTouch(1).position;
            float fDistance = Vector2.Distance(kPos0, kPos1);
            if (m_fLastPinch >= 0f)
            {
                Zoom((fDistance - m_fLastPinch) * m_fPinchSpeed);
            }
            m_fLastPinch = fDistance;
        }
        else
        {
            m_fLastPinch = -1f;
        }

        float fWheel = Input.GetAxis("Mouse ScrollWheel");
        if (fWheel != 0f)
        {
            Zoom(fWheel * m_fWheelSpeed);
        }
    }

    void OnScroll(float fDelta)
    {
        Zoom(fDelta * m_fWheelSpeed);
    }

    private void Zoom(float fDelta)
    {
        m_fScale = Mathf.Clamp01(m_fScale + fDelta);
    }
}
