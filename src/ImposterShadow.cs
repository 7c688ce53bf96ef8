/*
 * Draws a flat quad as a character's shadow and animates it by switching materials, one for each
 * cell of an alpha texture. A static cache shared by all instances maps a hash of the prefab and
 * animation names to ENTRY_NUMS materials. Call order matters: AllocShadowMaterials, then
 * SetPrefabName, GenerateShadowMesh and InsertAnimation for each clip, and finally PlayAnimation.
 * Each Update advances the clip time, picks the material for the current cell and reapplies the
 * stored yaw.
 */
using System.Collections.Generic;
using UnityEngine;

class ImposterShadow : MonoBehaviour
{
    
    
    string m_prefabName = string.Empty;
    string m_strCurrentAnimation = string.Empty;
    float  m_fCurrentAnimLength = 0f;         // 当前动作时长
    float  m_fCurrentAnimTime = 0f;           // 当前动作已播放时长
    float m_fShadowAngle = 40f;                  

    Renderer m_renderer;
    MeshFilter m_meshFilter;
    static Dictionary<int, ShadowMaterialCacheEntry> S_ShadowMaterials;

    public static void AllocShadowMaterials()
    {
        S_ShadowMaterials = new Dictionary<int, ShadowMaterialCacheEntry>();
    }

    public static void ReleaseShadowMaterials()
    {
        if (S_ShadowMaterials != null)
        {
            S_ShadowMaterials.Clear();
            S_ShadowMaterials = null;
        }
    }

    public void PlayAnimation(string animationName, float animLength)
    {
        // Replaying the current animation keeps its elapsed time; only a different name restarts
        // at zero with the new length.
        if (animationName != m_strCurrentAnimation)
        {
            m_strCurrentAnimation = animationName;
            m_fCurrentAnimLength = animLength;
            m_fCurrentAnimTime = 0;

            if (S_ShadowMaterials != null)
            {
                ShadowMaterialCacheEntryContent entry = _FindShadowMaterial(); 
                if (entry != null)
                {
                    m_renderer.material = entry.m_ShadowMaterial;
                    // Sets the world yaw to m_fShadowAngle, 40 degrees unless SetShadowAngle
                    // changed it.
                    gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, m_fShadowAngle, 0));
                }
                    
            }
        }
    }
    public void SetShadowAngle(float angle)
    {
        m_fShadowAngle = angle;
    }

    void Update()
    { 
        m_fCurrentAnimTime += Time.deltaTime;

        if (S_ShadowMaterials != null)
        {
            ShadowMaterialCacheEntryContent entry = _FindShadowMaterial();
            if (entry != null)
            {
                m_renderer.material = entry.m_ShadowMaterial;
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, m_fShadowAngle, 0));
            }
               
        }
    }
    /// <summary>
    /// Returns null when no animation is set or the pair was never cached. The cell index wraps the
    /// time into one clip length and scales by ENTRY_NUMS - 1, truncating. For a 2-second clip at 3
    /// seconds, 3 % 2 = 1 and 1 / 2 = 0.5, which gives half of ENTRY_NUMS - 1, rounded down.
    /// </summary>
    ShadowMaterialCacheEntryContent _FindShadowMaterial()
    {
        if (m_strCurrentAnimation == string.Empty)
            return null;

        // 计算出本动作当前处于第几帧。
        
        int frameIndex = (int)((m_fCurrentAnimTime %m_fCurrentAnimLength) / m_fCurrentAnimLength * (ShadowMaterialCacheEntry.ENTRY_NUMS - 1));
     
        ShadowMaterialCacheEntry cacheEntry;
        if ( S_ShadowMaterials.TryGetValue(SimpleStringHash.compute(m_prefabName, m_strCurrentAnimation), out cacheEntry) )
        {
            return cacheEntry.m_EntryContent[frameIndex];
        }

        return null;
    }

    /// <summary>
    /// Must be set before InsertAnimation and PlayAnimation, since the cache key and texture path
    /// are built from it.
    /// </summary>
    public void SetPrefabName(string prefabName)
    {
        m_prefabName = prefabName;
    }

    // 使用随机高度的四边形当作阴影。
    public void GenerateShadowMesh(Bounds bounds, float xscale, float zScale)
    {
        // Adds the renderer the material switching uses, so this must run before PlayAnimation or
        // Update finds a material.
        m_renderer = gameObject.AddComponent<MeshRenderer>();
        m_meshFilter = gameObject.AddComponent<MeshFilter>();

        Mesh mesh = new Mesh();
        Vector3[] vertices = new Vector3[4];
        int[] indices = new int[6];
        Vector3[] normals = new Vector3[4];
        Vector2[] uvs = new Vector2[4];
        int normalPos = 0;
        int indicesPos = 0;
        int uvPos = 0;
        int vertexPos = 0;

        // A random lift of 0.01 to 0.1 puts overlapping shadow quads at different heights.
        float delta = Random.Range(0.01f, 0.1f);

        vertices[vertexPos++] = new Vector3(0.25f, delta, 0f);
        vertices[vertexPos++] = new Vector3(0.75f, delta, 0f);
        vertices[vertexPos++] = new Vector3(0.25f, delta, 0.5f);
        vertices[vertexPos++] = new Vector3(0.75f, delta, 0.5f);
        // Triangles 0-2-1 and 2-3-1 wind clockwise seen from above, so the quad faces up like its
        // normals.
        indices[indicesPos++] = 0;
        indices[indicesPos++] = 2;
        indices[indicesPos++] = 1;
        indices[indicesPos++] = 2;
        indices[indicesPos++] = 3;
        indices[indicesPos++] = 1;
        normals[normalPos++] = Vector3.up;
        normals[normalPos++] = Vector3.up;
        normals[normalPos++] = Vector3.up;
        normals[normalPos++] = Vector3.up;
        // The UVs span 0.125 by 0.25, one cell of the 8-column grid set up in
        // _GenerateShadowMaterial.
        uvs[uvPos++] = new Vector2(0, 0.25f);
        uvs[uvPos++] = new Vector2(0.125f, 0.25f);
        uvs[uvPos++] = new Vector2(0, 0.0f);
        uvs[uvPos++] = new Vector2(0.125f, 0.0f);
        // With both scales 1, min is (-0.9, 0, -1.5), so the corner fractions put x at -0.45 to
        // 0.45 and z at -1.5 to 0.
        Vector3 size = new Vector3(1.8f * xscale, 0, 3 * zScale);
        Vector3 min = -1 * new Vector3(size.x / 2, 0, size.z / 2);
        Vector3 max = min + size;

        for (int i = 0; i < 4; i++)
        {
            vertices[i].x = Mathf.Lerp(min.x, max.x, vertices[i].x);
            vertices[i].z = Mathf.Lerp(min.z, max.z, vertices[i].z);
        }
        
        mesh.vertices = vertices;
        mesh.triangles = indices;
        mesh.normals = normals;
        mesh.uv = uvs;
        mesh.name = "shadowMesh";
        m_meshFilter.mesh = mesh;
    }

    public void InsertAnimation(string animationName)
    {
        // The texture name is prefab_animation, and the hash key uses the same two names.
        _GenerateShadowMaterial( m_prefabName + "_" + animationName, SimpleStringHash.compute(m_prefabName,animationName));
    }
    void _GenerateShadowMaterial(string textureName,int hashCode)
    {
        // Each pair is built once for all instances; AllocShadowMaterials must have run.
        if (S_ShadowMaterials.ContainsKey(hashCode))
            return;

        float offsetX = 0f;
        float offsetY = 0f;
        float delta = 1.0f / 8;

        // If the texture is missing nothing is cached, and lookups then return null, so the
        // renderer keeps its material.
        Texture2D texture = Resources.Load("Players/" + textureName + "_alpha") as Texture2D;
        if (texture == null)
            return;
        var entry = new ShadowMaterialCacheEntry();
        entry.m_EntryContent = new ShadowMaterialCacheEntryContent[ShadowMaterialCacheEntry.ENTRY_NUMS];
        S_ShadowMaterials.Add(hashCode, entry);

        for (int i = 0; i < ShadowMaterialCacheEntry.ENTRY_NUMS; i++)
        {
            var shadowMaterial = new Material(Shader.Find("PlayerImposterShadow"));

            shadowMaterial.name = textureName + i;
            shadowMaterial.mainTexture = texture;

            // Rows hold 8 cells, each 1/8 wide and, because offsetY is v * 2 / 8, 1/4 tall. For i
            // = 10, u = 2 and v = 1, so both offsets are 0.25.
            int u = i % 8;
            int v = i / 8;

            offsetX = u * delta;
            offsetY = v * delta * 2 / 1;

            shadowMaterial.SetFloat("_OffsetX", offsetX);
            shadowMaterial.SetFloat("_OffsetY", offsetY);

            var cacheEntry = new ShadowMaterialCacheEntryContent();
            cacheEntry.m_OffsetX = offsetX;
            cacheEntry.m_OffsetY = offsetY;
            cacheEntry.m_ShadowMaterial = shadowMaterial;

            entry.m_EntryContent[i] = cacheEntry;
        }
    }

    
}
