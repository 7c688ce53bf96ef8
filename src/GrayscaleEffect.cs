using UnityEngine;

/// <summary>
/// Screen effect on the main camera that shows the picture in grey while enabled (after a lost
/// battle). It keeps its shader, the ramp that maps brightness to colour and the ramp offset; its
/// material is made from the shader on first use.
/// </summary>
public class GrayscaleEffect : CameraScreenEffect
{
    public Texture textureRamp;
    public float rampOffset = 0f;

    void Start()
    {
        // Without a shader the effect cannot show and switches itself off.
        if (shader == null)
        {
            enabled = false;
        }
    }
}
