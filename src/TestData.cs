using UnityEngine;

/// <summary>
/// Inspector-tunable values with defaults of kick velocity 5 and kick time 1.
/// </summary>
public class TestData : MonoBehaviour
{
    public int m_nChannelType;
    public int m_nMiliType;
    public float m_kKickVel = 5f;
    public float m_fKickTimeTotal = 1f;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    
}
