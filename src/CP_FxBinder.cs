using UnityEngine;

/// <summary>
/// Keeps an effect on a target: placed fDistance away from it on the side ePos names (in the
/// target's own axes), facing eDir, and moved along with it on each ManualUpdate while following.
/// </summary>
public class CP_FxBinder : MonoBehaviour
{
    private Transform m_kTarget;
    private float m_fDistance;
    private bool m_bFollow;
    private EPosition m_ePos = EPosition.None;
    private EDirection m_eDir = EDirection.None;

    public void SetTarget(Transform kTarget, float fDistance, bool bFollow, EPosition ePos, EDirection eDir)
    {
        m_kTarget = kTarget;
        m_fDistance = fDistance;
        m_bFollow = bFollow;
        m_ePos = ePos;
        m_eDir = eDir;
        Place();
    }

    /// <summary>
    /// Moves the effect to where its target is now; an effect that does not follow stays put.
    /// </summary>
    public void ManualUpdate()
    {
        if (m_bFollow)
        {
            Place();
        }
    }

    private void Place()
    {
        if (m_kTarget == null)
        {
            return;
        }

        Vector3 kOffset = Vector3.zero;
        if ((m_ePos & EPosition.Front) != 0) kOffset += m_kTarget.forward;
        if ((m_ePos & EPosition.Back) != 0) kOffset -= m_kTarget.forward;
        if ((m_ePos & EPosition.Up) != 0) kOffset += m_kTarget.up;
        if ((m_ePos & EPosition.Down) != 0) kOffset -= m_kTarget.up;
        if ((m_ePos & EPosition.Left) != 0) kOffset -= m_kTarget.right;
        if ((m_ePos & EPosition.Right) != 0) kOffset += m_kTarget.right;
        if (kOffset != Vector3.zero)
        {
            kOffset = kOffset.normalized * m_fDistance;
        }
        transform.position = m_kTarget.position + kOffset;

        Vector3 kDir = Vector3.zero;
        if ((m_eDir & EDirection.Forward) != 0) kDir += m_kTarget.forward;
        if ((m_eDir & EDirection.Backward) != 0) kDir -= m_kTarget.forward;
        if ((m_eDir & EDirection.Up) != 0) kDir += m_kTarget.up;
        if ((m_eDir & EDirection.Down) != 0) kDir -= m_kTarget.up;
        if ((m_eDir & EDirection.Left) != 0) kDir -= m_kTarget.right;
        if ((m_eDir & EDirection.Right) != 0) kDir += m_kTarget.right;
        if (kDir != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(kDir.normalized);
        }
        else
        {
            transform.rotation = m_kTarget.rotation;
        }
    }
}
