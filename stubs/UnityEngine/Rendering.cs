// Stand-in for the Unity engine (not the engine): renderers, meshes, materials, shaders and
// textures keep the values set on them; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        RGBA4444 = 13,
        PVRTC_RGB2 = 30,
        PVRTC_RGBA2 = 31,
        PVRTC_RGB4 = 32,
        PVRTC_RGBA4 = 33,
        ETC_RGB4 = 34
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_kShaders = new Dictionary<string, Shader>();
        static readonly HashSet<string> s_kKeywords = new HashSet<string>();

        internal Shader() { }

        public int maximumLOD = -1;
        public static int globalMaximumLOD = -1;
        /// <summary>
        /// Always true here, while Unity reports whether the shader can run on the current
        /// hardware.
        /// </summary>
        public bool isSupported { get { return true; } }
        /// <summary>
        /// A fixed 2000 in this stub; Unity gives the queue the shader itself declares.
        /// </summary>
        public int renderQueue { get { return 2000; } }

        // Every shader the game names is there: one object per name.
        public static Shader Find(string name)
        {
            if (name == null) return null;
            Shader s;
            // Unlike Unity, whose Find gives null for a shader that does not exist, this stub
            // makes and keeps a shader for any name that is not null.
            if (!s_kShaders.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                s_kShaders[name] = s;
            }
            return s;
        }

        public static void EnableKeyword(string keyword) { s_kKeywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { s_kKeywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return s_kKeywords.Contains(keyword); }

        /// <summary>
        /// These global setters have empty bodies and store nothing, whereas Unity sets the value
        /// for every shader.
        /// </summary>
        public static void SetGlobalColor(string propertyName, Color color) { }
        public static void SetGlobalFloat(string propertyName, float value) { }
        public static void SetGlobalTexture(string propertyName, Texture tex) { }
        public static void SetGlobalVector(string propertyName, Vector4 vec) { }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Material : Object
    {
        Shader m_kShader;
        readonly Dictionary<string, object> m_kProperties = new Dictionary<string, object>();
        int m_nRenderQueue = -1;
        readonly HashSet<string> m_kKeywords = new HashSet<string>();

        internal Material() : this(Shader.Find("Diffuse")) { }

        public Material(Shader shader)
        {
            m_kShader = shader;
            name = "";
        }

        /// <summary>
        /// Keywords are not copied here, while Unity's copy constructor carries the source's
        /// keywords over too.
        /// </summary>
        public Material(Material source)
        {
            m_kShader = source.m_kShader;
            name = source.name;
            m_nRenderQueue = source.m_nRenderQueue;
            foreach (KeyValuePair<string, object> kv in source.m_kProperties) m_kProperties[kv.Key] = kv.Value;
        }

        /// <summary>
        /// The shader source in contents is ignored and a Diffuse material is made; Unity builds
        /// the material from that source.
        /// </summary>
        public Material(string contents) : this(Shader.Find("Diffuse")) { }

        public Shader shader
        {
            get { return m_kShader; }
            set { m_kShader = value; }
        }

        public int renderQueue
        {
            get { return m_nRenderQueue >= 0 ? m_nRenderQueue : ((object)m_kShader != null ? m_kShader.renderQueue : 2000); }
            set { m_nRenderQueue = value; }
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public string[] shaderKeywords
        {
            get { return new List<string>(m_kKeywords).ToArray(); }
            set
            {
                m_kKeywords.Clear();
                if (value != null) foreach (string k in value) m_kKeywords.Add(k);
            }
        }

        T Get<T>(string key, T fallback)
        {
            object v;
            if (m_kProperties.TryGetValue(key, out v) && v is T) return (T)v;
            return fallback;
        }

        /// <summary>
        /// This stub only knows properties that were set on this material; Unity answers from the
        /// properties its shader declares.
        /// </summary>
        public bool HasProperty(string propertyName) { return m_kProperties.ContainsKey(propertyName); }
        public void SetColor(string propertyName, Color color) { m_kProperties[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { m_kProperties[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetInt(string propertyName, int value) { m_kProperties[propertyName] = (float)value; }
        public int GetInt(string propertyName) { return (int)Get(propertyName, 0f); }
        public void SetVector(string propertyName, Vector4 vector) { m_kProperties[propertyName] = vector; }
        public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
        public void SetTexture(string propertyName, Texture texture) { m_kProperties[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_kProperties[propertyName + "_ST_Offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST_Offset", Vector2.zero); }
        public void SetTextureScale(string propertyName, Vector2 scale) { m_kProperties[propertyName + "_ST_Scale"] = scale; }
        public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_ST_Scale", Vector2.one); }
        public void SetMatrix(string propertyName, Matrix4x4 matrix) { m_kProperties[propertyName] = matrix; }
        public void EnableKeyword(string keyword) { m_kKeywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_kKeywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_kKeywords.Contains(keyword); }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            foreach (KeyValuePair<string, object> kv in mat.m_kProperties) m_kProperties[kv.Key] = kv.Value;
        }

        internal override Object CloneAsset()
        {
            Material copy = new Material(this);
            copy.name = name + "(Clone)";
            return copy;
        }
    }

    public class Texture : Object
    {
        internal int m_nWidth;
        internal int m_nHeight;

        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
        public int anisoLevel = 1;
        public float mipMapBias;

        public virtual int width { get { return m_nWidth; } set { m_nWidth = value; } }
        public virtual int height { get { return m_nHeight; } set { m_nHeight = value; } }
        public Vector2 texelSize { get { return new Vector2(m_nWidth > 0 ? 1f / m_nWidth : 0f, m_nHeight > 0 ? 1f / m_nHeight : 0f); } }
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_kPixels;
        TextureFormat m_eFormat = TextureFormat.ARGB32;

        internal Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_nWidth = width;
            m_nHeight = height;
            m_eFormat = format;
            m_kPixels = new Color[Math.Max(0, width * height)];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }

        public TextureFormat format { get { return m_eFormat; } }
        /// <summary>
        /// Fixed at 1 here even when mipmap was asked for; Unity reports the texture's real mip
        /// level count.
        /// </summary>
        public int mipmapCount { get { return 1; } }

        public Color GetPixel(int x, int y)
        {
            // Coordinates outside the texture are always clamped here; Unity clamps or repeats
            // them according to wrapMode, which this stub ignores.
            if (m_nWidth <= 0 || m_nHeight <= 0) return Color.clear;
            x = Mathf.Clamp(x, 0, m_nWidth - 1);
            y = Mathf.Clamp(y, 0, m_nHeight - 1);
            return m_kPixels[y * m_nWidth + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_nWidth || y >= m_nHeight) return;
            m_kPixels[y * m_nWidth + x] = color;
        }

        /// <summary>
        /// Empty in this stub: pixels set with SetPixel are already stored, while Unity needs Apply
        /// to upload them to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        public bool Resize(int width, int height)
        {
            m_nWidth = width;
            m_nHeight = height;
            m_kPixels = new Color[Math.Max(0, width * height)];
            return true;
        }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            m_eFormat = format;
            return Resize(width, height);
        }

        // Nothing is drawn in the stand-in: the pixels read from the screen are blank.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, Color.clear);
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { ReadPixels(source, destX, destY); }

        // A real PNG of the texture's pixels (8-bit RGBA, rows unfiltered).
        public byte[] EncodeToPNG()
        {
            return PngWriter.Encode(m_nWidth, m_nHeight, m_kPixels);
        }
    }

    public sealed class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int depth;
        public bool useMipMap;
        public int antiAliasing = 1;
        bool m_bCreated;

        public RenderTexture(int width, int height, int depth)
        {
            m_nWidth = width;
            m_nHeight = height;
            this.depth = depth;
        }

        public bool Create()
        {
            m_bCreated = true;
            return true;
        }

        public void Release() { m_bCreated = false; }
        public bool IsCreated() { return m_bCreated; }
    }


    public sealed class Mesh : Object
    {
        Vector3[] m_kVertices = new Vector3[0];
        Vector3[] m_kNormals = new Vector3[0];
        Vector2[] m_kUv = new Vector2[0];
        Vector2[] m_kUv2 = new Vector2[0];
        Color[] m_kColors = new Color[0];
        Vector4[] m_kTangents = new Vector4[0];
        int[] m_kTriangles = new int[0];
        Bounds m_kBounds;

        public Mesh() { name = ""; }

        public Vector3[] vertices { get { return (Vector3[])m_kVertices.Clone(); } set { m_kVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])m_kNormals.Clone(); } set { m_kNormals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_kUv.Clone(); } set { m_kUv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
        public Vector2[] uv2 { get { return (Vector2[])m_kUv2.Clone(); } set { m_kUv2 = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
        public Color[] colors { get { return (Color[])m_kColors.Clone(); } set { m_kColors = value == null ? new Color[0] : (Color[])value.Clone(); } }
        public Vector4[] tangents { get { return (Vector4[])m_kTangents.Clone(); } set { m_kTangents = value == null ? new Vector4[0] : (Vector4[])value.Clone(); } }
        public int[] triangles { get { return (int[])m_kTriangles.Clone(); } set { m_kTriangles = value == null ? new int[0] : (int[])value.Clone(); } }
        public int vertexCount { get { return m_kVertices.Length; } }
        /// <summary>
        /// Fixed at 1 here, and GetTriangles and SetTriangles ignore the submesh index, while Unity
        /// meshes can hold several submeshes.
        /// </summary>
        public int subMeshCount { get { return 1; } }
        public Bounds bounds { get { return m_kBounds; } set { m_kBounds = value; } }

        public void Clear()
        {
            m_kVertices = new Vector3[0];
            m_kNormals = new Vector3[0];
            m_kUv = new Vector2[0];
            m_kUv2 = new Vector2[0];
            m_kColors = new Color[0];
            m_kTangents = new Vector4[0];
            m_kTriangles = new int[0];
            m_kBounds = new Bounds();
        }

        public void Clear(bool keepVertexLayout) { Clear(); }

        public void RecalculateBounds()
        {
            if (m_kVertices.Length == 0)
            {
                m_kBounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(m_kVertices[0], Vector3.zero);
            for (int i = 1; i < m_kVertices.Length; i++) b.Encapsulate(m_kVertices[i]);
            m_kBounds = b;
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_kVertices.Length];
            for (int i = 0; i + 2 < m_kTriangles.Length; i += 3)
            {
                int a = m_kTriangles[i], b = m_kTriangles[i + 1], c = m_kTriangles[i + 2];
                if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
                Vector3 face = Vector3.Cross(m_kVertices[b] - m_kVertices[a], m_kVertices[c] - m_kVertices[a]);
                n[a] += face;
                n[b] += face;
                n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_kNormals = n;
        }

        public void Optimize() { }
        public void MarkDynamic() { }
        public int[] GetTriangles(int submesh) { return triangles; }
        public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }

        // Joins the meshes' vertices (moved by each one's matrix when useMatrices) and triangles.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<int> tris = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                int offset = verts.Count;
                Vector3[] v = ci.mesh.m_kVertices;
                for (int i = 0; i < v.Length; i++) verts.Add(useMatrices ? ci.transform.MultiplyPoint(v[i]) : v[i]);
                Vector3[] n = ci.mesh.m_kNormals;
                for (int i = 0; i < n.Length; i++) norms.Add(useMatrices ? ci.transform.MultiplyVector(n[i]).normalized : n[i]);
                uvs.AddRange(ci.mesh.m_kUv);
                foreach (int t in ci.mesh.m_kTriangles) tris.Add(t + offset);
            }
            m_kVertices = verts.ToArray();
            m_kNormals = norms.Count == verts.Count ? norms.ToArray() : new Vector3[0];
            m_kUv = uvs.Count == verts.Count ? uvs.ToArray() : new Vector2[0];
            m_kTriangles = tris.ToArray();
            RecalculateBounds();
        }

        internal Mesh Copy()
        {
            Mesh m = new Mesh();
            m.name = name;
            m.m_kVertices = (Vector3[])m_kVertices.Clone();
            m.m_kNormals = (Vector3[])m_kNormals.Clone();
            m.m_kUv = (Vector2[])m_kUv.Clone();
            m.m_kUv2 = (Vector2[])m_kUv2.Clone();
            m.m_kColors = (Color[])m_kColors.Clone();
            m.m_kTangents = (Vector4[])m_kTangents.Clone();
            m.m_kTriangles = (int[])m_kTriangles.Clone();
            m.m_kBounds = m_kBounds;
            return m;
        }

        internal override Object CloneAsset()
        {
            Mesh m = Copy();
            m.name = name + "(Clone)";
            return m;
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_kMesh;

        public Mesh sharedMesh
        {
            get { return m_kMesh; }
            set { m_kMesh = value; }
        }

        // A filter without a mesh gets a new empty one when its mesh is asked for.
        public Mesh mesh
        {
            get
            {
                if (m_kMesh == null) m_kMesh = new Mesh();
                return m_kMesh;
            }
            set { m_kMesh = value; }
        }
    }

    public class Renderer : Component
    {
        internal bool m_bEnabled = true;
        Material[] m_kMaterials = new Material[0];
        bool m_bOwnMaterials;

        public bool castShadows = true;
        public bool receiveShadows = true;
        public int lightmapIndex = -1;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool useLightProbes;

        public bool enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        /// <summary>
        /// Unity's isVisible tells whether any camera sees the renderer; this stub only checks that
        /// it is enabled and its object active.
        /// </summary>
        public bool isVisible { get { return m_bEnabled && gameObject.activeInHierarchy; } }

        // The mesh's bounds moved to where the object is.
        public Bounds bounds
        {
            get
            {
                Mesh mesh = LocalMesh();
                Transform t = transform;
                if (mesh == null) return new Bounds(t.position, Vector3.zero);
                Bounds local = mesh.bounds;
                Vector3 c = local.center, e = local.extents;
                Bounds world = new Bounds(t.TransformPoint(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    world.Encapsulate(t.TransformPoint(c + corner));
                }
                return world;
            }
        }

        internal virtual Mesh LocalMesh()
        {
            MeshFilter mf = GetComponent<MeshFilter>();
            return mf == null ? null : mf.sharedMesh;
        }

        public Material sharedMaterial
        {
            get { return m_kMaterials.Length > 0 ? m_kMaterials[0] : null; }
            set
            {
                if (m_kMaterials.Length == 0) m_kMaterials = new Material[1];
                m_kMaterials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_kMaterials.Clone(); }
            set
            {
                m_kMaterials = value == null ? new Material[0] : (Material[])value.Clone();
                m_bOwnMaterials = false;
            }
        }

        // Like the engine: reading material(s) gives this renderer its own copies first.
        public Material material
        {
            get
            {
                MakeOwnMaterials();
                return m_kMaterials.Length > 0 ? m_kMaterials[0] : null;
            }
            set
            {
                if (m_kMaterials.Length == 0) m_kMaterials = new Material[1];
                m_kMaterials[0] = value;
            }
        }

        public Material[] materials
        {
            get
            {
                MakeOwnMaterials();
                return (Material[])m_kMaterials.Clone();
            }
            set
            {
                m_kMaterials = value == null ? new Material[0] : (Material[])value.Clone();
                m_bOwnMaterials = true;
            }
        }

        void MakeOwnMaterials()
        {
            if (m_bOwnMaterials) return;
            m_bOwnMaterials = true;
            if (m_kMaterials.Length == 0) m_kMaterials = new Material[] { new Material(Shader.Find("Diffuse")) };
            for (int i = 0; i < m_kMaterials.Length; i++)
            {
                if (m_kMaterials[i] != null) m_kMaterials[i] = (Material)m_kMaterials[i].CloneAsset();
            }
        }

        internal override void AfterClone(Component source)
        {
            m_bOwnMaterials = false;
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
        public bool updateWhenOffscreen;
        public Bounds localBounds;

        internal override Mesh LocalMesh() { return sharedMesh; }

        // The stand-in has no skinning: the baked mesh is the mesh at rest.
        public void BakeMesh(Mesh mesh)
        {
            mesh.Clear();
            if (sharedMesh == null) return;
            Mesh copy = sharedMesh.Copy();
            mesh.vertices = copy.vertices;
            mesh.normals = copy.normals;
            mesh.uv = copy.uv;
            mesh.colors = copy.colors;
            mesh.triangles = copy.triangles;
            mesh.RecalculateBounds();
        }
    }

    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }
    }

    public sealed class LODGroup : Component
    {
        LOD[] m_kLods = new LOD[0];

        public bool enabled = true;
        public Vector3 localReferencePoint;
        public float size = 1f;

        public int lodCount { get { return m_kLods.Length; } }

        public void SetLODS(LOD[] lods) { m_kLods = lods == null ? new LOD[0] : (LOD[])lods.Clone(); }
        public LOD[] GetLODs() { return (LOD[])m_kLods.Clone(); }
        /// <summary>
        /// Empty in this stub, while Unity forces the given LOD level.
        /// </summary>
        public void ForceLOD(int index) { }

        // The group's size and centre from its renderers' bounds, in its own space.
        public void RecalculateBounds()
        {
            bool any = false;
            Bounds b = new Bounds();
            foreach (LOD lod in m_kLods)
            {
                if (lod.renderers == null) continue;
                foreach (Renderer r in lod.renderers)
                {
                    if (r == null) continue;
                    if (!any)
                    {
                        b = r.bounds;
                        any = true;
                    }
                    else b.Encapsulate(r.bounds);
                }
            }
            if (!any) return;
            localReferencePoint = transform.InverseTransformPoint(b.center);
            size = Mathf.Max(b.size.x, Mathf.Max(b.size.y, b.size.z));
        }
    }

    public sealed class RenderSettings : Object
    {
        public static bool fog;
        public static Color fogColor = Color.gray;
        public static float fogDensity = 0.01f;
        public static float fogStartDistance;
        public static float fogEndDistance = 300f;
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Material skybox;
    }

    public sealed class QualitySettings : Object
    {
        /// <summary>
        /// A fixed list here; Unity takes the level names from the project's quality settings.
        /// </summary>
        static readonly string[] s_kNames = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        static int s_nLevel = 3;

        public static string[] names { get { return (string[])s_kNames.Clone(); } }
        public static int GetQualityLevel() { return s_nLevel; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_nLevel = Mathf.Clamp(index, 0, s_kNames.Length - 1); }
        public static int pixelLightCount = 4;
        public static int vSyncCount = 1;
        public static int antiAliasing;
        public static int masterTextureLimit;
        public static float lodBias = 1f;
        public static int maximumLODLevel;
        public static float shadowDistance = 150f;
    }
}
