using UnityEngine;

/// <summary>
/// Shared part of the screen effects on a camera (GrayscaleEffect, MotionBlur): the shader the
/// effect draws with and its material, made from the shader on first use and let go when the
/// effect is switched off.
/// </summary>
public class CameraScreenEffect : MonoBehaviour
{
    public Shader shader;

    private Material m_kMaterial;

    public Material material
    {
        get
        {
            if (m_kMaterial == null && shader != null)
            {
                m_kMaterial = new Material(shader);
            }
            return m_kMaterial;
        }
    }

    void OnDisable()
    {
        if (m_kMaterial != null)
        {
            Destroy(m_kMaterial);
            m_kMaterial = null;
        }
    }
}
