using UnityEngine;

public class MathUtils
{
    /// <summary>
    /// The rotation that turns the forward axis to dir. With bFlat the height of dir is dropped, so
    /// the result only turns around the up axis; a zero direction gives no rotation.
    /// </summary>
    public static Quaternion LookDir(Vector3 dir, bool bFlat)
    {
        if (bFlat)
        {
            dir.y = 0;
        }
        if (dir.sqrMagnitude < 1e-8f)
        {
            return Quaternion.identity;
        }
        return Quaternion.LookRotation(dir.normalized, Vector3.up);
    }
}
