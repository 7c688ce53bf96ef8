/*
 * Adds a one-level LODGroup over all child renderers when none exists, so they are culled once the
 * object's screen height falls below scale.
 */
using UnityEngine;

public class LODTool : MonoBehaviour
{
	public float scale = 0.01f;
	
	void Start()
	{
		if (GetComponent<LODGroup>() == null)
		{
			LODGroup lodgroup = gameObject.AddComponent<LODGroup>();
			
			LOD[] lods = new LOD[1];
			Renderer[] rends = GetComponentsInChildren<Renderer>();
			lods[0] = new LOD(scale, rends);
			
			lodgroup.SetLODS(lods);
			lodgroup.RecalculateBounds();
		}
	}
}
