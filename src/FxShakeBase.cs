using UnityEngine;

/// <summary>
/// Camera shake carried by an effect: while an effect with a T component is shown (for
/// m_fDuration seconds from when it appears) the shake of T's camera is on, and the offsets it
/// should take this frame are in ShakeLocalPosotion and ShakeLocalRotation, fading out towards
/// the end. Each kind of shake (FxShakeCamera, FxShakeUiCamera) keeps its own state.
/// </summary>
public class FxShakeBase<T> : MonoBehaviour where T : FxShakeBase<T>
{
    public float m_fDuration = 0.5f;
    public float m_fAmplitude = 0.3f;
    public float m_fAngle = 1f;
    public float m_fFrequency = 25f;

    private static int ms_nShaking = 0;
    private static Vector3 ms_kPosition = Vector3.zero;
    private static Quaternion ms_kRotation = Quaternion.identity;

    private float m_fTime = 0f;
    private bool m_bShaking = false;

    public static bool IsShaking
    {
        get { return ms_nShaking > 0; }
    }

    public static Vector3 ShakeLocalPosotion
    {
        get { return ms_kPosition; }
    }

    public static Quaternion ShakeLocalRotation
    {
        get { return ms_kRotation; }
    }

    void OnEnable()
    {
        m_fTime = 0f;
        StartShake();
    }

    void OnDisable()
    {
        StopShake();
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
            StopShake();
            return;
        }

        float fFade = 1f - m_fTime / m_fDuration;
        float fPhase = m_fTime * m_fFrequency * Mathf.PI * 2f;
        ms_kPosition = new Vector3(Mathf.Sin(fPhase), Mathf.Cos(fPhase * 1.3f), 0f) * (m_fAmplitude * fFade);
        ms_kRotation = Quaternion.Euler(0f, 0f, Mathf.Sin(fPhase * 0.7f) * m_fAngle * fFade);
    }

    private void StartShake()
    {
        if (!m_bShaking)
        {
            m_bShaking = true;
            ++ms_nShaking;
        }
    }

    private void StopShake()
    {
        if (!m_bShaking)
        {
            return;
        }
        m_bShaking = false;
        --ms_nShaking;
        if (ms_nShaking <= 0)
        {
            ms_nShaking = 0;
            ms_kPosition = Vector3.zero;
            ms_kRotation = Quaternion.identity;
        }
    }
}
