/*
 * Draws up to five path arrows in one mesh, one strip per troop, along three routes read from the
 * path table. Each strip has two rows of six vertices, left 0 to 5 and right 6 to 11 of its block
 * of 12, joined by five quads; the last quad holds the arrow head and the others the tail.
 * ShowArrow builds a strip's vertices for a route offset by the troop's position,
 * UpdateTroopPosition rewrites that strip's UVs as the troop moves, and EndPathState collapses the
 * strip. Triangles never change after Awake, and LateUpdate uploads the arrays every frame, so
 * array edits appear on the next frame.
 */
using UnityEngine;

public class PathArrow : MonoBehaviour
{
	#region public API && member

	#endregion

	#region Member
	const float ARROW_WIDTH = 1.5f;
	private Vector3 GROUND_NORMAL_VECTOR = new Vector3(0.0f, 1.0f, 0.0f);
	const float F_Y = 0.1f;							// 箭头表面距离水面的距离

	const float ARROW_TAIL = 0.5546f;				// 箭尾长度占总长度的比例
	const float TAIL_ALPHA_0 = 0.2773f;				// ARROW_TAIL / 2
	const int ZHANFA_COUNT = 3;
	const int MAX_ARROW_COUNT = 5;
	/// <summary>
	/// Indexed as [route, point] for routes 0 to 2, loaded from table rows 1 to 3 at height F_Y.
	/// </summary>
	Vector3[,] m_csvPoint;								// 点的左边

	private Mesh m_mesh;							// 箭头
	private Texture m_ArrowTexture;					// 箭头贴图
	const string STR_ARROW_TEXTURE = "jiantou";		

	private Vector3[] m_ArrowVertices;			// 顶点
	private Vector2[] m_ArrowUV;					// UV
	private int[] m_ArrowTriangles;				// 索引
	const int VERTICES_COUNT_PER_ARROW = 10;
	const int POINT_COUNT_PER_ARROW = 5;
	const int UV_COUNT_PER_ARROW = 10;

	private Vector3[,] m_kTroopBasePoint;		// 5个军队的5个拐点坐标
	private float[,] m_kSegLength;				// 每根线段的长度

	private float m_fArrowLength;				// 箭头长度
	#endregion

	#region Implement

	void Awake()
	{
		CSVPointInit();
		GameObjInit();
		MeshInit();
		
		// m_fArrowLength below needs the texture loaded by GameObjInit, so this call order
		// matters.
		m_kSegLength = new float[MAX_ARROW_COUNT, POINT_COUNT_PER_ARROW - 1];
		m_kTroopBasePoint = new Vector3[MAX_ARROW_COUNT, POINT_COUNT_PER_ARROW];

		// 0.4454 is 1 - ARROW_TAIL, the head part of the texture. With the strip 2 * ARROW_WIDTH =
		// 3 units across, this length keeps the head at its pixel aspect ratio. For example, a 256
		// by 64 texture gives 3 * 114.02 / 64 ≈ 5.34.
		float fPicWidth = m_ArrowTexture.width * 0.4454f;
		float fPicHeight = m_ArrowTexture.height;
		m_fArrowLength = (float)ZHANFA_COUNT * (fPicWidth / fPicHeight);
	}

	void LateUpdate()
	{
		// Uploads vertices and UVs every frame, so changes from UpdateTroopPosition and
		// EndPathState, which do not upload themselves, become visible.
		UpdateMesh();
	}
	void CSVPointInit()
	{
		m_csvPoint = new Vector3[3, 5];

		for (int i = 0; i < 3; ++i)
		{
			CSVPathDef.Item item = CSVPathDef.Instance().GetItem(i + 1);

			m_csvPoint[i, 0] = new Vector3(item.fx0, F_Y, item.fz0);
			m_csvPoint[i, 1] = new Vector3(item.fx1, F_Y, item.fz1);
			m_csvPoint[i, 2] = new Vector3(item.fx2, F_Y, item.fz2);
			m_csvPoint[i, 3] = new Vector3(item.fx3, F_Y, item.fz3);
			m_csvPoint[i, 4] = new Vector3(item.fx4, F_Y, item.fz4);
		}
	}
	void GameObjInit()
	{
		gameObject.AddComponent<MeshRenderer>();
		// The mesh from MeshFilter.mesh is the one this component writes to. The texture is loaded
		// from Resources and kept for its size.
		m_mesh = gameObject.AddComponent<MeshFilter>().mesh;
		gameObject.renderer.material = new Material(Shader.Find("Unlit/Transparent"));
		gameObject.renderer.material.mainTexture = Resources.Load(STR_ARROW_TEXTURE) as Texture2D;
		m_ArrowTexture = gameObject.renderer.material.mainTexture;

	}
	void MeshInit()
	{
		VerticesInit();
		UVInit();
		TrianglesInit();
	}
	void VerticesInit()
	{
		// Six vertices per row, two rows, five arrows: 60 entries, all zero until ShowArrow fills
		// a strip.
		m_ArrowVertices = new Vector3[(POINT_COUNT_PER_ARROW + 1) * 2 * MAX_ARROW_COUNT];
	}
	void UVInit()
	{
		m_ArrowUV = new Vector2[(POINT_COUNT_PER_ARROW + 1) * 2 * MAX_ARROW_COUNT];

		// u0 is TAIL_ALPHA_0 / 2, so the first five columns get u = 0, 0.139, 0.277, 0.416 and
		// 0.555, ending at ARROW_TAIL. The sixth column gets u = 1, so the last quad maps the head
		// part of the texture. The left row has v = 1 and the right row v = 0.
		float u0 = TAIL_ALPHA_0 / 2.0f;

		for (int i = 0; i < MAX_ARROW_COUNT; ++i)
		{
			int baseIndex = (POINT_COUNT_PER_ARROW + 1) * 2 * i;

			for (int j = 0; j < POINT_COUNT_PER_ARROW; ++j)
			{
				m_ArrowUV[baseIndex + j] = new Vector2(j * u0, 1);
				m_ArrowUV[baseIndex + j + POINT_COUNT_PER_ARROW + 1] = new Vector2(j * u0, 0);
			}

			m_ArrowUV[baseIndex + POINT_COUNT_PER_ARROW] = new Vector2(1, 1);
			// UV_COUNT_PER_ARROW + 1 is 11, the last right-row vertex, the same slot as
			// POINT_COUNT_PER_ARROW * 2 + 1.
			m_ArrowUV[baseIndex + UV_COUNT_PER_ARROW + 1] = new Vector2(1, 0);
		}
	}
	void TrianglesInit()
	{
		// Each of an arrow's five quads is two triangles over left i, right i, left i+1 and right
		// i+1. That makes 30 indices per arrow and 150 in all. They never change, so only vertex
		// and UV edits reshape a strip.
		m_ArrowTriangles = new int[POINT_COUNT_PER_ARROW * 2 * 3 * MAX_ARROW_COUNT];

		for (int j = 0; j < MAX_ARROW_COUNT; ++j)
		{
			int baseIndex = j * POINT_COUNT_PER_ARROW * 2 * 3;
			int verticesIndex = j * (POINT_COUNT_PER_ARROW + 1) * 2;

			for (int i = 0; i < POINT_COUNT_PER_ARROW; ++i)
			{
				m_ArrowTriangles[baseIndex + i * 6] = verticesIndex + i;
				m_ArrowTriangles[baseIndex + i * 6 + 1] = verticesIndex + i + POINT_COUNT_PER_ARROW + 1;
				m_ArrowTriangles[baseIndex + i * 6 + 2] = verticesIndex + i + 1;
				m_ArrowTriangles[baseIndex + i * 6 + 3] = verticesIndex + i + 1;
				m_ArrowTriangles[baseIndex + i * 6 + 4] = verticesIndex + i + POINT_COUNT_PER_ARROW + 1;
				m_ArrowTriangles[baseIndex + i * 6 + 5] = verticesIndex + i + POINT_COUNT_PER_ARROW + 2;
			}
		}
	}
	/// <summary>
	/// 显示箭头
	/// </summary>
	/// <param name="nTroopIndex">军队索引</param>
	/// <param name="kTroopPosition">军队世界坐标</param>
	/// <param name="nPath">线路</param>
	public void ShowArrow(int nTroopIndex, Vector3 kTroopPosition, int nPath)
	{
		// Out-of-range troop indexes are ignored. nPath is not checked and must be 1 to 3 to index
		// m_csvPoint.
		if (nTroopIndex < 0 || nTroopIndex >= MAX_ARROW_COUNT)
		{
			return;
		}
		// path 1, 2, 3. Index 0, 1, 2		nTroopIndex 0, 1, 2, 3, 4
		int pathIndex = nPath - 1;

		int verticesIndex = (POINT_COUNT_PER_ARROW + 1) * 2 * nTroopIndex;

		// 初始化本地坐标
		for (int i = 0; i < POINT_COUNT_PER_ARROW; ++i)
		{
			// Base points store the route shifted by the troop's offset from this object.
			// UpdateTroopPosition measures progress against them and against m_kSegLength.
			m_kTroopBasePoint[nTroopIndex, i] = m_csvPoint[pathIndex, i];

			// controller的本地坐标原点并不再世界坐标系中心，需要转换为相对路径开始点的相对坐标
			m_kTroopBasePoint[nTroopIndex, i] += (kTroopPosition - gameObject.transform.position);
		}

		// 初始化线段长度
		for (int i = 0; i < POINT_COUNT_PER_ARROW - 1; ++i)
		{
			m_kSegLength[nTroopIndex, i] = (m_kTroopBasePoint[nTroopIndex, i + 1] - m_kTroopBasePoint[nTroopIndex, i]).magnitude;
		}
		//-------------------------------------------------
		// left 1st
		Vector3 forward = m_csvPoint[pathIndex, 0] - m_csvPoint[pathIndex, 1];
		// forward points from point 1 back to point 0. Crossing the up vector with it gives the
		// sideways direction for the first pair of vertices.
		m_ArrowVertices[verticesIndex] = m_csvPoint[pathIndex, 0] - Vector3.Cross(GROUND_NORMAL_VECTOR, forward.normalized) * ARROW_WIDTH;

		// right 1st
		m_ArrowVertices[verticesIndex + POINT_COUNT_PER_ARROW + 1] = m_csvPoint[pathIndex, 0] + Vector3.Cross(GROUND_NORMAL_VECTOR, forward.normalized) * ARROW_WIDTH;
		for (int i = 1; i < POINT_COUNT_PER_ARROW - 1; ++i)
		{	
			Vector3 b = m_csvPoint[pathIndex, i - 1] - m_csvPoint[pathIndex, i];		// 到后一个转折点的向量
			Vector3 a = m_csvPoint[pathIndex, i + 1] - m_csvPoint[pathIndex, i];    // 到下一个转折点的向量
			// The sum of the incoming and outgoing segment perpendiculars bisects the corner. Each
			// side is then offset ARROW_WIDTH along that bisector, without scaling for the corner
			// angle.
			Vector3 forwardDir = Vector3.Cross(a.normalized, GROUND_NORMAL_VECTOR);
			Vector3 backDir = Vector3.Cross(GROUND_NORMAL_VECTOR, b.normalized);
			Vector3 expandDir = backDir + forwardDir;									// 拉伸方向，e.g. -X,+Z

			expandDir.Normalize();
			// left
			m_ArrowVertices[verticesIndex + i] = m_csvPoint[pathIndex, i] - expandDir * ARROW_WIDTH;
			// right
			m_ArrowVertices[verticesIndex + i + POINT_COUNT_PER_ARROW + 1] = m_csvPoint[pathIndex, i] + expandDir * ARROW_WIDTH;
		}
		
		// 箭尾处理
		Vector3 backDir1 = m_csvPoint[pathIndex, POINT_COUNT_PER_ARROW - 2] - m_csvPoint[pathIndex, POINT_COUNT_PER_ARROW - 1];
		// The last pair is placed at point 4, perpendicular to the last segment. Slot 4 is not set
		// by the loop above and is filled below.
		Vector3 sign1 = Vector3.Cross(GROUND_NORMAL_VECTOR, backDir1.normalized);

		// left
		m_ArrowVertices[verticesIndex + POINT_COUNT_PER_ARROW] = m_csvPoint[pathIndex, POINT_COUNT_PER_ARROW - 1] - sign1 * ARROW_WIDTH;

		// right
		m_ArrowVertices[verticesIndex + POINT_COUNT_PER_ARROW + POINT_COUNT_PER_ARROW + 1] = m_csvPoint[pathIndex, POINT_COUNT_PER_ARROW - 1] + sign1 * ARROW_WIDTH;

		//-------  箭尾延展  ------
		float fPicWidth = m_ArrowTexture.width * 0.4454f;
		// LastPoint lies m_fArrowLength back from point 4 toward point 3, so slot 4 marks where
		// the head quad (u from ARROW_TAIL to 1) starts, matching the length computed in Awake.
		float fPicHeight = m_ArrowTexture.height;

		// base
		Vector3 LastPoint = m_csvPoint[pathIndex, POINT_COUNT_PER_ARROW - 1] + backDir1.normalized * (float)ZHANFA_COUNT * (fPicWidth / fPicHeight);
		// left
		m_ArrowVertices[verticesIndex + POINT_COUNT_PER_ARROW - 1] = LastPoint - sign1 * ARROW_WIDTH;
		// right
		m_ArrowVertices[verticesIndex + POINT_COUNT_PER_ARROW - 1 + POINT_COUNT_PER_ARROW + 1] = LastPoint + sign1 * ARROW_WIDTH;

		// 调整新位置
		Vector3 difference = kTroopPosition - gameObject.transform.position;
		// The vertices were built from the unshifted route, so they are moved by the troop's
		// horizontal offset. y is dropped to keep the strip at F_Y.
		difference.y = 0.0f;

		MoveArrow(nTroopIndex, difference);

		UpdateMesh();
		m_mesh.RecalculateBounds();
	}

	/// <summary>
	/// Works only after ShowArrow has filled the base points for this troop, and nTroopIndex must
	/// be 0 to 4. The troop is located by x alone, so the route is expected to run with increasing
	/// x. If the troop's x lies outside every segment, the UVs stay as they were.
	/// </summary>
	public void UpdateTroopPosition(int nTroopIndex, Vector3 kTroopPosition)
	{
		int uvIndex = nTroopIndex * (POINT_COUNT_PER_ARROW + 1) * 2;

		int i = -1;		// 军队应该位于i和i+1个路点之间
		for (int k = 0; k < POINT_COUNT_PER_ARROW - 1; ++k)
		{
			// The comparisons are strict, so a troop exactly at a point's x matches no segment. If
			// several segments match, the last one wins.
			if (kTroopPosition.x > m_kTroopBasePoint[nTroopIndex, k].x && kTroopPosition.x < m_kTroopBasePoint[nTroopIndex, k + 1].x)
			{
				i = k;
			}
		}

		if (i == -1)
		{
			return;
		}

		float deltaX = m_kTroopBasePoint[nTroopIndex, i + 1].x - m_kTroopBasePoint[nTroopIndex, i].x;
		// zoomIndex turns x distance into distance along the segment; a segment of length 5 that
		// spans 4 in x gives 1.25.
		float zoomIndex = m_kSegLength[nTroopIndex, i] / deltaX;

		// 1. 总长度  2. 总alpha
		// 军队现在与轨迹前尾部的距离，依据x的距离等比
		float deltaHead = zoomIndex * ( kTroopPosition.x - m_kTroopBasePoint[nTroopIndex, i].x);
		float deltaTail = zoomIndex * ( m_kTroopBasePoint[nTroopIndex, i + 1].x - kTroopPosition.x);

		// length1 becomes the route length from point 0 to the troop. length2 becomes the length
		// from the troop to where the head starts, which is point 4 minus m_fArrowLength.
		float length1 = 0.0f;
		float length2 = 0.0f;

		for (int j = 0; j < i; ++j)
		{
			length1 += m_kSegLength[nTroopIndex, j];
		}
		length1 += deltaHead;

		length2 += deltaTail;
		for (int j = i + 1; j < POINT_COUNT_PER_ARROW - 2; ++j)
		{
			length2 += m_kSegLength[nTroopIndex, j];
		}
		length2 += (m_kSegLength[nTroopIndex, POINT_COUNT_PER_ARROW - 2] - m_fArrowLength);
		// 箭尾不透明
		m_ArrowUV[uvIndex] = new Vector2(0.0f, 1.0f);

		// 玩家正前方箭头透明
		float sum = 0.0f;

		// Points behind the troop get u from 0 up to TAIL_ALPHA_0, in proportion to their distance
		// along length1.
		for (int j = 1; j <= i; ++j)
		{
			sum += m_kSegLength[nTroopIndex, j - 1];
			m_ArrowUV[uvIndex + j ] = new Vector2((sum / length1) * TAIL_ALPHA_0, 1.0f);
			m_ArrowUV[uvIndex + j + UV_COUNT_PER_ARROW / 2 + 1] = new Vector2((sum / length1) * TAIL_ALPHA_0, 0.0f);
		}

		float sum2 = 0.0f;
		sum2 += deltaTail;

		// Points ahead of the troop get u from TAIL_ALPHA_0 up toward ARROW_TAIL, in proportion
		// along length2. Slot 4 keeps the ARROW_TAIL value set in UVInit.
		m_ArrowUV[uvIndex + i + 1] = new Vector2((sum2 / length2) * TAIL_ALPHA_0 + TAIL_ALPHA_0, 1.0f);
		m_ArrowUV[uvIndex + i + 1 + UV_COUNT_PER_ARROW / 2 + 1] = new Vector2((sum2 / length2) * TAIL_ALPHA_0 + TAIL_ALPHA_0, 0.0f);

		for (int j = i + 2; j < POINT_COUNT_PER_ARROW - 1; ++j)
		{
			sum2 += m_kSegLength[nTroopIndex, j - 1];
			m_ArrowUV[uvIndex + j] = new Vector2((sum2 / length2) * TAIL_ALPHA_0 + TAIL_ALPHA_0, 1.0f);
			m_ArrowUV[uvIndex + j + UV_COUNT_PER_ARROW / 2 + 1] = new Vector2((sum2 / length2) * TAIL_ALPHA_0 + TAIL_ALPHA_0, 0.0f);
		}

		// Overrides the two vertices around the troop so that, under linear interpolation across
		// the segment, u equals TAIL_ALPHA_0 exactly at the troop. With deltaHead 3 and deltaTail
		// 1, u is 0.139 at point i and 0.277 + 0.139 / 3 = 0.323 at point i+1; three quarters
		// along the segment, u = 0.139 + 0.75 * 0.185 = 0.277.
		if (deltaHead > deltaTail)
		{
			m_ArrowUV[uvIndex + i] = new Vector2((1.0f / 2.0f) * TAIL_ALPHA_0, 1.0f);
			m_ArrowUV[uvIndex + i + UV_COUNT_PER_ARROW / 2 + 1] = new Vector2((1.0f / 2.0f) * TAIL_ALPHA_0, 0.0f);
			m_ArrowUV[uvIndex + i + 1] = new Vector2(TAIL_ALPHA_0 + (1.0f / 2.0f) * TAIL_ALPHA_0 * (deltaTail / deltaHead), 1.0f);
			m_ArrowUV[uvIndex + i + 1 + UV_COUNT_PER_ARROW / 2 + 1] = new Vector2(TAIL_ALPHA_0 + (1.0f / 2.0f) * TAIL_ALPHA_0 * (deltaTail / deltaHead), 0.0f);
		}
		else
		{
			m_ArrowUV[uvIndex + i + 1] = new Vector2((3.0f / 2.0f) * TAIL_ALPHA_0, 1.0f);
			m_ArrowUV[uvIndex + i + 1 + UV_COUNT_PER_ARROW / 2 + 1] = new Vector2((3.0f / 2.0f) * TAIL_ALPHA_0, 0.0f);
			m_ArrowUV[uvIndex + i] = new Vector2(TAIL_ALPHA_0 - (1.0f / 2.0f) * TAIL_ALPHA_0 * (deltaHead / deltaTail), 1.0f);
			m_ArrowUV[uvIndex + i + UV_COUNT_PER_ARROW / 2 + 1] = new Vector2(TAIL_ALPHA_0 - (1.0f / 2.0f) * TAIL_ALPHA_0 * (deltaHead / deltaTail), 0.0f);
		}
	}

	/// <summary>
	/// 消失一条线路
	/// </summary>
	/// <param name="nTroopIndex">所消失的军队的索引</param>
	public void EndPathState(int nTroopIndex)
	{
		// 12 is the vertex count of one strip, and zeroing them all collapses the strip to this
		// object's origin. UVs and triangles stay, and the change shows at the next LateUpdate.
		int kIndex = 12 * nTroopIndex;

		for (int i = 0; i < 12; ++i)
		{
			m_ArrowVertices[kIndex + i].Set(0.0f, 0.0f, 0.0f);
		}
	}

	#endregion

	#region Utilities

	void MoveArrow(int nIndex, Vector3 kV)
	{
		// Shifts all 12 vertices of strip nIndex and uploads the mesh at once.
		int base_id = 12 * nIndex;
		for (int i = 0; i < 12; ++i)
		{
			m_ArrowVertices[base_id + i] += kV;
		}
		UpdateMesh();
	}

	void UpdateMesh()
	{
		// The vertex count never changes, so assigning vertices before triangles keeps every index
		// valid.
		m_mesh.vertices = m_ArrowVertices;
		m_mesh.uv = m_ArrowUV;
		m_mesh.triangles = m_ArrowTriangles;
		RecalcBounds();
	}
	void RecalcBounds()
	{
		m_mesh.RecalculateBounds();
	}

	#endregion
}
