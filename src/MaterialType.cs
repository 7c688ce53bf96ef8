/// <summary>
/// The shadow materials as the fake shadows name them: Mtl_Pool is the pool's own round texture
/// shadow, sized by a radius (the soldier atlas draws a quad from four corners instead).
/// </summary>
public static class MaterialType
{
    public const ShadowPool.ShadowMaterial Mtl_Pool = ShadowPool.ShadowMaterial.SM_TEXTURE;
}
