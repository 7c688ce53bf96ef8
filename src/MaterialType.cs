/// <summary>
/// Shadow materials as the guild war warriors name them: the pooled (atlas) material.
/// </summary>
public class MaterialType
{
    public const ShadowPool.ShadowMaterial Mtl_Pool = ShadowPool.ShadowMaterial.SM_ATLAS;
}
