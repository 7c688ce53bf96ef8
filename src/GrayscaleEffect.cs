using UnityEngine;

/// <summary>
/// Screen effect on the main camera that shows the picture in grey while enabled (after a lost
/// battle). It keeps its shader, the ramp that maps brightness to colour and the ramp offset; its
/// material is made from the shader on first use.
/// </summary>
public class GrayscaleEffect : MonoBehaviour
{
    public Shader shader;
    public Texture textureRamp;
    public float rampOffset = 0f;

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

    void Start()
    {
        // Without a shader the effect cannot show and switches itself off.
        if (shader == null)
        {
            enabled = false;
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
