using UnityEngine;

/// <summary>
/// Shakes the camera object it is added to: shakeCamera moves it around its resting position for
/// m_fDuration seconds, less and less, then puts it back and removes itself.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    public float m_fDuration = 0.5f;
    public float m_fAmplitude = 10f;

    private bool m_bShaking = false;
    private float m_fTime = 0f;
    private Vector3 m_kRestPosition;

    public void shakeCamera()
    {
        if (!m_bShaking)
        {
            m_kRestPosition = transform.localPosition;
        }
        m_bShaking = true;
        m_fTime = 0f;
    }

    void Update()
    {
        if (!m_bShaking)
        {
            return;
        }

        m_fTime += Time.deltaTime;
        if (m_fTime >= m_fDuration)
        {
            m_bShaking = false;
            transform.localPosition = m_kRestPosition;
            Destroy(this);
            return;
        }

        float fStrength = m_fAmplitude * (1f - m_fTime / m_fDuration);
        Vector3 kOffset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * fStrength;
        transform.localPosition = m_kRestPosition + kOffset;
    }
}
