using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attack arrow drawn on the nation-war map between two cities for the own-faction teams marching
/// along it (m_kMoveTeamIDList); the map removes it when the list empties. SetData stretches the
/// arrow to the given length and width.
/// </summary>
public class UICupCountryFightArrow : MonoBehaviour
{
    public List<int> m_kMoveTeamIDList = new List<int>();
    public Transform m_kBody;

    public void SetData(float fLength, float fWidth)
    {
        Transform kBody = (m_kBody != null) ? m_kBody : transform;
        Vector3 kScale = kBody.localScale;
        kScale.x = fWidth;
        kScale.z = Mathf.Max(0f, fLength);
        kBody.localScale = kScale;
    }
}
