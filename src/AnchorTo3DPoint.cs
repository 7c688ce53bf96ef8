/*
 * Keeps UI objects pinned over fixed world points and shows them in pairs depending on camera
 * depth. Start climbs the parent chain to the UIRoot and disables the component if the object and
 * point arrays differ in length. Every m_fSyncTime seconds, Update maps each point to a UI
 * position through that root. It then toggles each object pair by whether the main camera's z lies
 * inside that pair's range.
 */
using UnityEngine;

public class AnchorTo3DPoint : MonoBehaviour 
{
    public GameObject[] m_kGos;
    public Vector3[] m_kPoints;
    /// <summary>
    /// Range i is read with m_kRangeZ2 at the same index and controls objects 2i and 2i+1 of
    /// m_kGos.
    /// </summary>
    public float[] m_kRangeZ1;
    public float[] m_kRangeZ2;

    public float m_fSyncTime;

    UIRoot m_kRoot = null;
	// Use this for initialization
	void Start () 
    {
        Transform kTransform = this.transform.parent;
        while (kTransform == null || (m_kRoot = kTransform.GetComponent<UIRoot>()) == null)
        {
            kTransform = kTransform.parent;
        }

        if (m_kGos != null && m_kPoints != null)
        {
            if (m_kGos.Length != m_kPoints.Length)
                this.enabled = false;
        }
	}

    float m_fDelta = 0.0f;
	// Update is called once per frame
	void Update ()
    {        
        if (m_kRoot != null)
        {
            m_fDelta += Time.deltaTime;
            // The timer resets to zero rather than subtracting, so with m_fSyncTime 0.5 at 60
            // frames per second the refresh happens about every 31 frames.
            if (m_fDelta > m_fSyncTime)
            {
                m_fDelta = 0.0f;
                for (int i = 0, max = m_kPoints.Length; i < max; ++i)
                {
                    Vector3 kNewPoint = m_kRoot.TransformToUIPos(Camera.main, m_kPoints[i]);

                    m_kGos[i].transform.localPosition = kNewPoint;
                }

                float fZ = Camera.main.transform.localPosition.z;

                for (int i = 0, max = m_kRangeZ1.Length; i < max; ++i)
                {
                    // Both bounds are strict and may come in either order: with -10 and -5, a
                    // camera z of -7 shows the pair, while -10 or -5 hides it.
                    if ((fZ > m_kRangeZ1[i] && fZ < m_kRangeZ2[i]) ||
                        (fZ < m_kRangeZ1[i] && fZ > m_kRangeZ2[i]))
                    {
                        m_kGos[i * 2].SetActive(true);
                        m_kGos[i * 2 + 1].SetActive(true);
                    }
                    else
                    {
                        m_kGos[i * 2].SetActive(false);
                        m_kGos[i * 2 + 1].SetActive(false);
                    }
                }
            }
        }
	}
}
