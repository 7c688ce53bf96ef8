/*
 * Caches per-frame materials for unit animation atlases, keyed by summed string hashes. For each
 * state, CacheMaterials loads an alpha texture into shadow materials, then loads red and blue
 * colour textures into materials linked to the matching shadow frame. Each entry holds 32
 * materials whose shader offsets select one cell of a 4-column atlas. FindMaterial and
 * FindShadowMaterial turn an ImposterUnit's animation time into a frame index and return that
 * frame. getInstance builds the singleton lazily, and ReleaseInstance drops it.
 */
using UnityEngine;
using System.Collections.Generic;

class MaterialCacheEntryContent
{
    public float m_OffsetX;
    public float m_OffsetY;
    public Material m_Material;
    public Material m_ShadowMaterial;
}

class MaterialCacheEntry
{
    /// <summary>
    /// Frames per animation; with 4 columns this gives 8 atlas rows.
    /// </summary>
    public static readonly int ENTRY_NUMS = 32;
    public string m_TextureName;
    public MaterialCacheEntryContent[] m_EntryContent;
}

/// <summary>
/// Sums the parts' hash codes; a lookup must pass the same parts as the caching code to find an
/// entry.
/// </summary>
class SimpleStringHash{
    public static int compute(string part1, string part2, string part3){
        return part1.GetHashCode() + part2.GetHashCode() + part3.GetHashCode();
    }
    
    public static int compute(string part1, string part2){
        return part1.GetHashCode() + part2.GetHashCode();
    }
}

class MaterialCache
{
    //Instance
    private static MaterialCache m_instance = null;
    private Material m_defaultMtl;
    private Material m_shadowMtl;
    private bool m_useSeperateAlphaTex = true; //是否将Alpha图分离出来
    private Dictionary<string, List<AnimationState>> m_cachedPrefabs = new Dictionary<string, List<AnimationState>>();
    /// <summary>
    /// Colour keys have three parts including the team suffix, while shadow keys have two, so both
    /// teams share one set of shadow materials.
    /// </summary>
    private Dictionary<int, MaterialCacheEntry> m_mtlMap = new Dictionary<int, MaterialCacheEntry>();
    private Dictionary<int, MaterialCacheEntry> m_shadowMtlMap = new Dictionary<int, MaterialCacheEntry>();

    private MaterialCache()
    {
        
    }
    /// <summary>
    /// On first call, creates the instance and its two base materials; every cached material is
    /// cloned from them, so the 0.3 _Cutoff carries into each colour clone.
    /// </summary>
    public static MaterialCache getInstance()
    {
        if(m_instance == null)
        {
            m_instance = new MaterialCache();
            m_instance.m_defaultMtl = new Material(Shader.Find("StipplingImposter"));
            m_instance.m_defaultMtl.SetFloat("_Cutoff", 0.3f);
            m_instance.m_shadowMtl = new Material(Shader.Find("StipplingImposterShadow"));
        }
        return m_instance;
    }
    /// <summary>
    /// The next getInstance builds a new instance with empty maps, so all materials must be cached
    /// again.
    /// </summary>
    public static void ReleaseInstance()
    {
        m_instance = null;
    }

    public MaterialCacheEntryContent FindMaterial(string goName, ImposterUnit state)
    {
        int _textureIndex = 0;
        // One-shot animations past their length hold the last frame, 31. Otherwise the frame is
        // the elapsed fraction of the loop times 31, truncated: length 2 and time 3 give 0.5 × 31
        // = 15.5, so frame 15, and this branch never exceeds 30. m_animLength must be non-zero.
        if (state.m_oneShot && state.m_animTime > state.m_animLength)
        {
            _textureIndex = MaterialCacheEntry.ENTRY_NUMS-1;
        }
        else
        {
            _textureIndex = (int)((state.m_animTime % state.m_animLength) / state.m_animLength * (MaterialCacheEntry.ENTRY_NUMS - 1));
        }
        // CacheMaterials creates entries only under "_red" and "_blue".
        string suffix = string.Empty;
        if (state.m_miliSide == ESide.SIDE_Blue)
        {
            suffix = "_blue";
        }
        else if (state.m_miliSide == ESide.SIDE_Red)
        {
            suffix = "_red";            
        }
        MaterialCacheEntry entry;
        int hashCode = SimpleStringHash.compute(goName, state.m_animName, suffix);
        if (m_mtlMap.TryGetValue(hashCode, out entry))
        {
            return entry.m_EntryContent[_textureIndex];
        }
        return null;
    }

    public MaterialCacheEntryContent FindShadowMaterial(string goName, ImposterUnit state)
    {        
        // Uses the same formula without the one-shot case, so past the end of a one-shot animation
        // the index keeps following time modulo length.
        int _textureIndex = (int)((state.m_animTime % state.m_animLength) / state.m_animLength * (MaterialCacheEntry.ENTRY_NUMS - 1));
        MaterialCacheEntry entry;
        int hashCode = SimpleStringHash.compute(goName, state.m_animName);
        if (m_shadowMtlMap.TryGetValue(hashCode, out entry))
        {
            return entry.m_EntryContent[_textureIndex];
        }
        return null;
    }

    /// <summary>
    /// Shadow materials must come first, because GenerateMaterials returns false and skips that
    /// colour when the shadow entry is missing. Only the keys of states are read, and missing
    /// textures are skipped without error.
    /// </summary>
    public void CacheMaterials(string prefabName, Dictionary<string, float> states)
    {
        int stateCount = states.Count;
        foreach (string stateName in states.Keys)
        {
            string animName = prefabName + "_" + stateName;

            int hashCode = SimpleStringHash.compute(prefabName, stateName);
            GenerateShadowMaterials(animName, hashCode);
            GenerateMaterials(animName, "_red", SimpleStringHash.compute(prefabName, stateName, "_red"), hashCode);
            GenerateMaterials(animName, "_blue", SimpleStringHash.compute(prefabName, stateName, "_blue"), hashCode);
        }
    }

    private bool GenerateMaterials(string textureName, string suffix, int hashCode, int shadowHash)
    {
        float _offsetX = 0.0f;
        float _offsetY = 0.0f;
        float _tileDiv = 1.0f / 4.0f;
        // Path takes the form Guozhan/<prefab>_<state><suffix>.
        Texture2D _tex = Resources.Load("Guozhan/" + textureName + suffix) as Texture2D;
        if (_tex == null)
        {
            return false;
        }
        MaterialCacheEntry _shadowEntry;
        if (!m_shadowMtlMap.TryGetValue(shadowHash, out _shadowEntry))
        {
            return false;
        }
        MaterialCacheEntry _entry = new MaterialCacheEntry();
        _entry.m_TextureName = textureName;
        _entry.m_EntryContent = new MaterialCacheEntryContent[MaterialCacheEntry.ENTRY_NUMS] ;
        // An existing key, from a repeat call or an equal hash sum, leaves the cached entry
        // untouched and still reports success.
        if (m_mtlMap.ContainsKey(hashCode))
        {
            Debug.Log("Texture Duplicate: " + textureName);
            return true;
        }
        m_mtlMap.Add(hashCode, _entry);
        for (int i = 0; i < MaterialCacheEntry.ENTRY_NUMS; ++i)
        {
            Material _mtl = (Material)Material.Instantiate(m_defaultMtl);
            _mtl.name = textureName + i;
            _mtl.mainTexture = _tex;

            // Frame i sits in column i % 4 and row i / 4, so x steps by 0.25 and y by 0.125; i =
            // 13 gives offsets (0.25, 0.375).
            int _idxX = i % 4;
            int _idxY = i / 4;
            _offsetX = _idxX * _tileDiv;
            _offsetY = (_idxY * _tileDiv) / 2.0f;
            _mtl.SetFloat("_OffsetX", _offsetX);
            _mtl.SetFloat("_OffsetY", _offsetY);

            MaterialCacheEntryContent _mtlContent = new MaterialCacheEntryContent();
            _mtlContent.m_OffsetX = _offsetX;
            _mtlContent.m_OffsetY = _offsetY;
            _mtlContent.m_Material = _mtl;
            // The shadow entry under shadowHash was confirmed above; without it this team colour
            // is skipped.
            _mtlContent.m_ShadowMaterial = _shadowEntry.m_EntryContent[i].m_Material;

            // Hands the alpha texture loaded by GenerateShadowMaterials to the colour material as
            // _AlphaTex.
            if (m_useSeperateAlphaTex)
            {
                _mtl.SetTexture("_AlphaTex", _mtlContent.m_ShadowMaterial.mainTexture);
            }
            _entry.m_EntryContent[i] = _mtlContent;            
        }
        return true;
    }

    /// <summary>
    /// Same 32-frame layout as GenerateMaterials, but cloned from the shadow base and textured with
    /// the "_alpha" image; its contents leave m_ShadowMaterial unset.
    /// </summary>
    private bool GenerateShadowMaterials(string textureName, int hashCode)
    {
        float _offsetX = 0.0f;
        float _offsetY = 0.0f;
        float _tileDiv = 1.0f / 4.0f;
        Texture2D _alphaTex = Resources.Load("Guozhan/" + textureName + "_alpha") as Texture2D;
        if (_alphaTex == null)
        {
            return false;
        }
        MaterialCacheEntry _entry = new MaterialCacheEntry();
        _entry.m_TextureName = textureName;
        _entry.m_EntryContent = new MaterialCacheEntryContent[MaterialCacheEntry.ENTRY_NUMS];
        if (m_shadowMtlMap.ContainsKey(hashCode))
        {
            Debug.Log("Shadow Texture Duplicate: " + textureName);
            return true;
        }
        m_shadowMtlMap.Add(hashCode, _entry);

        for (int i = 0; i < MaterialCacheEntry.ENTRY_NUMS; ++i)
        {
            Material _mtl = (Material)Material.Instantiate(m_shadowMtl);
            _mtl.name = textureName + i;
            _mtl.mainTexture = _alphaTex;

            int _idxX = i % 4;
            int _idxY = i / 4;
            _offsetX = _idxX * _tileDiv;
            _offsetY = (_idxY * _tileDiv) / 2.0f;
            _mtl.SetFloat("_OffsetX", _offsetX);
            _mtl.SetFloat("_OffsetY", _offsetY);

            MaterialCacheEntryContent _mtlContent = new MaterialCacheEntryContent();
            _mtlContent.m_OffsetX = _offsetX;
            _mtlContent.m_OffsetY = _offsetY;
            _mtlContent.m_Material = _mtl;
            _entry.m_EntryContent[i] = _mtlContent;
        }
        
        return true;
    }    
}
