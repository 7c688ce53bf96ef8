using UnityEngine;

/// <summary>
/// Marks a city NPC that can be talked to; m_nNpcId is its id in the NPC table.
/// </summary>
public class CP_ConversationNpc : MonoBehaviour
{
    public int m_nNpcId = 0;
}
