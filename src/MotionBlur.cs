using UnityEngine;

/// <summary>
/// Screen effect on a camera that blends each frame with the ones before while enabled (the fast
/// camera moves of the guild war). It keeps its shader and how much of the earlier frames stays
/// (blurAmount, 0 to 0.92); its material is made from the shader on first use.
/// </summary>
public class MotionBlur : CameraScreenEffect
{
    public float blurAmount = 0.8f;
    public bool extraBlur = false;

    void OnEnable()
    {
        blurAmount = Mathf.Clamp(blurAmount, 0f, 0.92f);
    }
}
