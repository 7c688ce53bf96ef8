using UnityEngine;

/// <summary>
/// Holds a drag panel reference only; it has no behaviour of its own.
/// </summary>
public class UITopCompetitor : MonoBehaviour
{
    public UT_UIDragPanel m_kUIDragPanel;
    // Use this for initialization
    void Awake()
    {

    }

    void Start()
    {
    }
}
