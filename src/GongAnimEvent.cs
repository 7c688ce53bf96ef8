using UnityEngine;

/// <summary>
/// 弓兵射箭: the shot of a battlefield archer: when its unit is given a target it looses an arrow
/// from its bow height in an arc onto the target; pausing (or going idle) takes the arrow down.
/// </summary>
public class GongAnimEvent : MonoBehaviour
{
    private const float FLIGHT_TIME = 0.6f;
    /// <summary>
    /// Height of the top of the arc above the straight line, for each unit of distance.
    /// </summary>
    private const float ARC_PER_DIST = 0.15f;

    public BattlefieldArrowPool.eArrowColor m_eClr = BattlefieldArrowPool.eArrowColor.AC_All;
    /// <summary>
    /// Height above the archer's feet the arrow leaves from.
    /// </summary>
    public float ArrowHeigth = 1.5f;

    private GameObject m_kArrow = null;
    private Vector3 m_vFrom;
    private Vector3 m_vTarget;
    private float m_fFlight = -1f;

    public void SetTarget(Vector3 vTarget)
    {
        m_vTarget = vTarget;
        m_vFrom = transform.position + Vector3.up * ArrowHeigth;
        m_fFlight = 0f;
        if (m_kArrow == null)
        {
            m_kArrow = new GameObject("arrow");
            m_kArrow.transform.parent = transform;
        }
        m_kArrow.transform.position = m_vFrom;
        m_kArrow.SetActive(true);
    }

    public void Pause()
    {
        m_fFlight = -1f;
        if (m_kArrow != null)
        {
            m_kArrow.SetActive(false);
        }
    }

    void Update()
    {
        if (m_fFlight < 0f || m_kArrow == null)
        {
            return;
        }
        m_fFlight += Time.deltaTime;
        float t = Mathf.Clamp01(m_fFlight / FLIGHT_TIME);
        Vector3 vPos = Vector3.Lerp(m_vFrom, m_vTarget, t);
        vPos.y += 4f * t * (1f - t) * ARC_PER_DIST * Vector3.Distance(m_vFrom, m_vTarget);
        Vector3 vDir = vPos - m_kArrow.transform.position;
        m_kArrow.transform.position = vPos;
        if (vDir.sqrMagnitude > 0.0001f)
        {
            m_kArrow.transform.rotation = Quaternion.LookRotation(vDir.normalized);
        }
        if (t >= 1f)
        {
            // landed
            m_fFlight = -1f;
            m_kArrow.SetActive(false);
        }
    }
}
