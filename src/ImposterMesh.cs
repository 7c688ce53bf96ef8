using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Settings for one model and animation. The step values place the body quads inside the box as
/// 0..1 fractions of its width and depth, scale and yOffset size and lift that box, and the two
/// Mesh fields stay null until GenerateImposterMesh fills them.
/// </summary>
public class MeshDef
{
    public string m_modelName = null;
    public string m_animationName = null;
    public float m_xStep = 0;
    public float m_yStep = 0;
    public float m_zStep = 0;
    /// <summary>
    /// Entries that don't set scale or yOffset, such as qiangbing climbup, keep 1 and 0.
    /// </summary>
    public float m_scale = 1.0f;
    public float m_yOffset = 0;
    public Mesh m_meshData = null;
    public Bounds m_bounds;
    /// <summary>
    /// Set by InitMeshDefs to the key this definition is stored under in m_meshDic.
    /// </summary>
    public int m_hashCode = 0;
    public Mesh m_shadowMeshData = null;
}

public class ImposterMesh
{
    private const float TEX_SIZE_TOTAL = 512.0f;
    private const float TEX_SIZE_PER_UNIT = 64.0f;
    
    /// <summary>
    /// Both collections stay null until InitMeshDefs runs; every other public method reads them.
    /// </summary>
    private List<MeshDef> m_meshes = null;
    private Dictionary<int, MeshDef> m_meshDic = null;

    public ImposterMesh()
    {

    }

    /// <summary>
    /// Writes the new steps, scale and offset into each definition matching both names and rebuilds
    /// its meshes at once, replacing both mesh fields; with no match nothing changes. InitMeshDefs
    /// must have run, or reading m_meshes.Count throws.
    /// </summary>
    public void SetMeshDef(string modelName, string animationName, float xStep, float yStep, float zStep, float scale, float yOffset)
    {
        for (int i = 0; i < m_meshes.Count; ++i)
        {
            MeshDef _mesh = m_meshes[i];
            if (modelName.Equals(_mesh.m_modelName) && animationName.Equals(_mesh.m_animationName))
            {
                _mesh.m_xStep = xStep;
                _mesh.m_yStep = yStep;
                _mesh.m_zStep = zStep;
                _mesh.m_scale = scale;
                _mesh.m_yOffset = yOffset;

                GenerateImposterMesh(modelName, animationName);
            }
        }
    }

    /// <summary>
    /// Replaces the list and dictionary wholesale, so calling it again drops any meshes generated
    /// earlier. Each block below adds one definition per animation of a model, and all entries of
    /// one model share the same Bounds.
    /// </summary>
    public void InitMeshDefs()
    {
        m_meshes = new List<MeshDef>();

        MeshDef _meshDef = new MeshDef();

        //齐兵部分
        {
            _meshDef = new MeshDef();
            _meshDef.m_modelName = "qibing";
            _meshDef.m_animationName = "idle2";
            _meshDef.m_xStep = 0.5f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.52f;
            _meshDef.m_scale = 0.75f;
            _meshDef.m_yOffset = -0.4f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.3f, 1.3f, 0), new Vector3(3.1f, 4.7f, 4.7f));
            m_meshes.Add(_meshDef);

            _meshDef = new MeshDef();
            _meshDef.m_modelName = "qibing";
            _meshDef.m_animationName = "attack1";
            _meshDef.m_xStep = 0.5f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.5f;
            _meshDef.m_scale = 0.8f;
            _meshDef.m_yOffset = -0.4f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.3f, 1.3f, 0f), new Vector3(3.1f, 4.7f, 4.7f));
            m_meshes.Add(_meshDef);

            _meshDef = new MeshDef();
            _meshDef.m_modelName = "qibing";
            _meshDef.m_animationName = "die";
            _meshDef.m_xStep = 0.38f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.4f;
            _meshDef.m_scale = 2.3f;
            _meshDef.m_yOffset = -2f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.3f, 1.3f, 0f), new Vector3(3.1f, 4.7f, 4.7f));
            m_meshes.Add(_meshDef);           

            _meshDef = new MeshDef();
            _meshDef.m_modelName = "qibing";
            _meshDef.m_animationName = "run";
            _meshDef.m_xStep = 0.45f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.62f;
            _meshDef.m_scale = 0.8f;
            _meshDef.m_yOffset = -0.4f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.3f, 1.3f, 0f), new Vector3(3.1f, 4.7f, 4.7f));
            m_meshes.Add(_meshDef);
        }

        //工兵部分
        {
            _meshDef = new MeshDef();
            _meshDef.m_modelName = "gongbing";
            _meshDef.m_animationName = "idle2";
            _meshDef.m_xStep = 0.5f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.5f;
            _meshDef.m_scale = 0.82f;
            _meshDef.m_yOffset = -0.4f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.3f, 1.1f, 0.1f), new Vector3(3.1f, 2.9f, 3.3f));
            m_meshes.Add(_meshDef);

            _meshDef = new MeshDef();
            _meshDef.m_modelName = "gongbing";
            _meshDef.m_animationName = "attack1";
            _meshDef.m_xStep = 0.5f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.5f;
            _meshDef.m_scale = 1.0f;
            _meshDef.m_yOffset = -0.4f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.3f, 1.1f, 0.1f), new Vector3(3.1f, 2.9f, 3.3f));
            m_meshes.Add(_meshDef);

            _meshDef = new MeshDef();
            _meshDef.m_modelName = "gongbing";
            _meshDef.m_animationName = "attack2";
            _meshDef.m_xStep = 0.5f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.5f;
            _meshDef.m_scale = 0.88f;
            _meshDef.m_yOffset = 0.0f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.3f, 1.1f, 0.1f), new Vector3(3.1f, 2.9f, 3.3f));
            m_meshes.Add(_meshDef);

            _meshDef = new MeshDef();
            _meshDef.m_modelName = "gongbing";
            _meshDef.m_animationName = "die";
            _meshDef.m_xStep = 0.5f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.23f;
            _meshDef.m_scale = 2.26f;
            _meshDef.m_yOffset = -0.63f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.3f, 1.1f, 0.1f), new Vector3(3.1f, 2.9f, 3.3f));
            m_meshes.Add(_meshDef);

            _meshDef = new MeshDef();
            _meshDef.m_modelName = "gongbing";
            _meshDef.m_animationName = "run";
            _meshDef.m_xStep = 0.5f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.5f;
            _meshDef.m_scale = 0.64f;
            _meshDef.m_yOffset = -0.4f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.3f, 1.1f, 0.1f), new Vector3(3.1f, 2.9f, 3.3f));
            m_meshes.Add(_meshDef);
        }

        //枪兵部分
        {
            _meshDef = new MeshDef();
            _meshDef.m_modelName = "qiangbing";
            _meshDef.m_animationName = "idle2";
            _meshDef.m_xStep = 0.5f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.31f;
            _meshDef.m_scale = 0.73f;
            _meshDef.m_yOffset = -0.4f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.2f, 0.5f, 0.7f), new Vector3(5.6f, 5.4f, 6.1f));
            m_meshes.Add(_meshDef);

            _meshDef = new MeshDef();
            _meshDef.m_modelName = "qiangbing";
            _meshDef.m_animationName = "attack1";
            _meshDef.m_xStep = 0.35f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.43f;
            _meshDef.m_scale = 0.65f;
            _meshDef.m_yOffset = -1.1f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.2f, 0.5f, 0.7f), new Vector3(5.6f, 5.4f, 6.1f));
            m_meshes.Add(_meshDef);
            
            _meshDef = new MeshDef();
            _meshDef.m_modelName = "qiangbing";
            _meshDef.m_animationName = "die";
            _meshDef.m_xStep = 0.5f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.1f;
            _meshDef.m_scale = 0.59f;
            _meshDef.m_yOffset = -0.44f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.2f, 0.5f, 0.7f), new Vector3(5.6f, 5.4f, 6.1f));
            m_meshes.Add(_meshDef);

            _meshDef = new MeshDef();
            _meshDef.m_modelName = "qiangbing";
            _meshDef.m_animationName = "run";
            _meshDef.m_xStep = 0.5f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.3f;
            _meshDef.m_scale = 0.53f;
            _meshDef.m_yOffset = -0.6f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.2f, 0.5f, 0.7f), new Vector3(5.6f, 5.4f, 6.1f));
            m_meshes.Add(_meshDef);

            _meshDef = new MeshDef();
            _meshDef.m_modelName = "qiangbing";
            _meshDef.m_animationName = "climbup";
            _meshDef.m_xStep = 0.5f;
            _meshDef.m_yStep = 0.5f;
            _meshDef.m_zStep = 0.5f;
            _meshDef.m_bounds = new Bounds(new Vector3(0.2f, 0.5f, 0.7f), new Vector3(5.6f, 5.4f, 6.1f));
            m_meshes.Add(_meshDef);
            
			_meshDef = new MeshDef();
			_meshDef.m_modelName = "qiangbing";
			_meshDef.m_animationName = "attack2";
			_meshDef.m_xStep = 0.5f;
			_meshDef.m_yStep = 0.5f;
			_meshDef.m_zStep = 0.5f;
			_meshDef.m_scale = 0.8f;
			_meshDef.m_yOffset = 0.0f;
			_meshDef.m_bounds = new Bounds(new Vector3(0.2f, 0.5f, 0.7f), new Vector3(5.6f, 5.4f, 6.1f));
			m_meshes.Add(_meshDef);
        }



		// Dictionary.Add throws if two definitions produce the same summed key, so a new entry
		// whose sum matches an existing one makes this loop fail.
		m_meshDic = new Dictionary<int, MeshDef>();
		for (int i = 0; i < m_meshes.Count; ++i)
		{
			int _hashCode = m_meshes[i].m_modelName.GetHashCode() + m_meshes[i].m_animationName.GetHashCode();
			m_meshes[i].m_hashCode = _hashCode;
			m_meshDic.Add(_hashCode, m_meshes[i]);
		}
    }

    /// <summary>
    /// Acts on the first definition matching both names and leaves everything unchanged for unknown
    /// names; requires InitMeshDefs.
    /// </summary>
    public void GenerateImposterMesh(string modelName, string animName)
    {
        for (int i = 0; i < m_meshes.Count; ++i)
        {
            if (m_meshes[i].m_modelName.Equals(modelName) && m_meshes[i].m_animationName.Equals(animName))
            {
                string meshName = modelName + "_" + animName;
                // The die flag moves the body box backward along z in _GenerateMesh.
                bool _dieAnimation = _IsDieAnimation(modelName, animName);
                m_meshes[i].m_meshData = _GenerateMesh(meshName,
                    m_meshes[i].m_bounds, m_meshes[i].m_xStep, m_meshes[i].m_yStep, m_meshes[i].m_zStep, m_meshes[i].m_scale, m_meshes[i].m_yOffset, _dieAnimation);

                // qibing gets a larger, off-centre shadow quad and a different UV cell.
                bool _isQibing = false;
                if (modelName == "qibing")
                {
                    _isQibing = true;
                }

                if (!_dieAnimation || animName != "climbup")
                {
                    m_meshes[i].m_shadowMeshData = _GenerateShadowMesh(meshName, m_meshes[i].m_bounds, _isQibing);
                }

                break;
            }
        }
    }
    
    /// <summary>
    /// True for "diefly" on any model except qiangbing, and for qibing "die"; gongbing "die", for
    /// example, gives false.
    /// </summary>
    private bool _IsDieAnimation(string modelName, string animName)
    {
        if (animName.Equals("diefly") && !modelName.Equals("qiangbing"))
        {
            return true;
        }else if (modelName.Equals("qibing") && animName.Equals("die"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Recomputes the key formula used by InitMeshDefs, so the two must stay identical; returns
    /// null for a pair that was never registered.
    /// </summary>
    public MeshDef FindMesh(string modelName, string animName)
    {
        int _hashCode = modelName.GetHashCode() + animName.GetHashCode();
        MeshDef mesh = null;
        if (m_meshDic.TryGetValue(_hashCode, out mesh))
        {
            return mesh;
        }
        return null;
    }

    /// <summary>
    /// Builds two crossing quads in unit space, then maps every vertex into a box derived from the
    /// bounds. This makes xStep and zStep fractions of the box width and depth at which the quads
    /// stand.
    /// </summary>
    private Mesh _GenerateMesh(string meshName, Bounds bounds, float xStep, float yStep, float zStep, float scale, float yOffset, bool isdiefly = false)
    {
        Mesh _mesh = new Mesh();

        Vector3[] _Vertexs = new Vector3[16];

        int[] _triangles = new int[24];
        Vector3[] _normals = new Vector3[16];
        Vector2[] _uv = new Vector2[16];

        //三角形1
        int _inc = 0;
        int _tmpInc = 0;
        int _tmpInc1 = 0;
        int _uvInc = 0;
        // _offset is the index of the current quad's first vertex; each quad adds 4 vertices, 6
        // indices, 4 normals and 4 UVs through its own counter.
        int _offset = 0;

        //三角形前片
        _Vertexs[_inc++] = new Vector3(0f, 0f, zStep);
        // First quad: a plane at depth zStep spanning the full unit width and height.
        _Vertexs[_inc++] = new Vector3(1f, 0f, zStep);
        _Vertexs[_inc++] = new Vector3(0f, 1f, zStep);
        _Vertexs[_inc++] = new Vector3(1f, 1f, zStep);
        // Each quad is the triangles (0,2,1) and (2,3,1) relative to _offset; this winding decides
        // which side Unity treats as the front face.
        _triangles[_tmpInc++] = _offset;
        _triangles[_tmpInc++] = _offset + 2;
        _triangles[_tmpInc++] = _offset + 1;
        _triangles[_tmpInc++] = _offset + 2;
        _triangles[_tmpInc++] = _offset + 3;
        _triangles[_tmpInc++] = _offset + 1;
        // Normals point up no matter which way the quad faces.
        _normals[_tmpInc1++] = Vector3.up;
        _normals[_tmpInc1++] = Vector3.up;
        _normals[_tmpInc1++] = Vector3.up;
        _normals[_tmpInc1++] = Vector3.up;
        // UVs take one 0.125 × 0.125 cell at the texture origin; the second quad uses the next
        // cell to the right (u 0.125 to 0.25).
        _uv[_uvInc++] = new Vector2(0.0f, 0.0f);
        _uv[_uvInc++] = new Vector2(0.125f, 0.0f);
        _uv[_uvInc++] = new Vector2(0.0f, 0.125f);
        _uv[_uvInc++] = new Vector2(0.125f, 0.125f);
        _offset += 4;
        //三角形后片
        _Vertexs[_inc++] = new Vector3(xStep, 0f, 0f);
        // Second quad: a plane at x = xStep spanning full depth and height, crossing the first.
        _Vertexs[_inc++] = new Vector3(xStep, 0f, 1f);
        _Vertexs[_inc++] = new Vector3(xStep, 1f, 0f);
        _Vertexs[_inc++] = new Vector3(xStep, 1f, 1f);
        _triangles[_tmpInc++] = _offset;
        _triangles[_tmpInc++] = _offset + 2;
        _triangles[_tmpInc++] = _offset + 1;
        _triangles[_tmpInc++] = _offset + 2;
        _triangles[_tmpInc++] = _offset + 3;
        _triangles[_tmpInc++] = _offset + 1;
        _normals[_tmpInc1++] = Vector3.up;
        _normals[_tmpInc1++] = Vector3.up;
        _normals[_tmpInc1++] = Vector3.up;
        _normals[_tmpInc1++] = Vector3.up;
        _uv[_uvInc++] = new Vector2(0.125f, 0.0f);
        _uv[_uvInc++] = new Vector2(0.25f, 0.0f);
        _uv[_uvInc++] = new Vector2(0.125f, 0.125f);
        _uv[_uvInc++] = new Vector2(0.25f, 0.125f);

        // The box size is the bounds size times scale × 1.2, centred on the bounds in x and z. For
        // qibing idle2, (3.1, 4.7, 4.7) × 0.9 = (2.79, 4.23, 4.23), giving min (-1.095, -0.4,
        // -2.115) and max (1.695, 3.83, 2.115). The first quad lands at z ≈ -2.115 + 0.52 × 4.23 ≈
        // 0.085 and the second at x = 0.3.
        Vector3 _size = bounds.size;
        _size *= (scale * 1.2f);
        Vector3 _center = bounds.center;
        // The y centre is replaced, not offset, so bounds.center.y is ignored and the box rises
        // from yOffset by its full height.
        _center.y = yOffset;
        Vector3 _min = _center - new Vector3(_size.x / 2.0f, 0, _size.z / 2.0f);
        // Die animations shift the box back by half its depth, so it spans from center.z - size.z
        // to center.z.
        if (isdiefly)
        {
            _min.z = _min.z - _size.z /2.0f;
        }
        Vector3 _max = _min + _size;
        // Mathf.Lerp clamps t to 0..1, so a step above 1 or below 0 pins its quad to a face of the
        // box.
        for (int i = 0; i < 16; ++i)
        {
            _Vertexs[i].x = Mathf.Lerp(_min.x, _max.x, _Vertexs[i].x);
            _Vertexs[i].y = Mathf.Lerp(_min.y, _max.y, _Vertexs[i].y);
            _Vertexs[i].z = Mathf.Lerp(_min.z, _max.z, _Vertexs[i].z);
        }        

        _mesh.vertices = _Vertexs;
        _mesh.triangles = _triangles;
        _mesh.normals = _normals;
        _mesh.uv = _uv;
        _mesh.name = meshName;

        return _mesh;
    }

    /// <summary>
    /// Builds one flat quad at y = 0, because y is never remapped. In unit space it covers x 0.25
    /// to 0.75 and z 0 to 0.5 of a box built from the bounds, so only the x and z of the bounds
    /// matter.
    /// </summary>
    private Mesh _GenerateShadowMesh(string meshName, Bounds bounds, bool isQibing)
    {
        Mesh _mesh = new Mesh();
        Vector3[] _Vertexs = new Vector3[4];
        int[] _triangles = new int[6];
        Vector3[] _normals = new Vector3[4];
        Vector2[] _uv = new Vector2[4];
        //三角形1
        int _inc = 0;
        int _tmpInc = 0;
        int _tmpInc1 = 0;
        int _uvInc = 0;
        int _offset = 0;

        _Vertexs[_inc++] = new Vector3(0.25f, 0f, 0f);
        _Vertexs[_inc++] = new Vector3(0.75f, 0f, 0f);
        _Vertexs[_inc++] = new Vector3(0.25f, 0f, 0.5f);
        _Vertexs[_inc++] = new Vector3(0.75f, 0f, 0.5f);

        _triangles[_tmpInc++] = _offset;
        _triangles[_tmpInc++] = _offset + 2;
        _triangles[_tmpInc++] = _offset + 1;
        _triangles[_tmpInc++] = _offset + 2;
        _triangles[_tmpInc++] = _offset + 3;
        _triangles[_tmpInc++] = _offset + 1;
        _normals[_tmpInc1++] = Vector3.up;
        _normals[_tmpInc1++] = Vector3.up;
        _normals[_tmpInc1++] = Vector3.up;
        _normals[_tmpInc1++] = Vector3.up;
        // V runs opposite to z. qibing samples the cell at u 0.125 to 0.25, and others the cell at
        // the origin.
        if (isQibing)
        {
            _uv[_uvInc++] = new Vector2(0.125f, 0.125f);
            _uv[_uvInc++] = new Vector2(0.25f, 0.125f);
            _uv[_uvInc++] = new Vector2(0.125f, 0.0f);
            _uv[_uvInc++] = new Vector2(0.25f, 0.0f);
        }
        else
        {
            _uv[_uvInc++] = new Vector2(0.0f, 0.125f);
            _uv[_uvInc++] = new Vector2(0.125f, 0.125f);
            _uv[_uvInc++] = new Vector2(0.0f, 0.0f);
            _uv[_uvInc++] = new Vector2(0.125f, 0.0f);
        }

        float _sizeScale = 1.5f;
        if (isQibing)
        {
            _sizeScale = 2.0f;
        }
        // Non-qibing boxes are 1.5 × the bounds and centred. For gongbing the size is x 4.65 and z
        // 4.95 with min (-2.025, -2.375), so the quad spans x ≈ -0.86 to 1.46 and z -2.375 to 0.1.
        Vector3 _size = bounds.size * _sizeScale;
        Vector3 _center = bounds.center;
        Vector3 _min = _center - new Vector3(_size.x / 2.0f, 0, _size.z / 2.0f);
        // qibing boxes are 2 × the bounds and placed so the bounds centre sits 35% across in x and
        // 30% in z rather than halfway.
        if (isQibing)
        {
            _min.x = _center.x - _size.x * 0.35f;
            _min.z = _center.z - _size.z * 0.3f;
        }
        Vector3 _max = _min + _size;
        for (int i = 0; i < 4; ++i)
        {
            _Vertexs[i].x = Mathf.Lerp(_min.x, _max.x, _Vertexs[i].x);
            _Vertexs[i].z = Mathf.Lerp(_min.z, _max.z, _Vertexs[i].z);
        }
        _mesh.vertices = _Vertexs;
        _mesh.triangles = _triangles;
        _mesh.normals = _normals;
        _mesh.uv = _uv;
        _mesh.name = meshName;
        return _mesh;
    }
}
