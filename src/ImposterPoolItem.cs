/*
 * Keeps pools of reusable renderable items for imposter characters: for each character type, one
 * pool of full-model items and two pools of single-renderer items, plus a separate pool of shadow
 * quads. A free item is found by scanning for the first one that is available. Taking it marks it
 * unavailable, turns its renderers on and adds it to the used count, and releasing it undoes those
 * three steps. An item's m_available flag, its renderer state and the pool's used count move
 * together, so each item taken should go back through the matching release method of the same
 * pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class LOD0Item
{
    public Transform m_transform;
    public Renderer[] m_renderers;
    public bool m_available = true;		// 是否可用
    public ShadowItem m_shadow;
    /// <summary>
    /// Toggles every renderer of the model and, when one is attached, the renderer of its shadow,
    /// so the shadow shows and hides with the model.
    /// </summary>
    public void Enable(bool isEnable)
    {
        foreach (Renderer render in m_renderers)
            render.enabled = isEnable;

        if (m_shadow != null)
            m_shadow.m_renderer.enabled = isEnable;
    }
}

public class LODItem
{	
	public Transform m_transform;
	public Renderer  m_renderer;
	public MeshFilter m_meshFilter;
	public bool m_available = true;		// 是否可用	
    public ShadowItem m_shadow;
    public string m_curAnimation;       // 当前正在播放的动作。
    /// <summary>
    /// Single-renderer version; m_renderer must be assigned before this is called.
    /// </summary>
    public void Enable(bool isEnable)
    {
        m_renderer.enabled = isEnable;
        if (m_shadow != null)
            m_shadow.m_renderer.enabled = isEnable;
    }
}

public class ShadowItem
{
    public Transform m_transform;
    public Renderer m_renderer;
    public MeshFilter m_meshFilter;
    public bool m_available = true;		// 是否可用
}
/// <summary>
/// Fixed-size pool of shadow quads parented to one root object; m_used counts items handed out and
/// lets GetNextItem stop early when all are taken.
/// </summary>
public class ShadowItemPool
{
    ShadowItem[] m_shadows;
    int m_count;
    int m_used;
    bool m_inited;

    GameObject m_shadowRoot;

    public void SetShadowAngle(float angle)
    {
        for (int index = 0; index < m_shadows.Length; index++)
        {
            m_shadows[index].m_transform.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));
        }
    }
    public void Init(int poolSize)
    {

        m_count = poolSize;
        m_used = 0;
        m_inited = false;

        // A size of zero or less leaves the pool with no root and no array.
        if (m_count <= 0)
            return;


        m_shadowRoot = new GameObject("ShadowRoot");
        m_shadowRoot.transform.position = Vector3.zero;
        m_shadowRoot.transform.rotation = Quaternion.identity;
        m_shadowRoot.transform.localScale = Vector3.one;

        m_shadows = new ShadowItem[m_count];
        for (int i = 0; i < m_count; i++)
        {
            GameObject item = UnityTools.AddChild(m_shadowRoot);
            m_shadows[i] = new ShadowItem();
            m_shadows[i].m_transform = item.transform;
            // Starting yaw is -(360 - 240) = -120 degrees about Y; SetShadowAngle overwrites it on
            // every item.
            m_shadows[i].m_transform.localRotation = Quaternion.Euler(new Vector3(0, -(360 - 240), 0));
            m_shadows[i].m_renderer = item.AddComponent<MeshRenderer>();
            m_shadows[i].m_meshFilter = item.AddComponent<MeshFilter>();
            // Items start hidden; GetNextItem shows them when handing them out.
            m_shadows[i].m_renderer.enabled = false;
        }
    }

    public ShadowItem GetNextItem()
    {
        // Skips the scan when every item is already in use.
        if (m_used >= m_count)
            return null;

        for (int i = 0; i < m_count; i++)
        {
            if(m_shadows[i].m_available)
            {
                m_used++;
                m_shadows[i].m_available = false;
                m_shadows[i].m_renderer.enabled =true;
                return m_shadows[i];
            }          
        }

        return null;
    }

    public void ReleaseItem(ShadowItem item)
    {
        if (item != null)
        {
            item.m_available = true;
            item.m_renderer.enabled = false;
            // The count is kept from going below zero.
            if (m_used > 0)
                m_used--;
        }
    }
}
/// <summary>
/// 每一个Imposter类型的数据
/// 记录了与之对应的材质、各LOD对象池大小、当前对象池的使用情况
/// </summary>
[System.Serializable]
public class ImposterPoolItem
{
	/// <summary>
	/// 生成出来的model 模型（三级lod都基于这个model）
	/// </summary>
	public GameObject m_lod0Prefab;

	/// <summary>
	/// 对象池大小（一个LOD等级）
	/// </summary>
	public int m_lod0PoolSize;
	public int m_lod1PoolSize;
	public int m_lod2PoolSize;
	
	/// <summary>
	/// 触发更新LOD的最小阈值
	/// </summary>
	public float m_lodDistance = 100f;

	/// <summary>
	/// 资源名字
	/// </summary>
	public string m_name;

	[HideInInspector]
	public Bounds m_localBound;
	[HideInInspector]
	public Vector3 m_sqrStippling;
	
	// lod1的帧动画表
    [HideInInspector]
    public Dictionary<string,float> m_animStates;

    [HideInInspector]
    public List<LOD0Item> m_lod0Items;

    [HideInInspector]
    public List<LODItem> m_lod1Items;

    [HideInInspector]
    public List<LODItem> m_lod2Items;

    [HideInInspector]
    public bool m_isValid;

    private int m_lod0PoolUsed;
    private int m_lod1PoolUsed;
    private int m_lod2PoolUsed;

    public void ReleasePoolResource()
    {
    }

	/// <summary>
	/// Merges the world-space bounds of the object's own and child renderers: the first renderer
	/// seeds the box and each later one widens it with Encapsulate. With no renderers the result is
	/// a default box with zero center and zero size.
	/// </summary>
	public Bounds GetBound(GameObject go)
	{	
		bool init = true;
		Bounds retBound = new Bounds ();
		Renderer[] renders = go.GetComponentsInChildren<Renderer> ();

		foreach (Renderer render in renders)
		{
			if (init)
			{
				init = false;
				retBound = render.bounds;
			}
			else
			{
				retBound.Encapsulate(render.bounds);
			}
		}

		return retBound;
	}	

    /// <summary>
    /// LODLevel 枚举转换为当前池已使用的数量 和 m_lod0PoolUsed m_lod1PoolUsed m_lod2PoolUsed 配对使用
    /// </summary>
    public int GetPoolUsed(LODLevel level)
    {
        // Any level other than the three listed returns 0.
        switch (level)
        {
            case LODLevel.LOD_0:               
                return m_lod0PoolUsed;

            case LODLevel.LOD_1:
                return m_lod1PoolUsed;
            case LODLevel.LOD_2:
                return m_lod2PoolUsed;

        }

        return 0;
    }

    /// <summary>
    /// Takes the first free full-model item in list order. When none is free it pauses the editor
    /// with Debug.Break and returns null.
    /// </summary>
    public LOD0Item GetNextLOD0()
    {
        int length = m_lod0Items.Count;        
        for (int i = 0; i < length; i++)
        {
            LOD0Item item = m_lod0Items[i];
            if (item.m_available)
            {
                item.m_available = false;
                item.Enable(true);
                m_lod0PoolUsed++;               
                return item;
            }
        }

        Debug.Break();
        return null;
    }

    public void ReleaseLOD0(LOD0Item item)
    {
        item.m_available = true;
        item.Enable(false);
        // Pairs with GetNextLOD0; the count is not clamped, so each handed-out item is expected to
        // be released exactly once.
        m_lod0PoolUsed--;       
    }
    /// <summary>
    /// Same first-free scan for the first LOD level pool; returns null without pausing when all
    /// items are taken.
    /// </summary>
    public LODItem GetNextLOD1()
    {
        foreach (LODItem item in m_lod1Items)
        {
            if (item.m_available)
            {
                item.m_available = false;
                item.Enable(true);             
                m_lod1PoolUsed++;               
                return item;
            }    
        }

        return null;
    }


    public void ReleaseLOD1(LODItem item)
    {
        item.m_available = true;     
        item.Enable(false);        
        m_lod1PoolUsed--;     
    }

    public void ReleaseLOD2(LODItem item)
    {
        item.m_available = true;
        item.Enable(false);
        m_lod2PoolUsed--;
    }


    /// <summary>
    /// Same scan for the second LOD level pool; null means every item is in use.
    /// </summary>
    public LODItem GetNextLOD2()
    {
        int len = m_lod2Items.Count;
        for (int i = 0; i < len; i++)
        {
            LODItem item = m_lod2Items[i];
            if (item.m_available)
            {
                item.m_available = false;
                item.Enable(true);
                m_lod2PoolUsed++;
                return item;
            }
        }

        return null;
    }
}
