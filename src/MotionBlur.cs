using UnityEngine;

/// <summary>
/// Screen effect on a camera that blends each frame with the ones before while enabled (the fast
/// camera moves of the guild war). It keeps its shader and how much of the earlier frames stays
/// (blurAmount, 0 to 0.92); its material is made from the shader on first use.
/// </summary>
public class MotionBlur : MonoBehaviour
{
    public Shader shader;
    public float blurAmount = 0.8f;
    public bool extraBlur = false;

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

    void OnEnable()
    {
        blurAmount = Mathf.Clamp(blurAmount, 0f, 0.92f);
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
