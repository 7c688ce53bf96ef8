/*
 * Slides the object each frame in a straight line from a set origin toward a set target, and puts
 * it back at the origin when disabled.
 */
using UnityEngine;

public class UIMove : MonoBehaviour {

    private Vector3 m_kOriginal;
    private Vector3 m_kTarget;
    private float m_fSpeed;

    public void SetOriginal( Vector3 kOriginal )
    {
        m_kOriginal = kOriginal;
    }

    public void SetTarget( Vector3 kTarget )
    {
        m_kTarget = kTarget;
    }

    public void SetSpeed( float fSpeed )
    {
        m_fSpeed = fSpeed;
    }

    void Update()
    {
        Vector3 kPos = gameObject.transform.localPosition;
        if (kPos == m_kTarget)
        {
            return;
        }
        // The step is m_fSpeed local units per frame, not scaled by frame time, and once the
        // object is farther from the origin than the target is, it snaps onto the target.
        gameObject.transform.localPosition = kPos + (m_kTarget - m_kOriginal).normalized * m_fSpeed;
        if( Vector3.Distance( gameObject.transform.localPosition, m_kOriginal) > Vector3.Distance( m_kTarget, m_kOriginal) ){
            gameObject.transform.localPosition = m_kTarget;
        }
    }

    void OnDisable()
    {
        gameObject.transform.localPosition = m_kOriginal;
    }
}
