/*
 * When enabled, places this object at its target's position, shifted along x by half the target's
 * x scale against m_kOffset; a centre alignment leaves no shift.
 */
using ProtoBuf;
using UnityEngine;

public class UIAlign : MonoBehaviour
{
    public Transform m_kTarget;
    public TextAlignment m_kAlignment;
    public float m_kOffset;

    void OnEnable()
    {
        float offset = 0;
        switch (m_kAlignment)
        {
            case TextAlignment.Left: offset = m_kOffset - m_kTarget.localScale.x / 2;
                break;
            case TextAlignment.Right: offset = m_kTarget.localScale.x / 2 - m_kOffset;
                break;
        }
        transform.localPosition = m_kTarget.localPosition + new Vector3(offset, 0, 0);
    }
}
