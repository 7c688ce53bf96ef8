/*
 * Pre-bakes skinned-mesh animation into per-frame vertex arrays. Add loads a prefab and bakes all
 * its SkinnedMeshRenderers into one combined mesh to capture the shared UVs and triangles. It then
 * samples each named clip at a fixed interval and stores every frame's vertices in one flat array.
 * Results sit in a singleton pool keyed by prefab path, which GetPrefabAnimInfo reads and Remove
 * clears.
 */
using System.Collections.Generic;
using UnityEngine;

public class SampAnimSystem
{
    /// <summary>
    /// Add fills this only for one prefab and clip pair, hard-coded below.
    /// </summary>
    public class AnimEventInfo
    {
        public float                fTime;
        public int                  intParam;
    }
    
    public class MeshAnimInfo
    {
        public string               m_strAnimation; // animation name
        public WrapMode             m_eWrapMode;
        public AnimEventInfo[]      kAnimationEvent;
        /// <summary>
        /// Holds all frames back to back, with frame f starting at f * m_iNumVertices.
        /// </summary>
        public Vector3[]            m_kMeshList;
        public Vector3[]            m_kVertexList;
        public int                  m_iNumFrames;
        public int                  m_iNumVertices;
    }

    public class PrefabAnimInfo
    {
        public string                               m_strPrefab;
        public float                                m_fFrequency;
        public int[]                                m_kTriangles;
        public Vector2[]                            m_kUV;

        /// <summary>
        /// Keyed by clip name. The first bake stored under a name is kept and later ones are
        /// ignored.
        /// </summary>
        public Dictionary<string, MeshAnimInfo>    m_kVertices= new Dictionary<string, MeshAnimInfo>();
    }

    private static SampAnimSystem                   kInstance;
    private Dictionary<string, PrefabAnimInfo>      m_kMeshPool;

    private SampAnimSystem()
    {
        m_kMeshPool = new Dictionary<string, PrefabAnimInfo>();
    }

    /// <summary>
    /// The instance is created on the first call and held in a static field, so the pool outlives
    /// scene changes.
    /// </summary>
    public static SampAnimSystem Instance()
    {
        if (kInstance == null)
        {
            kInstance = new SampAnimSystem();
        }
            
        return kInstance;
    }

    /// <summary>
    /// fFrequency is the time step between samples in seconds and must be positive, or the counting
    /// loops never end.
    /// </summary>
    public void Add(string strPrefab, float fFrequency, List<string> kAnimName)
    {
        GameObject kPrefab = ResourceMgr.LoadResources(strPrefab);
        if (null == kPrefab)
        {
            Debug.LogError("Load prefab: [" + strPrefab + "] failed");
            return;
        }

        Animation kAnim = kPrefab.animation;
        if (null == kAnim)
        {
            kAnim = kPrefab.GetComponentInChildren<Animation>();
            if (null == kAnim)
            {
                Debug.LogError("Prefab: [" + strPrefab + "] no component: [Animation]");
                return;
            }
        }

        SkinnedMeshRenderer[] kRenderer = kPrefab.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (null == kRenderer)
        {
            Debug.LogError("Prefab: [" + strPrefab + "] no component: [SkinnedMeshRenderer]");
            return;
        }

        kAnim.Stop();
        Object.DontDestroyOnLoad(kPrefab);

        PrefabAnimInfo kPrefabAnimInfo;
        // If the prefab is already pooled, its existing entry is reused. The original frequency
        // stays, UVs and triangles are rebaked, and clips already present are not replaced.
        if (!m_kMeshPool.TryGetValue(strPrefab, out kPrefabAnimInfo))
        {
            kPrefabAnimInfo = new PrefabAnimInfo();
            kPrefabAnimInfo.m_strPrefab = strPrefab;
            kPrefabAnimInfo.m_fFrequency = fFrequency;
        }

        Mesh kMesh = new Mesh();
        CombineInstance[] kCombines = new CombineInstance[kRenderer.Length];

        for (int i = 0; i < kRenderer.Length; ++i)
        {
            Mesh kMeshTemp = new Mesh();
            Debug.Log("kMesh.uv length: " + kMeshTemp.uv.Length);
            Debug.Log("kMesh.triangles length: " + kMeshTemp.triangles.Length);
            kRenderer[i].BakeMesh(kMeshTemp);
            kCombines[i].mesh = kMeshTemp;
            // Each part is baked with its world matrix, using the same renderer order as the
            // per-frame combines below, so these UVs and triangles line up with every frame's
            // vertices.
            kCombines[i].transform = kRenderer[i].transform.localToWorldMatrix;
        }
        kMesh.CombineMeshes(kCombines);
        kPrefabAnimInfo.m_kUV = kMesh.uv;
        kPrefabAnimInfo.m_kTriangles = kMesh.triangles;
        for (int i = 0; i < kCombines.Length; ++i)
        {
            // The temporary meshes are destroyed only after their UV and triangle arrays have been
            // read.
            Object.Destroy(kCombines[i].mesh);
        }
        Object.Destroy(kMesh);

        foreach (string strAnimName in kAnimName)
        {
            AnimationState kAnimState = kAnim[strAnimName];
            if (null == kAnimState)
            {
                Debug.LogError(strAnimName + " " + strPrefab);
                continue;
            }
            MeshAnimInfo kAnimInfo = new MeshAnimInfo();
            kAnimInfo.m_strAnimation = kAnimState.name;
            kAnimInfo.m_eWrapMode = kAnimState.wrapMode;

            kAnim.Play(kAnimState.name);


            // Only a prefab path containing "gongbing" with a clip name containing "attack2" gets
            // an event, at time 0.95 with parameter 1.
            if (strPrefab.Contains("gongbing") && kAnimState.name.Contains("attack2"))
            {
                AnimEventInfo kAnimEventInfo1 = new AnimEventInfo();
                kAnimEventInfo1.fTime = 0.95f;
                kAnimEventInfo1.intParam = 1;
                kAnimInfo.kAnimationEvent = new AnimEventInfo[] { kAnimEventInfo1 };
            }

            int iFrame = 0;
            int iFrameNum = 0;
            int iNumVertices = 0;

            // Counts the samples first so the flat array can be sized once. For example, a 1.0 s
            // clip at 0.25 is sampled at 0, 0.25, 0.5, 0.75 and 1.0, giving five frames. The next
            // loop must step the same way.
            for (float fTime = 0; fTime <= kAnimState.length; fTime += fFrequency)
            {
                ++iFrameNum;  
            }

            for (float fTime = 0; fTime <= kAnimState.length; fTime += fFrequency)
            {
                Mesh kMeshTemp = new Mesh();
                // Setting the time and then calling Sample poses the skeleton at that moment
                // without advancing playback, so BakeMesh captures that exact pose.
                kAnimState.time = fTime;
                kAnim.Sample();

                CombineInstance[] kCombinesTemp = new CombineInstance[kRenderer.Length];
                for (int i = 0; i < kRenderer.Length; ++i)
                {
                    Mesh kTempMesh = new Mesh();
                    kRenderer[i].BakeMesh(kTempMesh);
                    kCombinesTemp[i].mesh = kTempMesh;
                    kCombinesTemp[i].transform = kRenderer[i].transform.localToWorldMatrix;
                }
                kMeshTemp.CombineMeshes(kCombinesTemp);                 

                for (int i = 0; i < kCombinesTemp.Length; ++i)
                {
                    Object.Destroy(kCombinesTemp[i].mesh);
                }

                // The vertex count is taken from frame 0 and used for every frame. With 300
                // vertices and five frames the array holds 1500 entries, and frame 2 is copied
                // starting at index 600.
                if (iFrame == 0)
                {
                    iNumVertices = kMeshTemp.vertices.Length;
                    kAnimInfo.m_kMeshList = new Vector3[iNumVertices * iFrameNum]; //一个动作帧数组列表
                    kAnimInfo.m_kVertexList = new Vector3[iNumVertices]; //一个动作中单块顶点数组
                    kAnimInfo.m_iNumFrames = iFrameNum; //一个动作的帧数
                    kAnimInfo.m_iNumVertices = iNumVertices; //一个动作中顶点的数量
                }

                int iTargetIdx = iNumVertices * iFrame; //一个顶点数组的在一个动作帧数组里列表起始位置
                System.Array.Copy(kMeshTemp.vertices, 0, kAnimInfo.m_kMeshList, iTargetIdx, iNumVertices);
                
                Object.Destroy(kMeshTemp);

                ++iFrame;
                
            }

            if (!kPrefabAnimInfo.m_kVertices.ContainsKey(kAnimInfo.m_strAnimation))
            {
                kPrefabAnimInfo.m_kVertices.Add(kAnimInfo.m_strAnimation, kAnimInfo);
            }

            kAnim.Stop();
        }

        m_kMeshPool[kPrefabAnimInfo.m_strPrefab] = kPrefabAnimInfo;
        Object.Destroy(kPrefab);
    }

    public void Remove(string strPrefab)
    {
        if (!m_kMeshPool.ContainsKey(strPrefab))
        {
            Debug.LogWarning("prefab: [" + strPrefab + "] not loaded");
            return;
        }
        m_kMeshPool.Remove(strPrefab);
    }

    /// <summary>
    /// Returns null, and logs an error, for a path that is not in the pool.
    /// </summary>
    public PrefabAnimInfo GetPrefabAnimInfo(string strPrefab)
    {
        if (!m_kMeshPool.ContainsKey(strPrefab))
        {
            Debug.LogError("prefab: [" + strPrefab + "] not loaded");
            return null;
        }

        return m_kMeshPool[strPrefab];
    }
}
