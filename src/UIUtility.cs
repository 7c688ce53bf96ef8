/*
 * Gives the horizontal offset that docks fullscreen UI designed at 960 by 640 when the screen is
 * proportionally wider than that.
 */
using UnityEngine;

public class UIUtility
{
    // 全屏UI宽高比为960:640
    const float FULLSCREEN_UI_WIDTH = 960;
    const float FULLSCREEN_UI_HEIGHT = 640;

    public static float GetDockOffsetX()
    {
        float fAspect = Screen.width / FULLSCREEN_UI_WIDTH;
        float fHeight = Screen.height / FULLSCREEN_UI_HEIGHT;
        if ( fAspect > fHeight )
        {
            // Extra width in design units, halved. For example, a 1136x640 screen gives (1.1833 -
            // 1) / 1 × 960 / 2 = 88.
            return (( fAspect - fHeight ) / fHeight) * FULLSCREEN_UI_WIDTH / 2;
        }
        return 0;
    }

    public static float GetDockOffsetY()
    {
        float fAspect = Screen.width / FULLSCREEN_UI_WIDTH;
        float fHeight = Screen.height / FULLSCREEN_UI_HEIGHT;
        if (fAspect < fHeight)
        {
            return 0;
        }
        return 0;
    }
}
