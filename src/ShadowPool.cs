/*
 * Draws up to 150 flat shadow quads as one mesh on this object, so all shadows share one mesh and
 * one material. Start builds fixed vertex, UV and triangle arrays in which shadow slot i owns
 * vertices 4i to 4i+3 and triangle indices 6i to 6i+5. Callers reserve a slot with ApplyShadow,
 * move its corners with UpdateShadowPosition and free it with ReleaseShadow. Those calls only edit
 * the arrays, and LateUpdate copies them into the mesh each frame. A free slot keeps all four
 * corners at the origin, so its quad has no area and draws nothing.
 */
using UnityEngine;

public class ShadowPool : MonoBehaviour
{

	/// <summary>
	/// Height added to the reference point, so the quad sits 0.01 above it rather than on it; with
	/// ST_ATTACH_GROUND_ZERO it is the whole height.
	/// </summary>
	private const float SHADOW_POSITION_Y = 0.01f;
	public const float SHADOW_RADIUS = 0.7f;
	private const int SHADOW_COUNT = 150;
	/// <summary>
	/// Matches the -1 that ApplyShadow returns when every slot is taken.
	/// </summary>
	public int INVALID_SHADOW_ID = -1;
	private const int UV_PER_SHADOW = 4;
	private const int VERTICE_PER_SHADOW = 4;
	private const int TRIANGLE_PER_SHADOW = 2;
	private const int VERTICE_PER_TRIANGLE = 3;
	/// <summary>
	/// Number of equal columns across the atlas texture. It is a float so the division in ResetUV
	/// gives fractions.
	/// </summary>
	private const float COUNT_PER_TEXTURE = 4;

	public enum ShadowMaterial
	{
		SM_TEXTURE,
		SM_ATLAS,
	};

	public enum SHADOWTYPE
	{
		ST_ATTACH_FEET,	
		ST_ATTACH_GROUND_ZERO,
	};

	public ShadowMaterial m_eMtlType;

	/// <summary>
	/// Slot occupancy. m_ShadowUsegeCount changes only when a slot actually switches between free
	/// and used.
	/// </summary>
	private bool[] m_bShadowUsed;
	private int m_ShadowUsegeCount;
	
	private Vector3[] m_vertices;
	private Vector2[] m_UVTemp;
	private int[]     m_triangles;
	private Mesh      m_mesh;
	
	private Material  m_textureShadowMtl;
	private Material  m_atlasShadowMtl;
	
	void Start()
	{
		// Shadow corners are given as positions, so the object is moved to the origin; its
		// rotation and scale are left as they are.
		gameObject.transform.position = Vector3.zero;
		gameObject.AddComponent<MeshFilter>();
		gameObject.AddComponent<MeshRenderer>();
		
		m_bShadowUsed      = new bool[ SHADOW_COUNT ];
		
		for (int i = 0; i < SHADOW_COUNT; ++i)
		{
			m_bShadowUsed[i] = false;
		}
		
		m_ShadowUsegeCount = 0;
		
		MeshFilter curMeshFilter; 		
		curMeshFilter = gameObject.GetComponent<MeshFilter>();
		// Reading MeshFilter.mesh on the new filter gives it a mesh that the arrays below are
		// later copied into.
		m_mesh        = curMeshFilter.mesh;
		
		m_vertices    = new Vector3[ SHADOW_COUNT * VERTICE_PER_SHADOW ];
		m_UVTemp      = new Vector2[ SHADOW_COUNT * VERTICE_PER_SHADOW ];
				
		for ( int i = 0; i < SHADOW_COUNT; ++i )
		{			
			// Each slot starts by mapping the whole texture, with u following x and v following z,
			// in the same corner order that UpdateShadowPosition writes.
			m_UVTemp[ GetUVIndexByShadowIndex(i) + 0 ].Set( 0.0f, 0.0f );
			m_UVTemp[ GetUVIndexByShadowIndex(i) + 1 ].Set( 0.0f, 1.0f );
			m_UVTemp[ GetUVIndexByShadowIndex(i) + 2 ].Set( 1.0f, 1.0f );
			m_UVTemp[ GetUVIndexByShadowIndex(i) + 3 ].Set( 1.0f, 0.0f );
		}
		
		m_triangles   = new int[ SHADOW_COUNT * TRIANGLE_PER_SHADOW * VERTICE_PER_TRIANGLE  ];

		for ( int i = 0; i < SHADOW_COUNT; ++i )
		{
			int triangleIndex = GetTriagleArrayIndexByShadowIndex( i );
			int vericleIndex  = GetVerticeIndexByShadowIndex( i );
			// The two triangles of a quad share the diagonal from its first to its third vertex.
			// For slot 2, positions 12 to 17 hold 8,9,10 and 8,10,11.
			m_triangles[ triangleIndex ]     = vericleIndex;
			m_triangles[ triangleIndex + 1 ] = vericleIndex + 1;
			m_triangles[ triangleIndex + 2 ] = vericleIndex + 2;
			
			m_triangles[ triangleIndex + 3 ] = vericleIndex;
			m_triangles[ triangleIndex + 4 ] = vericleIndex + 2;
			m_triangles[ triangleIndex + 5 ] = vericleIndex + 3;
		}
			
		// Both materials are created up front, so m_eMtlType can be switched at any time without
		// loading again.
		m_textureShadowMtl = new Material( Shader.Find( "Unlit/Transparent" ) );
		m_textureShadowMtl.mainTexture = Resources.Load( "P_shadow_1" ) as Texture2D;
		
		m_atlasShadowMtl   = new Material( Shader.Find( "PPSG/Fake Shadow" ) );
		m_atlasShadowMtl.mainTexture = Resources.Load( "Common/Texture/shadow_soldier" ) as Texture2D;
		
		
				
		switch ( m_eMtlType )
		{
		case ShadowMaterial.SM_TEXTURE:
		 	gameObject.renderer.material = m_textureShadowMtl;
			break;
		case ShadowMaterial.SM_ATLAS:
			gameObject.renderer.material = m_atlasShadowMtl;
			break;
		}
		
		// This must run after the arrays exist, since it writes into m_vertices and uploads to the
		// mesh.
		SingleCalcBound();
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		// Reassigned every frame, so a change to the public m_eMtlType shows on the next frame.
		switch ( m_eMtlType )
		{
		case ShadowMaterial.SM_TEXTURE:
		 	gameObject.renderer.material = m_textureShadowMtl;
			break;
		case ShadowMaterial.SM_ATLAS:
			gameObject.renderer.material = m_atlasShadowMtl;
			break;
		}
		
		// Uploads whatever the public methods wrote since the last frame, then refits the bounds
		// to the current corners.
		UpdateAllDataToMesh();
		m_mesh.RecalculateBounds();
	}
	
	private void SingleCalcBound()
	{
		// Temporarily fills slots 0 and 1 with the corners of a box spanning -200 to 200 on x and
		// z and 0 to 200 on y, so RecalculateBounds covers that volume.
		m_vertices[0].Set( 200.0f,   0.0f,  200.0f );
		m_vertices[1].Set( 200.0f,   0.0f, -200.0f );
		m_vertices[2].Set(-200.0f,   0.0f,  200.0f );
		m_vertices[3].Set(-200.0f,   0.0f, -200.0f );
		
		m_vertices[4].Set( 200.0f, 200.0f,  200.0f );
		m_vertices[5].Set( 200.0f, 200.0f, -200.0f );
		m_vertices[6].Set(-200.0f, 200.0f,  200.0f );
		m_vertices[7].Set(-200.0f, 200.0f, -200.0f );
		
		UpdateAllDataToMesh();
		m_mesh.RecalculateBounds();
		
		// Collapses those eight corners back to the origin, so slots 0 and 1 draw nothing until
		// they are used.
		for ( int i = 0; i < 8; ++i )
		{
			m_vertices[ i ] = Vector3.zero;			
		}
		
		UpdateAllDataToMesh();
	}

	void OnDestroy()
	{
		
	}

	private void UpdateAllDataToMesh()
	{
		// Copies the three arrays into the mesh. Later edits to the arrays reach the mesh only
		// through another call.
		m_mesh.vertices  = m_vertices;
		m_mesh.uv        = m_UVTemp;
		m_mesh.triangles = m_triangles;		
	}
	
	/// <summary>
	/// Sets the UVs of one slot without touching its corners or its in-use flag. An out-of-range
	/// column or slot leaves everything unchanged.
	/// </summary>
	public void ResetUV( int miliIndex, int shadowIndex )
	{
		if ( miliIndex < 0 || miliIndex >= COUNT_PER_TEXTURE )
		{
			return;
		}
		
		if ( shadowIndex < 0 || shadowIndex >= SHADOW_COUNT )
		{
			return;
		}			
		
		switch ( m_eMtlType )		
		{
		case ShadowMaterial.SM_ATLAS:
			{
				// Selects column miliIndex of the atlas at full height. For miliIndex 2 the quad
				// maps u from 0.5 to 0.75 and v from 0 to 1.
				m_UVTemp[ GetUVIndexByShadowIndex( shadowIndex ) + 0 ].Set( (miliIndex + 0) / COUNT_PER_TEXTURE, 0.0f);
				m_UVTemp[ GetUVIndexByShadowIndex( shadowIndex ) + 1 ].Set( (miliIndex + 0) / COUNT_PER_TEXTURE, 1.0f );
				m_UVTemp[ GetUVIndexByShadowIndex( shadowIndex ) + 2 ].Set( (miliIndex + 1) / COUNT_PER_TEXTURE, 1.0f );
				m_UVTemp[ GetUVIndexByShadowIndex( shadowIndex ) + 3 ].Set( (miliIndex + 1) / COUNT_PER_TEXTURE, 0.0f );
			}
			break;
		case ShadowMaterial.SM_TEXTURE:
			{
				m_UVTemp[ GetUVIndexByShadowIndex( shadowIndex ) + 0 ].Set( 0.0f, 0.0f );
				m_UVTemp[ GetUVIndexByShadowIndex( shadowIndex ) + 1 ].Set( 0.0f, 1.0f );
				m_UVTemp[ GetUVIndexByShadowIndex( shadowIndex ) + 2 ].Set( 1.0f, 1.0f );
				m_UVTemp[ GetUVIndexByShadowIndex( shadowIndex ) + 3 ].Set( 1.0f, 0.0f );
			}
			break;
		}
	}
	
	/// <summary>
	/// Takes the lowest free slot, so freed slots are reused first. If miliIndex is outside 0 to 3,
	/// the slot keeps the UVs it had.
	/// </summary>
	public int ApplyShadow( int miliIndex )
	{
		for ( int i = 0; i < SHADOW_COUNT; ++i )
		{
			if ( m_bShadowUsed[i] == false )
			{
				m_bShadowUsed[i] = true;
				m_ShadowUsegeCount ++;
				ResetUV( miliIndex, i );				
				return i;
			}
		}

		// All 150 slots are in use.
		return -1;
	}
	
	/// <summary>
	/// Places a square of side 2 × radius, centred on the point in x and z. An invalid or free slot
	/// is ignored.
	/// </summary>
	public void UpdateShadowPosition( int nShadowID, Vector3 vShadowPosition, SHADOWTYPE eType, float radius = SHADOW_RADIUS )
	{
		
		if ( nShadowID < 0 || nShadowID >= SHADOW_COUNT )
		{
			return;
		}

		if ( m_bShadowUsed[nShadowID] == false	)
		{
			return;
		}
		
		float y = 0.0f;
		
		switch ( eType )
		{
		case SHADOWTYPE.ST_ATTACH_FEET:
			y = vShadowPosition.y + SHADOW_POSITION_Y;
			break;
		case SHADOWTYPE.ST_ATTACH_GROUND_ZERO:
			y = SHADOW_POSITION_Y;
			break;
		}
		
		// Example: centre (3, 2, 5), radius 0.7 and ST_ATTACH_FEET give y 2.01, with corners from
		// x 2.3 to 3.7 and z 4.3 to 5.7, in the corner order of the UVs.
		m_vertices[ GetVerticeIndexByShadowIndex( nShadowID ) + 0 ].Set( vShadowPosition.x - radius, y, vShadowPosition.z - radius );
		m_vertices[ GetVerticeIndexByShadowIndex( nShadowID ) + 1 ].Set( vShadowPosition.x - radius, y, vShadowPosition.z + radius );
		m_vertices[ GetVerticeIndexByShadowIndex( nShadowID ) + 2 ].Set( vShadowPosition.x + radius, y, vShadowPosition.z + radius );
		m_vertices[ GetVerticeIndexByShadowIndex( nShadowID ) + 3 ].Set( vShadowPosition.x + radius, y, vShadowPosition.z - radius );
	}
	
	// ld: left down, rd: right down, ru: right up, lu: left up, the four vertex of the bounding rec.
	public void UpdateShadowPosition( int nShadowID, Vector3 ld, Vector3 rd, Vector3 ru, Vector3 lu, SHADOWTYPE eType )
	{
		
		if ( nShadowID < 0 || nShadowID >= SHADOW_COUNT )
		{
			return;
		}

		if ( m_bShadowUsed[nShadowID] == false	)
		{
			return;
		}
		
		// With ST_ATTACH_FEET every corner takes the height of ld, so the quad stays flat even
		// when the four points differ in y.
		float y = 0.0f;
		
		switch ( eType )
		{
		case SHADOWTYPE.ST_ATTACH_FEET:
			y = ld.y + SHADOW_POSITION_Y;
			break;
		case SHADOWTYPE.ST_ATTACH_GROUND_ZERO:
			y = SHADOW_POSITION_Y;
			break;
		}
		
		// Corners are stored in the order ld, lu, ru, rd, so they take the UVs (0,0), (0,1),
		// (1,1), (1,0) in turn.
		m_vertices[ GetVerticeIndexByShadowIndex( nShadowID ) + 0 ].Set( ld.x, y, ld.z );
		m_vertices[ GetVerticeIndexByShadowIndex( nShadowID ) + 1 ].Set( lu.x, y, lu.z );
		m_vertices[ GetVerticeIndexByShadowIndex( nShadowID ) + 2 ].Set( ru.x, y, ru.z );
		m_vertices[ GetVerticeIndexByShadowIndex( nShadowID ) + 3 ].Set( rd.x, y, rd.z );
	}
	
	public void ReleaseAll()
	{
		// ReleaseShadow skips free slots, so m_ShadowUsegeCount drops only for slots in use.
		for ( int i = 0; i < SHADOW_COUNT; ++i )
		{
			ReleaseShadow( i );
		}		
	}
	public void ReleaseShadow( int nShadowID )
	{
		
		if ( nShadowID < 0 || nShadowID >= SHADOW_COUNT )
		{
			return;
		}

		// Checking the flag keeps a double release from lowering the count twice.
		if ( m_bShadowUsed[nShadowID] == false	)
		{
			return;
		}
				
		for ( int i = 0; i < VERTICE_PER_SHADOW; ++i )
		{
			// Collapsing the corners hides the quad at the next LateUpdate upload.
			m_vertices[ GetVerticeIndexByShadowIndex( nShadowID ) + i ].Set(0.0f, 0.0f, 0.0f );
		}
		
		m_bShadowUsed[nShadowID] = false;		
		m_ShadowUsegeCount --;
	}
	
	private int GetVerticeIndexByShadowIndex( int nShadowIndex )
	{
		return ( nShadowIndex * VERTICE_PER_SHADOW );	
	}
	
	private int GetTriagleArrayIndexByShadowIndex( int nShadowIndex )
	{
		return ( nShadowIndex * TRIANGLE_PER_SHADOW * VERTICE_PER_TRIANGLE );	
	}
	
	private int GetUVIndexByShadowIndex( int nShadowIndex )
	{
		return ( nShadowIndex * UV_PER_SHADOW );	
	}
	
	private void PrintShadowCount()
	{
	}
	
}
