/*
 * Swaps the main texture of this object's renderer material for the Resources texture at
 * m_kTexturePaths[index]. An out-of-range index does nothing, and a missing texture is logged.
 */
using UnityEngine;
using System.Security.Cryptography;

public class UT_RenderSwitch : MonoBehaviour
{

	public string[] m_kTexturePaths;
	
	public void Switch(int index)
	{
		if ( index>=0 && index<m_kTexturePaths.Length)
		{
            Texture2D t = Resources.Load(m_kTexturePaths[index] ) as Texture2D;
            if (t != null)
            {
                Renderer renderer = transform.GetComponent<Renderer>();

                if (renderer != null)
                {
                    renderer.material.mainTexture = t;
                }
            }
            else
            {
                Debug.LogError("can't find texture '" + m_kTexturePaths[index] + "'");
            }
		}
	}
}
