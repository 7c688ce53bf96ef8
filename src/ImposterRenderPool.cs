/*
 * Keeps a fixed-capacity pool of mesh-rendering GameObjects under one root and creates each one
 * the first time its slot is handed out. InitPool sets the capacity and must come first.
 * GetNextItem returns slots in order, activating each and clearing its mesh. ClearAll hides every
 * created object and rewinds the cursor, so the same objects are reused next round. m_alloc counts
 * objects ever created, and m_currentUsed counts those handed out since the last ClearAll.
 */
using UnityEngine;

public class ImposterRenderable {
	public GameObject m_go = null;
    public Mesh m_mesh = null;
    public MeshRenderer m_render = null;
}

public class ImposterRenderPool {
    private GameObject m_renderRoot = null;
    private ImposterRenderable[] m_renderObj = null;
    private int m_poolSize = 0;
    private int m_currentUsed = 0;
    private int m_alloc = 0;

    public ImposterRenderPool()
    {

    }
    public bool InitPool(int poolSize)
    {
		// Accepts 1 to 400; on rejection the previous pool state is kept.
		if (poolSize <= 0 || poolSize > 400)
		{
			Debug.LogError("Invalid ImposterRenderer Pool Size");
			return false;
		}
        m_poolSize = poolSize;
        _CreateRenderRoot();
        m_currentUsed = 0;
        m_alloc = 0;
        return true;
    }

    public void ClearAll()
    {
        m_currentUsed = 0;
        for (int i = 0; i < m_alloc; ++i)
        {
            m_renderObj[i].m_go.SetActive(false);
        }
    }

    public ImposterRenderable GetNextItem()
    {
        // Also taken if InitPool never ran, since m_poolSize is then 0.
        if (m_currentUsed >= m_poolSize)
        {
            Debug.LogError("ImposterRenderer Pool is used up");
            return null;
        }

        // Slots below m_alloc already hold objects, so a null slot occurs only when m_currentUsed
        // equals m_alloc, and the new object goes into that same slot.
        ImposterRenderable _render = m_renderObj[m_currentUsed];
        if (_render == null)
        {
            _render = _CreateRenderObj(m_currentUsed);
            m_renderObj[m_alloc++] = _render;
        }

        _render.m_go.SetActive(true);
        _render.m_mesh.Clear();
        m_currentUsed++;
        return _render;
    }

    private GameObject _CreateRenderRoot()
    {
        if (m_renderRoot == null)
        {
            m_renderRoot = new GameObject("RenderRoot");
            m_renderRoot.transform.position = Vector3.zero;
            m_renderRoot.transform.rotation = Quaternion.identity;
            m_renderRoot.transform.localScale = Vector3.one;
        }
        // Each call allocates a new slot array, while an existing root is reused.
        m_renderObj = new ImposterRenderable[m_poolSize];
        return m_renderRoot;
    }

    private ImposterRenderable _CreateRenderObj(int index)
    {
		GameObject _go = new GameObject("render_" + index);
        _go.transform.parent = m_renderRoot.transform;
        _go.transform.localPosition = Vector3.zero;
        _go.transform.localRotation = Quaternion.identity;
        _go.transform.localScale = Vector3.one;

        ImposterRenderable _renderable = new ImposterRenderable();
        MeshFilter _filter = _go.AddComponent<MeshFilter>();
        _filter.mesh = new Mesh();
        _renderable.m_go = _go;
        _renderable.m_mesh = _filter.mesh;
        _renderable.m_render = _go.AddComponent<MeshRenderer>();
        return _renderable;
    }
}
