using UnityEngine;

/// <summary>
/// One shadow quad of the ShadowPool under a unit. With the atlas material the unit places it by
/// four corners (SetPositions); with the pool's texture material it is a square of m_fRadius
/// around the unit, moved every frame. The quad is taken while the shadow is enabled and shown,
/// and handed back otherwise.
/// </summary>
public class FakeShadow : MonoBehaviour
{
    public ShadowPool m_kShadowPool;
    public ShadowPool.SHADOWTYPE m_eShadowType = ShadowPool.SHADOWTYPE.ST_ATTACH_GROUND_ZERO;

    private int m_nShadowID = -1;
    private int m_nMiliIndex = 0;
    private float m_fRadius = ShadowPool.SHADOW_RADIUS;
    private bool m_bHidden = false;
    private bool m_bCorners = false;
    private Vector3 m_kLD;
    private Vector3 m_kRD;
    private Vector3 m_kRU;
    private Vector3 m_kLU;

    void Awake()
    {
        if (m_kShadowPool == null)
        {
            m_kShadowPool = Game.Instance().GetShadowPool();
        }
    }

    void OnDisable()
    {
        ReleaseShadow();
    }

    void OnDestroy()
    {
        ReleaseShadow();
    }

    void LateUpdate()
    {
        if (!TakeShadow())
        {
            return;
        }
        if (m_bCorners)
        {
            m_kShadowPool.UpdateShadowPosition(m_nShadowID, m_kLD, m_kRD, m_kRU, m_kLU, m_eShadowType);
        }
        else
        {
            m_kShadowPool.UpdateShadowPosition(m_nShadowID, transform.position, m_eShadowType, m_fRadius);
        }
    }

    /// <summary>
    /// The unit's kind picks its column of the shadow atlas.
    /// </summary>
    public void SetMiliType(EMiliType eMiliType)
    {
        m_nMiliIndex = (int)eMiliType;
        if (m_nShadowID >= 0 && m_kShadowPool != null)
        {
            m_kShadowPool.ResetUV(m_nMiliIndex, m_nShadowID);
        }
    }

    /// <summary>
    /// Places the shadow by its corners: left down, right down, right up, left up.
    /// </summary>
    public void SetPositions(Vector3 kLD, Vector3 kRD, Vector3 kRU, Vector3 kLU)
    {
        m_bCorners = true;
        m_kLD = kLD;
        m_kRD = kRD;
        m_kRU = kRU;
        m_kLU = kLU;
        if (TakeShadow())
        {
            m_kShadowPool.UpdateShadowPosition(m_nShadowID, kLD, kRD, kRU, kLU, m_eShadowType);
        }
    }

    /// <summary>
    /// Makes the shadow a square of this half size around the unit.
    /// </summary>
    public void SetRadius(float fRadius)
    {
        m_bCorners = false;
        m_fRadius = fRadius;
    }

    public void HideShadow()
    {
        m_bHidden = true;
        ReleaseShadow();
    }

    public void ShowShadow()
    {
        m_bHidden = false;
        TakeShadow();
    }

    public void SetActive(bool bActive)
    {
        if (bActive)
        {
            ShowShadow();
        }
        else
        {
            HideShadow();
        }
    }

    private bool TakeShadow()
    {
        if (m_nShadowID >= 0)
        {
            return true;
        }
        if (m_bHidden || !enabled || !gameObject.activeInHierarchy || m_kShadowPool == null)
        {
            return false;
        }
        m_nShadowID = m_kShadowPool.ApplyShadow(m_nMiliIndex);
        return m_nShadowID >= 0;
    }

    private void ReleaseShadow()
    {
        if (m_nShadowID >= 0 && m_kShadowPool != null)
        {
            m_kShadowPool.ReleaseShadow(m_nShadowID);
        }
        m_nShadowID = -1;
    }
}
