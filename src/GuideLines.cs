/*
 * Draws up to 200 flat textured squares ("dots") as one shared mesh on this object. Start adds the
 * mesh components, fills in fixed UVs and triangle indices for every slot, and loads an unlit
 * transparent material with the dot texture. Callers then take a slot with AllocDot, move its
 * square with UpdateDotPosition, and give it back with ReleaseDot or ReleaseAll. Those calls only
 * edit the vertex array in memory, and LateUpdate copies all arrays into the mesh once per frame,
 * so a change shows at the end of the frame in which it was made.
 */
using UnityEngine;

public class GuideLines : MonoBehaviour
{
    private const int SHADOW_COUNT = 200;
    private const int UV_PER_SHADOW = 4;
    private const int VERTICE_PER_SHADOW = 4;
    private const int TRIANGLE_PER_SHADOW = 2;
    private const int VERTICE_PER_TRIANGLE = 3;
    private const float COUNT_PER_TEXTURE = 4;

    /// <summary>
    /// True where a slot is handed out; AllocDot, UpdateDotPosition and ReleaseDot all key off
    /// this. It stays null until Start runs.
    /// </summary>
    private bool[] m_bShadowUsed;
    /// <summary>
    /// Number of slots currently taken, raised by AllocDot and lowered by ReleaseDot.
    /// </summary>
    private int m_ShadowUsegeCount;

    /// <summary>
    /// Four vertices per slot, with slot n at indices 4n to 4n+3.
    /// </summary>
    private Vector3[] m_vertices;
    private Vector2[] m_UVTemp;
    private int[] m_triangles;

    private Mesh m_mesh;

    private Material m_textureShadowMtl;
    private Material m_atlasShadowMtl;

    public int INVALID_SHADOW_ID = -1;
    public float SHADOW_POSITION_Y = 1.0f;

    public float DOT_RADIUS = 1.5f;

    public float DOT_COUNT = 0.2f;

	void Start () 
	{
        gameObject.transform.position.Set(0, 0, 0);

        gameObject.AddComponent<MeshFilter>();
        gameObject.AddComponent<MeshRenderer>();
        
        m_bShadowUsed = new bool[SHADOW_COUNT];

        int index = 0;
        for (index = 0; index < SHADOW_COUNT; ++index)
        {
            m_bShadowUsed[index] = false;
        }
        m_ShadowUsegeCount = 0;

        MeshFilter mf = gameObject.GetComponent<MeshFilter>();
        m_mesh = mf.mesh;

        m_vertices = new Vector3[SHADOW_COUNT * VERTICE_PER_SHADOW];
        m_UVTemp = new Vector2[SHADOW_COUNT * UV_PER_SHADOW];
        for (index = 0; index < SHADOW_COUNT; ++index)
        {
            // Each slot's UVs never change: its corners get (0,0), (0,1), (1,1), (1,0) in the same
            // order UpdateDotPosition writes its vertices, so u runs along x and v along z.
            m_UVTemp[GetUVIndexByShadowIndex(index)].Set(0.0f, 0.0f);
            m_UVTemp[GetUVIndexByShadowIndex(index) + 1].Set(0.0f, 1.0f);
            m_UVTemp[GetUVIndexByShadowIndex(index) + 2].Set(1.0f, 1.0f);
            m_UVTemp[GetUVIndexByShadowIndex(index) + 3].Set(1.0f, 0.0f);
        }

        m_triangles = new int[SHADOW_COUNT * TRIANGLE_PER_SHADOW * VERTICE_PER_TRIANGLE];

        int triagleIndex;
        int verticeIndex;
        // Two triangles per slot share the diagonal from its first to its third vertex; slot 3
        // writes 12,13,14,12,14,15 into entries 18 to 23.
        for (index = 0; index < SHADOW_COUNT; ++index)
        {
            triagleIndex = GetTriagleArrayIndexByShadowIndex(index);
            verticeIndex = GetVerticeIndexByShadowIndex(index);
            m_triangles[triagleIndex] = verticeIndex;
            m_triangles[triagleIndex + 1] = verticeIndex + 1;
            m_triangles[triagleIndex + 2] = verticeIndex + 2;
            m_triangles[triagleIndex + 3] = verticeIndex;
            m_triangles[triagleIndex + 4] = verticeIndex + 2;
            m_triangles[triagleIndex + 5] = verticeIndex + 3;
        }

        gameObject.renderer.material = new Material(Shader.Find("Unlit/Transparent"));
        gameObject.renderer.material.mainTexture = Resources.Load("Common/Texture/guide_dot_tex") as Texture2D;

        SingleCalcBound();
	}

    void LateUpdate()
    {
        UpdateAllDataToMesh();

        m_mesh.RecalculateBounds();
    }

    /// <summary>
    /// Writes the corners of a 400 by 200 by 400 box into the first two slots, uploads them and
    /// computes the mesh bounds from them. It then zeroes those eight vertices and uploads again so
    /// the box itself is not drawn.
    /// </summary>
    void SingleCalcBound()
    {
        m_vertices[0].Set(200.0f, 0.0f, 200.0f);
        m_vertices[1].Set(200.0f, 0.0f, -200.0f);
        m_vertices[2].Set(-200.0f, 0.0f, 200.0f);
        m_vertices[3].Set(-200.0f, 0.0f, -200.0f);

        m_vertices[4].Set(200.0f, 200.0f, 200.0f);
        m_vertices[5].Set(200.0f, 200.0f, -200.0f);
        m_vertices[6].Set(-200.0f, 200.0f, 200.0f);
        m_vertices[7].Set(-200.0f, 200.0f, -200.0f);

        UpdateAllDataToMesh();

        m_mesh.RecalculateBounds();

        for (int index = 0; index < 8; ++index )
        {
            m_vertices[index] = Vector3.zero;
        }
        UpdateAllDataToMesh();
    }

    void OnDestroy()
    {
        
    }

    void UpdateAllDataToMesh()
    {
        // Vertices go in before triangles because Unity checks triangle indices against the vertex
        // count already on the mesh.
        m_mesh.vertices = m_vertices;
        m_mesh.uv = m_UVTemp;
        m_mesh.triangles = m_triangles;
    }

    /// <summary>
    /// Returns the lowest free slot and marks it used. It returns INVALID_SHADOW_ID when Start
    /// hasn't run yet or when all 200 slots are taken.
    /// </summary>
    public int AllocDot()
    {
        int index = 0;
        for (index = 0; index < SHADOW_COUNT; ++index)
        {
            if(null == m_bShadowUsed)
            {
                return INVALID_SHADOW_ID;
            }

            if (!m_bShadowUsed[index])
            {
                m_bShadowUsed[index] = true;
                ++m_ShadowUsegeCount;
                return index;
            }
        }   
        return INVALID_SHADOW_ID;
    }

    /// <summary>
    /// Lays the slot's square flat around the given x and z, 2 * DOT_RADIUS wide. With radius 1.5
    /// and position (10, y, 5), the corners span x 8.5 to 11.5 and z 3.5 to 6.5. Height is
    /// SHADOW_POSITION_Y unless useY takes the caller's y. IDs out of range, which includes
    /// INVALID_SHADOW_ID, and free slots are ignored.
    /// </summary>
    public void UpdateDotPosition(int nShadowID, Vector3 vShadowPosition, bool useY = false)
    {
        if (nShadowID < 0 || nShadowID >= SHADOW_COUNT)
        {
            return;
        }

        if (!m_bShadowUsed[nShadowID])
        {
            return;
        }

        float y = SHADOW_POSITION_Y;
        if (useY)
        {
            y = vShadowPosition.y;
        }

        m_vertices[GetVerticeIndexByShadowIndex(nShadowID)].Set(
                vShadowPosition.x - DOT_RADIUS,
                y,
                vShadowPosition.z - DOT_RADIUS);

        m_vertices[GetVerticeIndexByShadowIndex(nShadowID) + 1].Set(
                vShadowPosition.x - DOT_RADIUS,
                y,
                vShadowPosition.z + DOT_RADIUS);

        m_vertices[GetVerticeIndexByShadowIndex(nShadowID) + 2].Set(
                vShadowPosition.x + DOT_RADIUS,
                y,
                vShadowPosition.z + DOT_RADIUS);

        m_vertices[GetVerticeIndexByShadowIndex(nShadowID) + 3].Set(
                vShadowPosition.x + DOT_RADIUS,
                y,
                vShadowPosition.z - DOT_RADIUS);
    }

    public void ReleaseAll()
    {
        if (null == m_bShadowUsed)
        {
            return;
        }

        int index = 0;
        for (index = 0; index < SHADOW_COUNT; ++index)
        {
            ReleaseDot(index);
        }
    }

    /// <summary>
    /// Collapses the square to one point at the origin, which leaves zero-area triangles that draw
    /// nothing, and frees the slot for AllocDot. A slot that is already free is skipped, so a
    /// second release does not lower the count again.
    /// </summary>
    public void ReleaseDot(int nShadowID)
    {
        if (nShadowID < 0 || nShadowID >= SHADOW_COUNT)
        {
            return;
        }

        if (!m_bShadowUsed[nShadowID])
        {
            return;
        }

        for (int index = 0; index < VERTICE_PER_SHADOW; ++index)
        {
            m_vertices[GetVerticeIndexByShadowIndex(nShadowID) + index].Set(
            0.0f,
            0.0f,
            0.0f);
        }
        m_bShadowUsed[nShadowID] = false;
        --m_ShadowUsegeCount;
    }


    private int GetVerticeIndexByShadowIndex(int nShadowIndex)
    {
        return nShadowIndex * VERTICE_PER_SHADOW;
    }

    private int GetTriagleArrayIndexByShadowIndex(int nShadowIndex)
    {
        return nShadowIndex * TRIANGLE_PER_SHADOW * VERTICE_PER_TRIANGLE;
    }

    private int GetUVIndexByShadowIndex(int nShadowIndex)
    {
        return nShadowIndex * UV_PER_SHADOW;
    }

    private void PrintShadowCount()
    {
    }
}
