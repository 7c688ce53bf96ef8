/*
 * Pools fixed-size CombineInstance buffers so combine inputs can be gathered repeatedly without
 * reallocating. A caller runs InitPool once and takes items with GetNextItem. It fills each item
 * through SetNextInstance and reads a trimmed copy with GetUsedInstance. ClearAll then rewinds the
 * pool cursor and every allocated item for reuse.
 */
using System;
using UnityEngine;

public class CombineInstanceItem
{
	public CombineInstance[] m_container = null;
	public int m_currentUsed = 0;
	
	public void Clear()
	{
		m_currentUsed = 0;
	}
	
	/// <summary>
	/// Returns a new array holding only the filled prefix, or null when nothing was added, so
	/// callers must check for null. For example, 3 used slots out of 800 give a 3-element copy.
	/// </summary>
	public CombineInstance[] GetUsedInstance()
	{
		if(m_currentUsed == 0)
			return null;
		
		CombineInstance[] retCombInstances = new CombineInstance[m_currentUsed];
		Array.Copy(m_container, retCombInstances, m_currentUsed);
		return retCombInstances;	
	}
	
	public void SetNextInstance(CombineInstance instance)
	{
		// Each item's capacity is fixed at S_CONTAINER_SIZE. Any further instance is logged and
		// dropped rather than growing the array.
		if(m_currentUsed >= CombineInstancePool.S_CONTAINER_SIZE)
		{
			Debug.LogError("More than "+CombineInstancePool.S_CONTAINER_SIZE+" use the same material");
			return;
		}
		m_container[m_currentUsed++] = instance;
	}
}

public class CombineInstancePool
{
	public const int S_CONTAINER_SIZE = 800;	
	CombineInstanceItem[] m_poolItems = null;
	/*max pool item size*/
	int m_poolSize = 0;
	/*current item index*/
	int m_currentUsed = 0;
	int m_alloc = 0;
	
	public bool InitPool(int poolSize)
	{
		// The pool size is bounded by the same constant as item capacity. A size of zero is
		// accepted and makes every GetNextItem call fail.
		if(poolSize < 0 || poolSize > S_CONTAINER_SIZE)
		{
			Debug.LogError("Invalid CombineInstancePool Pool Size");
			return false;
		}
		
		m_poolSize = poolSize;
		m_poolItems = new CombineInstanceItem[m_poolSize];
		m_currentUsed = 0;
		m_alloc = 0;
		
		return true;
	}
	
	public void ClearAll()
	{
		m_currentUsed = 0;
		for(int i = 0; i < m_alloc; ++i)
		{
			m_poolItems[i].Clear();
		}
	}
	
	public CombineInstanceItem GetNextItem()
	{
		if(m_currentUsed >= m_poolSize)
		{
			Debug.LogError("CombineInstance Pool is used up");
			return null;
		}
		
		CombineInstanceItem retItem = m_poolItems[m_currentUsed];
		// Items are created lazily on first use and survive ClearAll, so each one keeps its
		// 800-slot array for the life of the pool.
		if(retItem == null)
		{
			retItem = _CreateNewItem();
			m_poolItems[m_alloc++] = retItem; 
		}
		m_currentUsed ++;
		
		return retItem;
	}
	
	private CombineInstanceItem _CreateNewItem()
	{
		CombineInstanceItem ret = new CombineInstanceItem();
		
		ret.m_container = new CombineInstance[S_CONTAINER_SIZE];
		ret.m_currentUsed = 0;
		
		return ret;
	}
}
