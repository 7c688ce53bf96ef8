/*
 * Gives the UITexture on this object its own copy of the assigned material and pushes _amount into
 * its _Amount every frame; without a UITexture, Update does nothing.
 */
using UnityEngine;

public class DissolveMtlOverrider : MonoBehaviour
{
	public Material material;
	public float _amount;

	private UITexture _uitexture;
	private Material _innerMtl;

	void Start()
	{
		_uitexture = gameObject.GetComponent<UITexture>();
		if (_uitexture != null)
		{
			_uitexture.material = Object.Instantiate(material) as Material;
			_innerMtl = _uitexture.material;
			_innerMtl.SetFloat("_Amount", 0f);
		}
	}

	void Update()
	{
		if (_innerMtl != null)
		{
			_innerMtl.SetFloat("_Amount", _amount);
		}
	}

	void OnDestroy()
	{
	}
}
