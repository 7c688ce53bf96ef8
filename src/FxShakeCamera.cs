/// <summary>
/// Camera shake carried by an effect: while an effect with this component is shown (for
/// m_fDuration seconds from when it appears) the shake of the battle camera is on, and the offsets it
/// should take this frame are in ShakeLocalPosotion and ShakeLocalRotation, fading out towards
/// the end. The battle camera controllers add them to the camera's pose.
/// </summary>
public class FxShakeCamera : FxShakeBase<FxShakeCamera>
{
}
