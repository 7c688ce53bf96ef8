// Stand-in for the Standard Assets water script (not the script): it keeps the rendering mode that
// the quality settings give it; nothing is drawn here.
using UnityEngine;

public class Water : MonoBehaviour
{
    public enum WaterMode
    {
        Simple = 0,
        Reflective = 1,
        Refractive = 2,
    }

    public WaterMode m_WaterMode = WaterMode.Refractive;
}
